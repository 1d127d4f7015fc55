/*
 * Replacement for the sprite library the game's scripts use (a stand-in: it draws nothing). A
 * Sprite keeps the frame, colour and size that the game sets, so that they can be read back.
 */
using UnityEngine;

public class Sprite : MonoBehaviour
{
	public Vector2 lowerLeftPixel;
	public Color color = new Color(1, 1, 1, 1);
	public Vector2 size;

	public void SetLowerLeftPixel(float x, float y) { lowerLeftPixel = new Vector2(x, y); }
	public void SetColor(Color c) { color = c; }
	public void SetSize(float width, float height) { size = new Vector2(width, height); }
}

public class UVAnimation
{
	public enum ANIM_END_ACTION { Do_Nothing }
}
