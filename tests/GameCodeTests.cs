/*
 * Checks pieces of game code one at a time: quitting Credits on Escape, HurtleLander.FindIntersect
 * on crossing and missing segments, the two faders' timing before the next level loads, and
 * Sound.StartCharge reusing a single looping source.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameCodeTests
{
	[Fact]
	public void CreditsQuitsOnEscape()
	{
		var lines = Play.Run("Credits", "5", "escape@2", "seed=1");
		Assert.Equal("2.00 quit", lines.Last());
		Assert.True(Host.quit);
	}

	[Fact]
	public void FindIntersectGivesTheCrossingPoint()
	{
		Vector2 p = new Vector2(7, 7);
		// The diagonals of the square from (0,0) to (4,4) cross at its centre, (2,2).
		HurtleLander.FindIntersect(new Vector2(0, 0), new Vector2(4, 4), new Vector3(0, 4), new Vector3(4, 0), ref p);
		Assert.Equal(2, p.x, 4);
		Assert.Equal(2, p.y, 4);
	}

	[Fact]
	public void FindIntersectLeavesTheArgumentWhenSegmentsDontCross()
	{
		Vector2 p = new Vector2(7, 7);
		HurtleLander.FindIntersect(new Vector2(0, 0), new Vector2(4, 4), new Vector2(0, 1), new Vector2(4, 5), ref p);
		// The first pair is parallel; in the second the lines would meet at (3,3), beyond the
		// first segment's end at (1,1), so neither call may change p.
		HurtleLander.FindIntersect(new Vector2(0, 0), new Vector2(1, 1), new Vector2(3, 0), new Vector2(3, 5), ref p);
		Assert.Equal(7, p.x);
		Assert.Equal(7, p.y);
	}

	[Fact]
	public void FaderLoadsTheNextSceneOnceOpaque()
	{
		Play.Fresh("HighFive");
		Fader.nextScene = "Credits";
		Fader.Fade();
		Assert.Same(Fader.instance.circleTexture, Fader.instance.renderer.material.mainTexture);
		// No level loads within 14 frames of Fade, and Credits has loaded by 17.
		Game.Play(14 * Game.FrameTime);
		Assert.DoesNotContain(Play.lines, l => l.Contains("load"));
		Game.Play(17 * Game.FrameTime);
		Assert.Contains("0.50 load Credits", Play.lines);

		Play.Fresh("HighFive");
		Fader.FadeSolid();
		Assert.Same(Fader.instance.fadeTexture, Fader.instance.renderer.material.mainTexture);
	}

	[Fact]
	public void FaderWhiteLoadsTheNextSceneAfterItsDelay()
	{
		Play.Fresh("Plummet");
		FaderWhite.nextScene = "Credits";
		FaderWhite.Fade(1);
		Game.Play(1.4f);
		Assert.DoesNotContain(Play.lines, l => l.Contains("load"));
		Game.Play(1.6f);
		Assert.Contains(Play.lines, l => l.EndsWith("load Credits"));
	}

	[Fact]
	public void StartChargeKeepsOneLoopAndSwitchesClips()
	{
		Play.Fresh("Credits");
		Sound sound = Sound.GetInstance();
		AudioClip grind = new AudioClip(), swoosh = new AudioClip();
		sound.StartCharge(grind, 0.5f);
		AudioSource charge = sound.charge;
		// A second call with the same clip only changes the volume, keeping the same source
		// playing in a loop.
		sound.StartCharge(grind, 0.2f);
		Assert.Same(sound, Sound.GetInstance());
		Assert.Same(charge, sound.charge);
		Assert.True(charge.isPlaying && charge.loop);
		Assert.Equal(0.2f, charge.volume);
		sound.StartCharge(swoosh, 0.3f);
		Assert.Same(swoosh, charge.clip);
		Assert.True(charge.isPlaying);
	}
}
