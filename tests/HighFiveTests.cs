/*
 * Plays the HighFive level with the space bar held over set spans and checks how the round ends:
 * three hurts fail it and lead to ShipScene, a win leads to Credits, and a touch before the hands
 * close in changes nothing.
 */
using UnityEngine;
using Xunit;

public class HighFiveTests
{
	/// <summary>
	/// holds gives start and end times in pairs, so (1, 2.6f, 3, 4.6f) holds space from 1 s to 2.6
	/// s and again from 3 s to 4.6 s.
	/// </summary>
	static HighFiveControl Approach(int seed, params float[] holds)
	{
		Play.Fresh("HighFive", seed);
		for (int i = 0; i < holds.Length; i += 2)
			Game.Hold(KeyCode.Space, holds[i], holds[i + 1]);
		return Play.Find<HighFiveControl>();
	}

	[Fact]
	public void ThreeHurtsFailTheRoundAndFireLaterLeavesForShipScene()
	{
		HighFiveControl control = Approach(1, 1, 2.6f, 3, 4.6f, 5, 6.6f, 10, 10.1f);
		Game.Play(2.4f);
		Assert.Equal(2, control.hand1.health);
		Game.Play(9.9f);
		Assert.True(control.failed);
		Assert.Equal(0, control.hand1.health);
		Assert.Equal(0, control.hand2.health);
		Assert.DoesNotContain(Play.lines, l => l.Contains("load"));
		Game.Play(11);
		Assert.Contains(Play.lines, l => l.EndsWith("load ShipScene"));
	}

	[Fact]
	public void AContactAtEqualHeightAfterTheFirstWinsAndCreditsFollow()
	{
		HighFiveControl control = Approach(2, 1, 2.6f, 3, 4.6f);
		Game.Play(4.6f);
		Assert.True(control.victory);
		Assert.Equal(2, control.hand1.health);
		Assert.False(control.hand1.enabled);
		Game.Play(11.5f);
		Assert.DoesNotContain(Play.lines, l => l.Contains("load"));
		Game.Play(12.5f);
		Assert.Contains(Play.lines, l => l.EndsWith("load Credits"));
	}

	[Fact]
	public void AContactBeforeTheHandsHaveClosedInCountsForNothing()
	{
		HighFiveControl control = Approach(1);
		Game.Play(0.5f);
		Hand.encroachment = 0.05f;
		control.hand1.transform.position = new Vector3(-0.5f, -0.3f, 0);
		control.hand2.transform.position = new Vector3(0.5f, -0.3f, 0);
		Game.Play(0.6f);
		Assert.Equal(3, control.hand1.health);
		Assert.False(control.victory || control.failed);
	}
}
