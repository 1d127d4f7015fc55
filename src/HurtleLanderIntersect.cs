/*
 * The part of HurtleLander that places the edge arrows: where the line to an object crosses a
 * screen edge.
 */
using UnityEngine;

public partial class HurtleLander {
	/// <summary>
	/// Writes into result the point where segment a-b crosses segment c-d, and leaves result as it
	/// is when they are parallel or don't meet.
	/// </summary>
	public static void FindIntersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d, ref Vector2 result) {
		Vector2 r = b - a;
		Vector2 s = d - c;
		float cross = r.x * s.y - r.y * s.x;
		if(cross == 0)
			return;
		float t = ((c.x - a.x) * s.y - (c.y - a.y) * s.x) / cross;
		float u = ((c.x - a.x) * r.y - (c.y - a.y) * r.x) / cross;
		if(t >= 0 && t <= 1 && u >= 0 && u <= 1)
			result = a + r * t;
	}
}
