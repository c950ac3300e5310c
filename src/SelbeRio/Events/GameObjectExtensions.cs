using UnityEngine;

namespace SelbeRio.Events
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The T component on the object, added when it has none.
		/// </summary>
		public static T GetOrAddComponent<T>(this GameObject go) where T : Component
		{
			T component = go.GetComponent<T>();
			if (component == null)
			{
				component = go.AddComponent<T>();
			}
			return component;
		}
	}
}
