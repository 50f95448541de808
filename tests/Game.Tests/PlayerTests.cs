/*
 * Each test builds a fresh Play world booted at build scene 0, drives it with shell command lines
 * and checks the printed lines and engine state: frames advance time, an exception in one
 * component's Update is printed every frame while others keep updating, quit stops time, and bad
 * commands are reported.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The start: the player boots at Logo and answers its commands.</summary>
	public class PlayerTests
	{
		[Fact]
		public void StartsRunsFramesAndAnswers()
		{
			using var w = new Play();
			Assert.Equal("scene 0 Logo", w.Lines[0]);
			Assert.Equal(62, Application.levelCount);
			w.Run("frames 60", "scene");
			// 60 frames at a 0.02 s step give a Time.time of 1.2.
			Assert.Equal(60 * 0.02f, Time.time, 3);
			Assert.Equal("scene 0 Logo", w.Lines.Last());
			w.Run("frames 160", "gui");
			Assert.Equal("Texture \"joystickEnable\" (457, 320, 128, 128)", w.Lines.Last());
		}

		class Thrower : MonoBehaviour
		{
			public int updates;
			void Update() { updates++; if (name == "bad") throw new System.InvalidOperationException("boom"); }
		}

		[Fact]
		public void ExceptionIsPrintedAndTheLoopGoesOn()
		{
			using var w = new Play();
			new GameObject("bad").AddComponent<Thrower>();
			var good = new GameObject("good").AddComponent<Thrower>();
			w.Run("frames 3");
			Assert.Equal(3, w.Lines.Count(l => l == "InvalidOperationException: boom at Thrower.Update ()"));
			Assert.Equal(3, good.updates);
		}

		[Fact]
		public void QuitEndsIt()
		{
			using var w = new Play();
			w.Run("quit", "frames 10");
			Assert.Equal("Quit", w.Lines.Last());
			Assert.True(EngineHost.QuitRequested);
			Assert.Equal(0, Time.time);
		}

		[Fact]
		public void BadCommandsAreReported()
		{
			using var w = new Play();
			w.Run("jump", "frames x");
			// ^2 and ^1 count from the end, so the two reports are the last two lines, in command
			// order.
			Assert.Equal("unknown command: jump", w.Lines[^2]);
			Assert.StartsWith("bad command 'frames x'", w.Lines[^1]);
		}
	}
}
