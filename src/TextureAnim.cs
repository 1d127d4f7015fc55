/*
 * Serializable settings for one UV animation; frameUVs is hidden from the inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class TextureAnim {
	
	public string name;
	public float framerate = 15.0f;
	public int loopCycles;
	public bool loopReverse;
	public UVAnimation.ANIM_END_ACTION onAnimEnd;
	public Texture2D[] frames;
	
	[HideInInspector] public Rect[] frameUVs;
	
}
