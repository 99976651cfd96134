using UnityEngine;
using Xunit;

namespace Tests
{
	public class EngineTests
	{
		[Fact]
		public void FirstSceneWakesStartsAndLoadsTheSavedLevelAsUnityWould()
		{
			Game.Start(_ => PlayerPrefs.SetInt("currentLevel", 2));

			// LevelLoaderScript's Start asked for the saved level; the load came at the end of the frame,
			// destroying the first scene's objects but those kept by DontDestroyOnLoad.
			Assert.Equal("Level2", Game.Scene);
			Assert.True(Object.FindObjectOfType<LevelLoaderScript>() == null);
			Assert.Equal(3, SoundManager.instance.GetComponents<AudioSource>().Length); // added in its Awake
			Assert.True(Game.Active("PlayButton"));

			// The spawned rider is a clone of its prefab whose inner references point into the clone.
			MovementController rider = MovementController.instance;
			Assert.EndsWith("(Clone)", rider.name);
			Assert.Same(rider.transform, rider.character.transform.root);

			// Frames run Update (the home-screen demo ride moves on) and FirstScreenManager's coroutine, which
			// shows the help slider after 3 s of game time, and no sooner.
			float z = rider.transform.position.z;
			Game.Wait(2.9f);
			Assert.True(rider.transform.position.z > z);
			Assert.False(Game.Active("HelpSlider"));
			Game.Wait(0.2f);
			Assert.True(Game.Active("HelpSlider"));
			Game.NoExceptions();
		}
	}
}
