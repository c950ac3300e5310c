namespace SelbeRio.Common
{
	/// <summary>
	/// A size x size grid of T that the inspector can show: rows, each an array of T.
	/// </summary>
	[System.Serializable]
	public class MultiDimensionalArray<T>
	{
		[System.Serializable]
		public class Row
		{
			public T[] row;
		}

		public Row[] rows;

		public MultiDimensionalArray(int size)
		{
			rows = new Row[size];
			for (int i = 0; i < size; i++)
			{
				rows[i] = new Row();
				rows[i].row = new T[size];
			}
		}

		public T this[int row, int column]
		{
			get { return rows[row].row[column]; }
			set { rows[row].row[column] = value; }
		}
	}
}
