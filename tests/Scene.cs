// The tests' one shared helper: each test starts the engine stand-in afresh, with its own data
// folder and the game's static state as at launch, and builds scene objects as a scene holds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));

	protected SceneTest (string scene = "")
	{
		Directory.CreateDirectory (dataFolder);
		Host.Reset (dataFolder);
		resetGameStatics ();
		Host.SetScene (scene);
	}

	public void Dispose ()
	{
		Host.Reset ();
	}

	// The player leaves a frame later and starts the app again on this device: a fresh engine and
	// statics on the same data folder, the launch's store and its cloud load.
	protected void restart ()
	{
		Host.Frame ();
		Host.Reset (dataFolder);
		resetGameStatics ();
		add<InitStore> ("Store");
		Host.Frame ();
		SaveLoad.binaryLoad ();
		Host.Frame ();
	}

	static Dictionary<FieldInfo, object> launchValues;

	// Statics keep their values for the whole run of a real game; a new test is a new launch.
	static void resetGameStatics ()
	{
		if (launchValues == null) {
			launchValues = new Dictionary<FieldInfo, object> ();
			foreach (Type type in typeof (GameManager).Assembly.GetTypes ()) {
				if (type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor (type.TypeHandle);
				foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!field.IsLiteral && !field.IsInitOnly) launchValues [field] = field.GetValue (null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> launchValue in launchValues) launchValue.Key.SetValue (null, launchValue.Value);
		// The one launch value that a run changes in place.
		SaveLoad.hearts = new Hearts (5);
	}

	// An active object, under parent when given.
	protected static GameObject obj (string name, GameObject parent = null)
	{
		GameObject gameObject = new GameObject (name);
		if (parent != null) gameObject.transform.SetParent (parent.transform);
		return gameObject;
	}

	// An object holding one component, as the scene wires it.
	protected static T add<T> (string name, GameObject parent = null) where T : Component, new()
	{
		return obj (name, parent).AddComponent<T> ();
	}

	// A panel the scene keeps hidden until the game shows it.
	protected static GameObject hidden (string name, GameObject parent = null)
	{
		GameObject gameObject = obj (name, parent);
		gameObject.SetActive (false);
		return gameObject;
	}

	protected static Text label (string name, GameObject parent = null) => add<Text> (name, parent);
}
