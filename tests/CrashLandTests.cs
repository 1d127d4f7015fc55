/*
 * Plays the CrashLand level and checks the landing and crash, the crater ExplodeGround cuts, and
 * the lander resting on whatever solid pixels the ground texture holds. Column turns a world x
 * into a texture column and GroundRow counts solid pixels up from the bottom, so the assertions
 * compare pixels and heights with the texture itself.
 */
using UnityEngine;
using Xunit;

public class CrashLandTests
{
	// The ground texture's column under world x.
	static int Column(CrashLander lander, float x)
	{
		// The texture spans 5 world units in 256 columns, with column 255 at the ground's x; a
		// point 1 unit to its right gives 255 + (int)51.2 = 306.
		return 255 + (int)((x - lander.groundTransform.position.x) * 256f / 5f);
	}

	// The first row of the ground texture that is empty, at that column.
	static int GroundRow(CrashLander lander, int column)
	{
		int row = 0;
		while (lander.groundTextureProcedural.GetPixel(column, row).a >= 0.5f)
			row++;
		return row;
	}

	[Fact]
	public void TheLanderLandsCrashesAndTheAliensJumpOutBeforeHighFive()
	{
		Play.Fresh("CrashLand");
		CrashLander lander = Play.Find<CrashLander>();
		Game.Play(27);
		Assert.Equal(0, lander.xI);
		Assert.Equal(0, lander.GetComponent<Sprite>().size.magnitude);
		Assert.True(lander.alien1.gameObject.active && lander.alien2.gameObject.active);
		Game.Play(30);
		Assert.Contains(Play.lines, l => l.EndsWith("load HighFive"));
	}

	[Fact]
	public void ExplodeGroundClearsWithinItsRangeOnly()
	{
		Play.Fresh("CrashLand");
		Game.Play(0.1f);
		CrashLander lander = Play.Find<CrashLander>();
		Texture2D ground = lander.groundTextureProcedural;
		int column = Column(lander, lander.groundTransform.position.x), row = GroundRow(lander, column);
		Color outside = ground.GetPixel(column + 20, row - 18);
		Assert.Equal(1, ground.GetPixel(column + 10, row - 10).a);
		lander.ExplodeGround(lander.groundTransform.position.x, 40);
		Assert.Equal(0, ground.GetPixel(column, row - 15).a);
		Assert.Equal(0, ground.GetPixel(column + 10, row - 10).a);
		Assert.Equal(1, ground.GetPixel(column, row - 30).a);
		Assert.Equal(outside, ground.GetPixel(column + 20, row - 18));
	}

	[Fact]
	public void TheLanderRestsOnTheGroundDrawnInTheTexture()
	{
		Play.Fresh("CrashLand");
		CrashLander lander = Play.Find<CrashLander>();
		Game.Play(23);
		Assert.Equal(0, lander.xI);
		int column = Column(lander, lander.x), row = GroundRow(lander, column);
		// Row 100, for instance, puts the lander at -2.5 + 100 / 256 * 5 + 0.1, about -0.447.
		Assert.Equal(-2.5f + row / 256f * 5f + 0.1f, lander.y, 4);
		for (int i = column - 8; i <= column + 8; i++)
			for (int j = 0; j < row + 20; j++)
				lander.groundTextureProcedural.SetPixel(i, j, new Color(0.7f, 0.4f, 0, 1));
		// Two frames after the ground is raised by 20 rows under and beside it, the lander sits on
		// the new surface.
		Game.Play(23 + Game.FrameTime * 2);
		Assert.Equal(-2.5f + (row + 20) / 256f * 5f + 0.1f, lander.y, 4);
	}
}
