// The start: does the host's part for the game's launch scene, as Unity would load it, then prints
// where the game went.
//   dotnet run --project example                                   first run: Cinematic, later: Main
//   dotnet run --project example -- --offer VERSION DESCRIPTION URL   a version service offering VERSION
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static void Main (string[] args)
	{
		VersionService offer = null;
		if (args.Length == 4 && args[0] == "--offer") {
			// The launch asks a fixed host; the proxy setting points that request at this machine.
			offer = VersionService.Start (args[1], args[2], args[3]);
			Environment.SetEnvironmentVariable ("http_proxy", offer.ProxyUrl);
		}
		Host.Reset ();
		Console.WriteLine ("Data folder: " + Host.DataFolder);

		// The launch scene's objects, in its script order: the version check counts the session
		// before the store gives a new player's gems, and the store is up before the cloud load.
		GameObject panel = new GameObject ("New Version Panel");
		Text description = new GameObject ("Update Description").AddComponent<Text> ();
		description.transform.SetParent (panel.transform);
		panel.SetActive (false);
		VersionCheck versionCheck = new GameObject ("VersionCheck").AddComponent<VersionCheck> ();
		versionCheck.newVersionPanel = panel;
		versionCheck.updateDescriptionText = description;
		new GameObject ("Store").AddComponent<InitStore> ();
		new GameObject ("Fyber").AddComponent<InitializeFyber> ();
		new GameObject ("Push Notifications").AddComponent<InitializePushNotifcations> ();

		Host.Run (10.5f);
		if (panel.activeInHierarchy) {
			Console.WriteLine ("Update offered: " + description.text);
		} else {
			Console.WriteLine ("The game went to: " + SceneManager.GetActiveScene ().name);
		}
		offer?.Dispose ();
	}
}
