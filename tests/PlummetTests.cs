/*
 * Plays the Plummet level and checks the hand-over of speed to CrashLand, jettisoning each crew
 * member, the jettison button at full heat, edge arrows for far objects and what a hit does.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlummetTests
{
	[Fact]
	public void TheLanderReachesTheGroundAndHandsItsSpeedToCrashLand()
	{
		Play.Fresh("Plummet");
		HurtleLander lander = Play.Find<HurtleLander>();
		Game.Hold(KeyCode.D, 1, 1.1f);
		Game.Play(10);
		Assert.Contains(Play.lines, l => l.EndsWith("load CrashLand"));
		// CrashLand starts with four tenths of the speed the lander had when it reached the
		// ground.
		Assert.Equal(lander.speed * 0.4f, CrashLander.launchSpeed, 4);
	}

	[Fact]
	public void JettisoningEveryCrewMemberNamesThemAndReturnsToShipScene()
	{
		var lines = Play.Run("Plummet", "8", "j@2", "j@3", "j@4", "j@5", "seed=1");
		// Four presses of J name four crew members in this order, after which the level goes back
		// to ShipScene.
		Assert.Equal(new[] {
			"2.00 log Exit ! JAMES THE NAVIGATOR",
			"3.00 log Exit ! JEFF THE PILOT",
			"4.00 log Exit ! MARK THE COFFEE OPERATOR",
			"5.00 log Exit ! STEVE THE ENGINEER" }, lines.Where(l => l.Contains("Exit")));
		Assert.Contains(lines, l => l.EndsWith("load ShipScene"));
	}

	[Fact]
	public void FullHeatShowsTheButtonAndFireOnItOnceReadyEjectsACrewMember()
	{
		Play.Fresh("Plummet");
		HurtleLander lander = Play.Find<HurtleLander>();
		GameObject button = Play.Named("JettisonButton");
		Game.Hold(KeyCode.F, 1, 1.1f);
		Game.Play(7.5f);
		Assert.Equal(1, lander.heat);
		Assert.False(button.active);
		// The fireball's full-heat tint, on an odd step and on an even one, stays a red blend.
		Material fire = Play.Find<FireBall>().renderer.material;
		for (int i = 1; i <= 2; i++)
		{
			Game.Play(7.5f + i * Game.FrameTime);
			Color tint = fire.GetColor("_TintColor");
			Assert.True(tint.r > 0 && tint.a > 0);
		}
		Game.Play(8);
		Assert.True(button.active);
		Assert.Equal(0.02f, Time.timeScale);
		// A press at 9 s, while time runs at 0.02, ejects nobody; the press at 10 s does, which
		// clears the heat and leaves the speed between 10 and 10.1.
		Game.Hold(KeyCode.Space, 9, 9.1f);
		Game.Play(9.2f);
		Assert.Equal(4, lander.crewMembersLeft);
		Game.Hold(KeyCode.Space, 10, 10.1f);
		Game.Play(10 + Game.FrameTime);
		Assert.Equal(3, lander.crewMembersLeft);
		Assert.Equal(0, lander.heat);
		Assert.InRange(lander.speed, 10, 10.1f);
		Assert.False(button.active);
	}

	[Fact]
	public void AFarObjectGetsAnArrowAtTheEdgeTowardIt()
	{
		Play.Fresh("Plummet");
		Game.Play(3.2f);
		Transform lander = Play.Find<HurtleLander>().transform;
		Play.Find<Collideable>().transform.position = lander.position + new Vector3(-60, 10, 0);
		Game.Play(3.3f);
		Transform arrow = Play.Named("Arrow(Clone)").transform;
		Camera view = Play.Named("Arrow Camera").GetComponent<Camera>();
		Assert.True(arrow.gameObject.active);
		// With an 800 by 600 screen the view's half width is orthographicSize times 4/3, so the
		// arrow for an object 60 units left and 10 up sits at the left edge, in the upper half.
		Assert.InRange(arrow.localPosition.x, -view.orthographicSize * 4 / 3, -view.orthographicSize);
		Assert.InRange(arrow.localPosition.y, 0, view.orthographicSize);
	}

	[Fact]
	public void AHitShowsItsTextsStainsAndSlowsTheLander()
	{
		Play.Fresh("Plummet");
		Game.Play(3.2f);
		HurtleLander lander = Play.Find<HurtleLander>();
		Collideable thing = Play.Find<Collideable>();
		thing.transform.position = lander.transform.position;
		float speed = lander.speed;
		Game.Play(3.2f + Game.FrameTime);
		Assert.False(thing.alive);
		Assert.Contains(Play.lines, l => l.EndsWith("text BonusText(Clone): " + thing.bonusText));
		Assert.Contains(Play.lines, l => l.EndsWith("text BonusText(Clone): " + thing.score));
		Assert.Contains(lander.bloodStains, s => s.gameObject.active);
		// The hit takes between 3.9 and 4 off the lander's speed.
		Assert.InRange(lander.speed, speed - 4, speed - 3.9f);
	}
}
