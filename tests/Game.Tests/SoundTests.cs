using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>SoundManager (issue 4): what the player prints, and the rules its callers rest on.</summary>
	public class SoundTests
	{
		[Fact]
		public void MainMenuMusicHoverAndSelectPrintMuteSilencesVolumeScales()
		{
			using var p = new Play();
			p.Run(Menu.Open);
			Assert.Contains("play SPLASHMUSIC vol 1", p.Lines);
			p.Run("mouse 500 383", "frames 1");           // over Level (GUI y 385)
			Assert.Equal("play BUTTONOVER vol 0.45", p.Lines.Last());
			p.Run("mouse 510 383", "frames 60");           // still inside: once per entry
			Assert.Single(p.Lines, l => l.StartsWith("play BUTTONOVER"));
			p.Run("click Level");
			Assert.Equal("play BUTTONSELECT vol 1", p.Lines.Last());
			p.Run("click #20", "frames 1", "click Options", "slider #0 0.5", "mouse 500 100", "frames 60", "mouse 500 463", "frames 1");   // over Mute (GUI y 305)
			Assert.Equal("play BUTTONOVER vol 0.225", p.Lines.Last());
			int n = p.Lines.Count;
			p.Run("click Mute", "mouse 500 100", "frames 60", "mouse 500 543", "frames 1", "click Clear Data", "click No");
			Assert.Equal(n, p.Lines.Count);                // muted: hover, select and error print nothing
			p.Run("click Mute", "click #1");
			Assert.Equal("play BUTTONBACK vol 0.5", p.Lines.Last());
		}

		[Fact]
		public void EffectsPlayForTheirLengthOnceMeansNoRestartAndMuteSaysItsState()
		{
			using var p = new Play();
			var sm = SoundManager.instance;
			int jump = (int)SOUNDFX.JUMP;
			sm.PlayFX(jump);
			p.Run("frames 10");
			sm.PlayFXOnce(jump);
			Assert.Single(p.Lines, l => l == "play JUMP vol 1");
			Assert.Equal(0.2f, sm.GetClipTimer(jump), 3);
			p.Run("frames 39");
			Assert.True(sm.IsFxPlaying(jump));
			p.Run("frames 1");
			Assert.False(sm.IsFxPlaying(jump));
			Assert.Equal(0, sm.GetClipTimer(jump));
			sm.PlayFXOnce(jump);
			Assert.Equal(2, p.Lines.Count(l => l == "play JUMP vol 1"));

			Assert.True(sm.Mute(true));
			Assert.True(sm.GetMasterMute());
			sm.PlayFX((int)SOUNDFX.SAW);
			Assert.True(sm.IsFxPlaying((int)SOUNDFX.SAW));  // muted sounds still run, unheard
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("play SAW"));
			Assert.False(sm.Mute(false));

			Assert.Equal((int)SOUNDFX.CLICKERROR, sm.FindByClip(EngineHost.NewClip("CLICKERROR", 2)));
			Assert.Equal(-1, sm.FindByClip(EngineHost.NewClip("nothing", 1)));
		}

		/// <summary>
		/// The Shop scene sweeps the music's low-pass filter from mainFrequence down to 1.5 minMusicFrequence and the
		/// resonance from 1 to 2 over 1/filterTimeScale seconds; the main menu opens it again.
		/// </summary>
		[Fact]
		public void ShopSweepsTheMusicLowPassFilterAndTheMenuResetsIt()
		{
			using var p = new Play();
			Menu.WriteSave(p, 4);
			p.Run(Menu.Open);
			var filter = SoundManager.instance.GetlowPassFilter();
			Assert.Equal((22000f, 1f), (filter.cutoffFrequency, filter.lowpassResonaceQ));
			p.Run("click Level", "click 5", "frames 2");
			Menu.FinishLevel(p);
			p.Run("click Shop", "frames 26");
			Assert.Equal(22000 + (1500 - 22000) * 0.5f, filter.cutoffFrequency, 0);
			Assert.Equal(1.5f, filter.lowpassResonaceQ, 3);
			p.Run("frames 50");
			Assert.Equal((1500f, 2f), (filter.cutoffFrequency, filter.lowpassResonaceQ));
			p.Run("click Menu", "frames 2");
			Assert.Equal((22000f, 1f), (filter.cutoffFrequency, filter.lowpassResonaceQ));
			Assert.True(SoundManager.instance.IsMusicPlaying((int)SOUNDFX.SPLASHMUSIC));
		}
	}
}
