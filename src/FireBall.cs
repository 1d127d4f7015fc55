/*
 * Steps through the flicker textures about every 0.033 s. Each step tints the material by heat,
 * using one colour blend on even steps and another on odd steps, so the colour alternates frame to
 * frame.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {
	protected float counter = 0f;
	protected float frameRate = 0.0334f;
	public Texture[] flickerTextures;
	int index = 0;
	int count = 0;
	public float heat = 0;
	
	void Start () {
	}
	
	
	void Update () {
		float dt = Mathf.Clamp (Time.deltaTime, 0.0f, 0.033f);
		counter += dt;
		if(counter > frameRate) {
			count++;
			counter -= frameRate;
			index++;
			renderer.material.mainTexture = flickerTextures[index%flickerTextures.Length];
			float heat2 = Random.value * 0.2f - 0.1f + heat;
			
			Color col = Color.blue;
			if(count%2 == 0) {
				// With heat 0.5, an even step weights the yellow 0.335 and the orange-red 0.665.
				if(heat<0.75f)
					col = new Color(1,1,0,1) * (1-heat*1.33f) + new Color(1,0.2f,0,1) * (heat*1.33f);
				else
					col = new Color(1,0,0,1) * (1-(heat-0.8f)*4) + new Color(1,0,0.3f,1) * ((heat-0.8f)*5);
			} else {
				if(heat<0.45f)
					col = new Color(1,0.5f,0,1) * (1-heat*1.33f) + new Color(1,0.2f,0,1) * (heat*1.33f);
				else if(heat<0.75f)
					col = new Color(1,0.2f,0,1) * (1-heat*1.63f) + new Color(0.5f,0,0,1) * (heat*1.63f);
				else
					col = new Color(0.6f,0.2f,0,1) * (1-(heat-0.8f)*4) + new Color(0,1,1,1) * ((heat-0.8f)*5);
			}
			
			
			renderer.material.SetColor("_TintColor",col);
		}
	}
}
