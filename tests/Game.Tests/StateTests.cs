/*
 * Drives one player state machine through a fixed chain of events and checks the current state
 * after each. The local helper fires an event, calls RefreshStates, then compares
 * currentState.Name with the expected constant, so every step starts from the state the previous
 * one left. Reordering steps changes what each expects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The player's state machine (issue 3), as the level scene builds it.</summary>
	public class StateTests
	{
		[Fact]
		public void EachEventLeadsToItsState()
		{
			using var p = Lv.Enter();
			var m = PlayerStateMaster.instance;
			Assert.Equal(14, m.states.Count);
			// Each state's Name equals its index in states, so the constants also index the list.
			Assert.All(Enumerable.Range(0, 14), i => Assert.Equal(i, m.states[i].Name));
			Assert.Equal(PlayerStateMaster.IDLE, m.currentState.Name);
			void Is(int state, Action evt)
			{
				evt();
				m.RefreshStates();
				Assert.Equal(state, m.currentState.Name);
			}
			Is(PlayerStateMaster.AIR, m.OnAir);                                      // Fall
			Is(PlayerStateMaster.WALL, m.OnWall);                                    // Climb
			Is(PlayerStateMaster.IDLE, m.OnFloor);                                   // Ground
			Is(PlayerStateMaster.RUN, () => m.currentState.Move());
			Is(PlayerStateMaster.JUMP, () => m.currentState.DoJump());
			Is(PlayerStateMaster.BURST, () => m.currentState.Thrust());
			Is(PlayerStateMaster.BURST, () => m.Stick(m.transform.position, Vector2.right));   // no cling unless asked for
			// OnCling must come before Stick; Stick alone leaves BURST.
			Is(PlayerStateMaster.CLING, () => { m.currentState.OnCling(); m.Stick(m.transform.position, Vector2.right); });
			Is(PlayerStateMaster.OFFBLAST, () => m.currentState.OnBumper());
			Is(PlayerStateMaster.JETPACK, () => m.currentState.Fly());
			Is(PlayerStateMaster.JETPACK, () => m.currentState.OnBumper());          // no pad launches the jetpack
			// Driven by scripted input frames rather than the helper, so the state is asserted
			// directly.
			p.Run("axis Fire2 1", "frames 1", "axis Fire2 0", "frames 2");          // Fire2 released: the jetpack ends
			Assert.Equal(PlayerStateMaster.IDLE, m.currentState.Name);
			Is(PlayerStateMaster.STUN, m.Stun);                                      // Stuned
			Is(PlayerStateMaster.DEATH, m.OnDeath);
			Is(PlayerStateMaster.DEATH, () => m.currentState.Move());               // nothing leaves death
			p.Run("frames 200");                                                     // the level reloads
			// Re-read after the reload so later events reach the current instance.
			m = PlayerStateMaster.instance;
			Is(PlayerStateMaster.INACTIVE, m.Inactive);                              // Unavailable
			Is(PlayerStateMaster.AIR, () => m.currentState.Fall());
		}
	}
}
