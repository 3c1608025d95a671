using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and does Unity's part: it makes the objects a job looks up,
// with the components a prefab would carry, and plays frames.
public abstract class SceneTest : IDisposable
{
	protected readonly List<string> log = new List<string>();
	protected readonly List<string> exceptions = new List<string>();

	protected SceneTest()
	{
		EngineLoop.Reset();
		Application.logMessageReceived += OnLog;
	}

	void OnLog(string text, string stackTrace, LogType type)
	{
		log.Add(text);
		if (type == LogType.Exception) exceptions.Add(text);
	}

	public void Dispose() { Application.logMessageReceived -= OnLog; }

	// A prefab loadable under its path. Objects under it are built before it is instantiated.
	protected static GameObject Prefab(string path, string tag = null)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		if (tag != null) go.tag = tag;
		Resources.Add(path, go);
		return go;
	}

	// An object under parent (or at the root when parent is null) with the given components.
	protected static GameObject Obj(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	protected static GameObject Manager()
	{
		GameObject go = new GameObject("GameManager");
		go.tag = "GameController";
		go.AddComponent<GameManager>();
		return go;
	}
}
