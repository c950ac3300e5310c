/*
 * At startup, sets VersionCheck's update URL. It then passes an OK state straight to the
 * completion handler, with no check result involved. The handler logs the state, sets up a logo
 * movie and loads the VideoPlayer scene.
 */
using SelbeRio.Data;
using SelbeRio.Interface;
using SelbeRio.Interface.Navigation;
using System;
using System.IO;
using UnityEngine;
using System.Diagnostics;
using SelbeRio.Interface.Standalone;

public class GlobalInit : MonoBehaviour
{
		public const string PACKAGE_NAME = "com.example.german";
		public const string HUMAN_NAME = "Zuberhaftes Deutsch";

		public Version currentVersion = new Version ("0.0.0.1");
		private JSONSaveFile saveFile;

		public GameObject loadingScreenPrefab;

		public const string SKU = "com.example.german.full";
		public const string UPDATE_URL = "http://updates.example/uploads/update/german.exe";

		void Awake ()
		{

		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
			VersionCheck.updateURL = UPDATE_URL;
			// Since OK is passed in directly, only the OK branch of the switch runs from this
			// call.
			versionCheckDone (VersionCheckState.OK);
		}

		private void versionCheckDone (VersionCheckState state)
		{			
			switch (state) {
			case VersionCheckState.NEWER_ON_SERVER:
				UnityEngine.Debug.Log ("Server has newer version!");
				break;
			case VersionCheckState.OK:
				UnityEngine.Debug.Log ("Client has right version.");
				break;
			default:
				UnityEngine.Debug.Log ("Version check failed, move on!");
				break;
			}

			// The movie configuration is created before the VideoPlayer scene is requested, and
			// every state reaches this step.
			MovieConfig.Create ("logo.mp4", "Interface", "Interface", true, false, false, false, true, MovieConfig.MovieType.NORMAL);
			Navigator.getInstance ().LoadLevel ("VideoPlayer");
		}
}
