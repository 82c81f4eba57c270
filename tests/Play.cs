using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through example/'s scenes and the stand-in's input, with preferences of its own;
// a test fails if the game printed an exception.
public abstract class Play : IDisposable
{
	protected Play()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Scenes.Register();
		Engine.quit = false;
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
		Assert.DoesNotContain("Exception", Engine.Show());
	}

	protected static void Load(int scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	protected static CameraS Controller => Get<CameraS>("Main Camera");

	protected static void Until(Func<bool> done, int frames = 3000)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < frames, "not within " + frames + " frames");
			Engine.Frame();
		}
	}
}
