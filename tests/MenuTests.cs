/*
 * Covers the main menu (scene 0) and level select (scene 1). On the main menu it checks hover tint
 * and sound, starting and quitting, the flying drone and the preference reset, which needs R held.
 * On level select it checks stepping between lands with the arrows, where a locked land is
 * darkened and Play does nothing.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// The untouched tint of a menu button.
	/// </summary>
	static readonly Color Plain = new Color(0.5f, 0.5f, 0.5f, 0.5f);

	[Fact]
	public void MainMenuHoversStartsAndQuits()
	{
		Load(0);
		var newGame = Get<GUITexture>("NewGame");
		Assert.Equal(new Rect(400, 234, 225, 75), newGame.pixelInset);
		Engine.Point("NewGame");
		Assert.Equal(new Color(0.7f, 0.5f, 0.7f, 0.5f), newGame.color);
		Assert.True(newGame.audio.isPlaying);
		Engine.Point("Logo");
		Assert.Equal(Plain, newGame.color);
		Assert.Equal(Plain, Get<GUITexture>("Logo").color);
		Engine.Click("NewGame");
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Load(0);
		Engine.Click("Exit");
		// Exit sets the quit flag instead of loading a scene.
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DroneFliesForward()
	{
		Load(0);
		var drone = GameObject.Find("Drone").transform;
		float x = drone.position.x;
		Engine.Wait(32);
		// In 32 frames the drone moves +1 on x, to three decimal places.
		Assert.Equal(x + 1, drone.position.x, 3);
	}

	[Fact]
	public void ResetNeedsRHeldAndIsKept()
	{
		Load(0);
		Engine.Key(KeyCode.A);
		// A alone writes nothing; with R held, A writes OL=30, and E with R still held resets OL
		// to 0.
		Assert.Equal("", File.ReadAllText(PlayerPrefs.path));
		Engine.Hold(KeyCode.R);
		Engine.Key(KeyCode.A);
		Assert.Equal("OL=30", File.ReadAllText(PlayerPrefs.path).Trim());
		Engine.Key(KeyCode.E);
		Engine.Release(KeyCode.R);
		Assert.Equal(0, PlayerPrefs.GetInt("OL"));
	}

	[Fact]
	public void LevelSelectPlaysAnOpenLandAndGoesBack()
	{
		Load(1);
		var land = Get<GUITexture>("Land");
		Assert.Equal(new Rect(134, 197, 756, 375), land.pixelInset);
		Assert.Equal(new Rect(857.6f, 350, 128, 58), Get<GUITexture>("Farrow").pixelInset);
		Assert.Equal(Plain, land.color);
		Engine.Click("Play");
		Assert.True(Get<GUITexture>("Loading").enabled);
		Engine.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Load(1);
		Engine.Click("Back");
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LockedLandIsDarkAndDoesNotPlay()
	{
		Load(1);
		Engine.Click("Farrow");
		// Farrow steps to a locked land, shown black at half alpha, and Play then starts no
		// loading.
		Assert.Equal(new Color(0, 0, 0, 0.5f), Get<GUITexture>("Land").color);
		Engine.Click("Play");
		Assert.False(Engine.loading);
		Assert.False(Get<GUITexture>("Loading").enabled);
	}

	[Fact]
	public void ArrowsStopAtBothEnds()
	{
		Load(1);
		var land = Get<Menu2>("Land");
		Engine.Click("Barrow");
		// Barrow at land 0 stays at 0, and three Farrow clicks stop at land 2, the Boss land.
		Assert.Equal(0, land.CurLand);
		for (int i = 0; i < 3; i++)
			Engine.Click("Farrow");
		Assert.Equal(2, land.CurLand);
		Assert.Equal("Boss", land.guiTexture.texture.name);
	}
}
