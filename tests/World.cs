using System;
using System.IO;
using UnityEngine;
using Zalmera;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A fresh scene for each test: a main camera over 10 by 10 world units around the origin, 100
/// pixels a unit, a SoundManager without clips, and a record of what is heard.
/// </summary>
public abstract class World
{
	private readonly StringWriter log = new StringWriter ();
	protected readonly Camera cam;
	protected readonly SoundManager sounds;

	protected World ()
	{
		Engine.Reset ();
		Console.SetOut (log);
		GameObject camera = Make ("Main Camera", 0, 0, -10);
		camera.tag = "MainCamera";
		cam = camera.AddComponent<Camera> ();
		sounds = Make ("SoundManager").AddComponent<SoundManager> ();
		sounds.audioEffs = sounds.audioBgs = sounds.audioVoices = new AudioClip[0];
	}

	protected static GameObject Make (string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent);
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	protected static T Add<T> (string name, float x = 0, float y = 0, Transform parent = null) where T : Component
	{
		return Make (name, x, y, 0, parent).AddComponent<T> ();
	}

	protected static void Frames (int count = 1, float dt = 1f / 60)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame (dt);
	}

	protected static Vector3 Screen (float x, float y)
	{
		return new Vector3 (100 * x + 500, 100 * y + 500);
	}

	protected static void Click (float x, float y)
	{
		Engine.Press (Screen (x, y));
		Engine.Release ();
	}

	/// <summary>
	/// Presses at one world point, drags to another over two frames and releases there.
	/// </summary>
	protected static void Drag (float fromX, float fromY, float toX, float toY)
	{
		Engine.Press (Screen (fromX, fromY));
		Frames ();
		Engine.Move (Screen (toX, toY));
		Frames ();
		Engine.Release ();
	}

	/// <summary>
	/// How many times a sound object, such as "eff_Button Press", has started playing.
	/// </summary>
	protected int Heard (string sound)
	{
		return log.ToString ().Split ("play: " + sound + Environment.NewLine).Length - 1;
	}
}
