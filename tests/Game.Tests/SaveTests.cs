using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Saving and loading the progress (issue 5): GameData.xml in the --data folder, across runs of the player.</summary>
	public class SaveTests
	{
		[Fact]
		public void ProgressMadeInOneRunComesBackInTheNext()
		{
			string xml;
			using (var p = new Play())
			{
				p.Run(Menu.Open);
				p.Run("click Options", "slider #0 0.5", "click Mute", "click #1", "frames 1");   // back saves the options
				p.Run("click Level", "click 1", "frames 2");
				Assert.Equal("Level1-1", Application.loadedLevelName);
				ScoreManager.AddScore(300);                   // the coins the level gave
				Menu.FinishLevel(p);
				p.Run("click Menu", "frames 1");              // the goal menu saves and goes to Splash
				p.Run("click Shop", "click #0", "click #5", "click Yes", "frames 6");
				Assert.Equal(1, SceneShop.currentValue[(int)Upgrades.Speed]);
				xml = File.ReadAllText(Menu.SaveFile(p));
			}
			using (var p = new Play())
			{
				File.WriteAllText(Menu.SaveFile(p), xml);
				p.Run(Menu.Open);
				Assert.Equal((0.5f, true), (SoundManager.instance.GetMasterVolume(), SoundManager.instance.GetMasterMute()));
				Assert.Equal((200, 1, 1), (ScoreManager.score, SceneShop.currentValue[(int)Upgrades.Speed], LevelLoader.lastLevel));
				p.Run("click Level", "frames 1");
				Assert.True(Menu.Shows("3"));                 // level 1 is the one to play: up to 2 open
				Assert.False(Menu.Shows("4"));
				p.Run("click #20", "frames 1", "click Play", "frames 55");
				Assert.Equal("Level1-2", Application.loadedLevelName);
				Assert.Equal(200, ScoreManager.score);
			}
		}

		[Fact]
		public void WithoutASaveNothingLoadsAndLevelSelectStartsTheTutorial()
		{
			using var p = new Play();
			p.Run(Menu.Open);
			Assert.False(GameDataXml.LoadPlayerStats());
			Assert.Equal((0, 0, 1f, false), (LevelLoader.lastLevel, ScoreManager.score, SoundManager.instance.GetMasterVolume(), GameGUI.joyPad));
			p.Run("click Level", "frames 1");
			Assert.True(Menu.Shows("1"));
			Assert.False(Menu.Shows("2"));
			p.Run("click 1", "frames 1");
			Assert.Equal("Tutorial1", Application.loadedLevelName);
			Assert.False(File.Exists(Menu.SaveFile(p)));
		}

		/// <summary>The saved level is the furthest one to go on from: replaying an earlier level keeps it.</summary>
		[Fact]
		public void ReplayingAnEarlierLevelKeepsTheFurthestLevel()
		{
			using var p = new Play();
			Menu.WriteSave(p, 10);
			p.Run(Menu.Open);
			p.Run("click Level", "click 3", "frames 2");      // level 2
			Menu.FinishLevel(p);
			p.Run("click Menu", "frames 1");
			Assert.Equal(10, Menu.ReadSave(p).level);
			p.Run("click Play", "frames 55");
			Assert.Equal("Level1-11", Application.loadedLevelName);
		}
	}
}
