using UnityEngine;

namespace SelbeRio.Common
{
	/// <summary>The camera the games look through, and the mouse in screen pixels.</summary>
	public class OBNORIXCam
	{
		private static OBNORIXCam instance;

		public static OBNORIXCam Instance
		{
			get
			{
				if (instance == null)
					instance = new OBNORIXCam();
				return instance;
			}
		}

		public Camera attachedCamera
		{
			get { return Camera.main; }
		}

		public Vector3 mousePosition
		{
			get { return Input.mousePosition; }
		}
	}
}
