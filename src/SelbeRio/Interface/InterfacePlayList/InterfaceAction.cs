namespace SelbeRio.Interface.InterfacePlayList
{
	/// <summary>
	/// One playlist entry: what kind of action, its sub type and its target's name.
	/// </summary>
	public class InterfaceAction
	{
		public ActionType type;
		public ActionSubType subType;
		public string target;

		public InterfaceAction(ActionType type, ActionSubType subType, string target)
		{
			this.type = type;
			this.subType = subType;
			this.target = target;
		}
	}
}
