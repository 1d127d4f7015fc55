/*
 * Plays ShipLaunch, launching with the space bar at 1.5 s, then moves a named object onto the
 * lander's path and checks the hit, its texts and score, the coolant case, and that Fire in the
 * arrow's first second launches nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipLaunchTests
{
	// Launches at 1.5 s and puts the first living object named name just ahead of the lander.
	static Collideable LaunchAt(string name)
	{
		Play.Fresh("ShipLaunch");
		Game.Hold(KeyCode.Space, 1.5f, 1.6f);
		Game.Play(1.6f);
		LaunchLander lander = Play.Find<LaunchLander>();
		Collideable target = Play.All<Collideable>().First(c => c.alive && c.name.StartsWith(name));
		// The target goes a tenth of the lander's velocity ahead of it, at a z of -1.
		target.transform.position = new Vector3(lander.x + lander.xI * 0.1f, lander.y + lander.yI * 0.1f, -1);
		return target;
	}

	[Fact]
	public void AnObjectOnThePathIsHitAndTheLanderFallsIntoPlummet()
	{
		Collideable target = LaunchAt("SATELLITE");
		Game.Play(2);
		Assert.Contains(Play.lines, l => l.EndsWith("text BonusText(Clone): SATELLITE"));
		Assert.Contains(Play.lines, l => l.EndsWith("text BonusText(Clone): 100"));
		Assert.False(target.alive);
		Assert.True(target.GetComponent<ParticleEmitter>().emit);
		Assert.False(target.renderer.enabled);
		Assert.False(target.deactivate[0].active);
		Game.Play(40);
		Assert.Contains(Play.lines, l => l.EndsWith("load Plummet"));
	}

	[Fact]
	public void ACoolantHitShowsCoolnessAndRaisesIt()
	{
		LaunchAt("ICE COMET");
		Game.Play(2);
		Assert.Contains(Play.lines, l => l.EndsWith("text BonusText(Clone): COOLNESS"));
		// A coolant hit shows COOLNESS instead of a 500 score and raises coolness to 2.
		Assert.DoesNotContain(Play.lines, l => l.EndsWith(": 500"));
		Assert.Equal(2, HurtleLander.coolness);
	}

	[Fact]
	public void FireInTheArrowsFirstSecondLaunchesNothing()
	{
		Play.Fresh("ShipLaunch");
		Game.Hold(KeyCode.Space, 0.5f, 0.6f);
		Game.Play(1.2f);
		Assert.False(Play.Named("Lander").active);
		Assert.True(Play.Named("LaunchArrow").active);
	}
}
