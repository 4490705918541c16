/*
 * Gives each test class a fresh scene. The constructor clears the engine's static objects,
 * routines, input and prefs, and the helpers add objects, hidden objects and tagged boxes and play
 * frames. Because that state is static and shared, tests run one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene anew on the engine stand-in, as a scene file would.
public abstract class SceneTest
{
	protected SceneTest() => Engine.Clear();

	protected static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	protected static GameObject Hidden(string name)
	{
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	/// <summary>
	/// A unit box at the given position; the collider is returned so it can be passed as a trigger
	/// argument.
	/// </summary>
	protected static BoxCollider Box(string name, string tag, float x = 0, float y = 0, float z = 0)
	{
		var box = Add<BoxCollider>(name);
		box.gameObject.tag = tag;
		box.transform.position = new Vector3(x, y, z);
		return box;
	}

	protected static void Play(int frames, float deltaTime = 1)
	{
		for (int i = 0; i < frames; i++) Engine.Frame(deltaTime);
	}
}
