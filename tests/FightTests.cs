/*
 * Plays whole fights through Game.Fight, which loads the menu and then the fight level, and drives
 * them with held keys, touches, clicks and frame steps. Tests read the FightingInterface counters,
 * fighter health and transforms, and the draw log. Fighters[0] is the player and Fighters[1] the
 * computer, whose FighterAI is switched off when a test needs it passive.
 */
using UnityEngine;
using Xunit;

public class FightTests
{
	[Fact]
	public void PassivePlayerLosesTheMatchRoundByRoundAgainstTheComputer()
	{
		FightingInterface f = Game.Fight();
		Fighter first = f.Fighters[0];
		// Right after loading, a label reading 90 and the Health texture are drawn.
		Assert.True(Game.Drew("Label", "90") && Game.Drew("DrawTexture", "Health"));

		Game.Until(() => f.Looses == 1);
		Assert.True(f.roundEnd && first.Health <= 0);
		// 95 more frames let the round restart: the dead fighter is replaced by a new one at full
		// health, and roundEnd clears.
		Scenes.Frames(95);
		Assert.True(first == null && f.Fighters[0].Health == 100 && !f.roundEnd);
		Assert.True(Game.Drew("DrawTexture", "WinIcon"));

		// A second lost round sets Loose mode, so two losses end the match.
		Game.Until(() => UserInterface.Instance.Mode == InterfaceMode.Loose);
		Assert.Equal((0, 2, 0), (f.Wins, f.Looses, f.Draws));
		Assert.True(Game.Drew("Label", "You lose!"));
	}

	[Fact]
	public void KnockOutEndsTheRoundAndCountsAWin()
	{
		FightingInterface f = Game.Fight();
		// One AddHealth of -100 knocks the computer out, and the next frame records the round as a
		// win.
		f.Fighters[1].AddHealth(-100);
		Scenes.Frames(1);
		Assert.True(f.roundEnd);
		Assert.Equal((1, 0, 0), (f.Wins, f.Looses, f.Draws));
	}

	[Fact]
	public void TimeOutWithEqualHealthCountsADraw()
	{
		FightingInterface f = Game.Fight();
		// With one second of round time, 35 frames run the clock out with equal health and record
		// a draw.
		f.RoundTime = 1;
		Scenes.Frames(35);
		Assert.Equal((0, 0, 1), (f.Wins, f.Looses, f.Draws));
	}

	[Fact]
	public void WinsToWinEndsTheMatchOnTheWinScreen()
	{
		FightingInterface f = Game.Fight();
		// Starting from one win, the next knockout reaches the needed wins, so no new round starts
		// and the loser stays down.
		f.Wins = 1;
		f.Fighters[1].AddHealth(-100);
		Scenes.Frames(120);
		Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
		Assert.True(f.roundEnd && f.Fighters[1].Health <= 0);
	}

	[Fact]
	public void PlayerWalksJumpsAndAttacksByKeysTouchesAndButtons()
	{
		FightingInterface f = Game.Fight();
		Fighter player = f.Fighters[0], ai = f.Fighters[1];
		ai.GetComponent<FighterAI>().enabled = false;

		// Q and a touch at (210,40), each held for 15 frames, are expected to move the player 1
		// along z in total.
		Scenes.Hold(KeyCode.Q, 15);
		Scenes.Touch(210, 40, 15);
		Assert.Equal(1, player.transform.position.z, 2);

		Scenes.Hold(KeyCode.Space, 1);
		Scenes.Frames(5);
		Assert.True(player.transform.position.y > 0);
		Scenes.Frames(60);
		Assert.Equal(0, player.transform.position.y);

		// The Control press and the click at (45,440) together take 30 health.
		Scenes.Hold(KeyCode.LeftControl, 1);
		Scenes.Frames(20);
		Scenes.Click(45, 440);
		Scenes.Frames(20);
		Assert.Equal(70, ai.Health);
		// A second attack clip longer than the basic one: damage lands past its midpoint.
		player.Anim["SecondAttack"].length = 5;
		// With the longer clip, 45 frames pass before the click at (740,440) lands for 25, taking
		// health from 70 to 45.
		Scenes.Click(740, 440);
		Scenes.Frames(45);
		Assert.Equal(45, ai.Health);

		// One basic attack, started once the second attack's clip time has run out.
		player.TwoBasicAttacks = false;
		Scenes.Frames(120);
		Scenes.Hold(KeyCode.LeftControl, 1);
		Scenes.Frames(20);
		// The single basic attack takes 15, from 45 to 30.
		Assert.Equal(30, ai.Health);
	}

	[Fact]
	public void ChargedAttackDamageGrowsWithHoldTime()
	{
		FightingInterface f = Game.Fight();
		Fighter player = f.Fighters[0], ai = f.Fighters[1];
		ai.GetComponent<FighterAI>().enabled = false;
		player.transform.position = new Vector3(0, 0, 1);
		player.MaxChargeTime = 1;
		// The click at (45,365) starts a charge; with MaxChargeTime 1, 32 frames run the full
		// charge and it hits for 30.
		Scenes.Click(45, 365);
		Scenes.Frames(32);
		Assert.Equal(100 - 30, ai.Health);

		// A second click once the charge clip has played releases the charge early.
		Scenes.Click(45, 365);
		Scenes.Frames(20);
		Scenes.Click(45, 365);
		// An early release still lands some damage.
		Assert.True(ai.Health < 70);
	}

	[Fact]
	public void BlockTakesBlockReductionOfTheDamage()
	{
		Fighter player = Game.Fight().Fighters[0];
		Scenes.Hold(KeyCode.W, 1);
		Scenes.Hold(KeyCode.F1, 1);
		// Holding W blocks, and F1 deals 10 to the player, which is expected to be cut to (int)(10
		// * BlockReduction).
		Assert.Equal(100 - (int)(10 * player.BlockReduction), player.Health);
	}

	[Fact]
	public void HitOutOfBasicAttackDistanceDoesNothing()
	{
		FightingInterface f = Game.Fight();
		f.Fighters[1].GetComponent<FighterAI>().enabled = false;
		// From the start positions the computer is out of basic attack reach, so its health stays
		// 100.
		Scenes.Hold(KeyCode.LeftControl, 1);
		Scenes.Frames(20);
		Assert.Equal(100, f.Fighters[1].Health);
	}

	[Fact]
	public void MovementStopsAtMinZAndMaxZ()
	{
		FightingInterface f = Game.Fight();
		Fighter player = f.Fighters[0];
		// Sixty frames of A push the player toward MinZ, where it stops within 0.1.
		Scenes.Hold(KeyCode.A, 60);
		Assert.InRange(player.transform.position.z, f.MinZ, f.MinZ + 0.1f);
		// CanMove accepts MaxZ itself and rejects anything past it, so the bound is inclusive.
		Assert.True(f.CanMove(new Vector3(0, 0, f.MaxZ)));
		Assert.False(f.CanMove(new Vector3(0, 0, f.MaxZ + 0.01f)));
	}

	[Fact]
	public void PlayerTurnsToFaceAnEnemyBehind()
	{
		FightingInterface f = Game.Fight();
		Fighter player = f.Fighters[0];
		f.Fighters[1].GetComponent<FighterAI>().enabled = false;
		// At z=3 the enemy is behind the player, so the player turns and its forward points down
		// z.
		player.transform.position = new Vector3(0, 0, 3);
		Scenes.Frames(1);
		Assert.True(player.Rotated);
		Assert.Equal(-1, player.transform.forward.z, 3);
	}

	[Fact]
	public void HitShakesTheCameraOnlyForThePlayerAndDeathFreesTheRagdoll()
	{
		FightingInterface f = Game.Fight();
		Transform camera = Camera.main.transform;
		// Damage to the computer leaves the camera still; F1 hurts the player and tilts it 3
		// degrees, and ten frames settle it back.
		f.Fighters[1].TakeDamage(10);
		Assert.Equal(0, camera.rotation.eulerAngles.z, 3);
		Scenes.Hold(KeyCode.F1, 1);
		Assert.Equal(3, camera.rotation.eulerAngles.z, 3);
		Scenes.Frames(10);
		Assert.Equal(0, camera.rotation.eulerAngles.z, 3);

		Rigidbody body = f.Fighters[0].Rigidbodies[0];
		// Ragdoll bodies stay kinematic while the fighter lives; death hands them to physics, and
		// the body ends past z=-2.
		Assert.True(body.isKinematic);
		f.Fighters[0].AddHealth(-100);
		Scenes.Frames(1);
		Assert.False(body.isKinematic);
		Assert.True(body.transform.position.z < -2);
	}

	[Fact]
	public void ComputerWalksIntoRangeThenAttacksAtMostOncePerAttackDelay()
	{
		FightingInterface f = Game.Fight();
		Fighter player = f.Fighters[0], ai = f.Fighters[1];
		// Counting starts only once the computer is within its basic attack distance.
		Game.Until(() => Vector3.Distance(player.transform.position, ai.transform.position) <= ai.BasicAttackDistance);
		Assert.Equal(100, player.Health);
		int hits = 0, health = 100;
		for (int i = 0; i < 150; i++)
		{
			Scenes.Frames(1);
			// Counts the frames in which the player's health drops.
			hits += player.Health < health ? 1 : 0;
			health = player.Health;
		}
		// Over 150 frames the player is hit exactly twice.
		Assert.Equal(2, hits);
	}
}
