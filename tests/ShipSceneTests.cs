/*
 * Runs ShipScene with spaces pressed and checks the aliens' alternating lines, the load of
 * ShipLaunch and the different first line on a second visit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipSceneTests
{
	[Fact]
	public void TheAliensTalkInTurnThenShipLaunchLoadsAndTheNextVisitGoesOn()
	{
		var lines = Play.Run("ShipScene", "11", "space@2", "space@4", "space@5", "space@6", "space@7", "space@8", "seed=1");
		Assert.Equal(new[] {
			"1.50 text Speech1: PRESS\\nSPACE BAR!",
			"4.00 text Speech1: AWESOME!!!",
			"5.00 text Speech2: I'M PUMPED",
			"6.00 text Speech1: LET'S DO THIS\\nBROLIEN!",
			"7.00 text Speech2: OMG OMG\\nOMG OMG!",
			"8.00 text Speech1: OMG OMG\\nOMG OMG!",
			"10.00 load ShipLaunch" }, lines.Where(l => l.Contains("Speech") || l.Contains("load")));

		// Started again without resetting the statics, as a later visit would be, the first press
		// gives GAME!
		Game.Start("ShipScene", 1);
		Game.Hold(KeyCode.Space, 1, 1.1f);
		Game.Play(2);
		Assert.Contains("1.00 text Speech1: GAME!", Play.lines);
	}
}
