/*
 * Lays out each level as its scene holds it, for the host's part in Game. Art that is missing is a
 * blank texture and sound a silent clip; the objects' names, texts and scores stand in for the
 * scenes' own.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds each level's objects for Host.Load, which gets Layout through Host.layout. Host.Load
/// turns World.playing off while Layout runs, so no Awake fires during layout. Once Layout returns,
/// every active object that is not a prefab is woken in creation order, and by then every field set
/// here is in place.
/// </summary>
public static class Levels
{
	// The level's lead object and its state, printed once a second; null where there is none.
	public static Func<string> status;

	/// <summary>
	/// Picks the builder by exact, case-sensitive name. Layout("Plummet") builds that level and
	/// returns true, while Layout("plummet") or any unknown name returns false. Host.Load then sets
	/// Host.level to null, which ends Game.Play.
	/// </summary>
	public static bool Layout(string level)
	{
		// Cleared first so that a level with no status of its own, such as ShipScene or Credits,
		// doesn't keep printing the previous level's lander.
		status = null;
		switch (level)
		{
			case "ShipScene": ShipScene(); return true;
			case "ShipLaunch": ShipLaunch(); return true;
			case "Plummet": Plummet(); return true;
			case "CrashLand": CrashLand(); return true;
			case "HighFive": HighFive(); return true;
			case "Credits": Credits(); return true;
		}
		return false;
	}

	static void ShipScene()
	{
		// The two bubbles sit either side of the centre, at x = -1.2 and x = 1.2, both at y = 1.
		SpeechText speech1 = Bubble("Speech1", -1.2f, 1), speech2 = Bubble("Speech2", 1.2f, 1);
		AliensControl control = Make("AliensControl", null, 0, 0, typeof(AliensControl)).GetComponent<AliensControl>();
		// The bubbles are crossed. Alien1 (number 0, at x = -1) speaks in speech1 beside it and
		// gets speech2 as the other's. Alien2 (number 1, at x = 1) has the reverse.
		control.alien1 = MakeAlien("Alien1", -1, 0, speech1, speech2);
		control.alien2 = MakeAlien("Alien2", 1, 1, speech2, speech1);
		Make("EscapeWatcher", null, 0, 0, typeof(EscapeWatcher));
	}

	static Alien MakeAlien(string name, float x, int number, SpeechText speech, SpeechText otherSpeech)
	{
		Alien alien = Make(name, null, x, 0, typeof(Sprite), typeof(MeshRenderer), typeof(Alien)).GetComponent<Alien>();
		alien.alienNumber = number;
		// Each alien gets its own three silent clips, Speech0 to Speech2.
		alien.speech = Silent("Speech", 3);
		alien.speechText = speech;
		alien.otherSpeechText = otherSpeech;
		return alien;
	}

	static void ShipLaunch()
	{
		// This camera's only use is as the fader's parent.
		Transform camera = Make("Main Camera", null, 0, 0, typeof(Camera)).transform;
		Make("Planet", null, 0, 0, typeof(MeshRenderer), typeof(WorldRotate));
		// The lander starts 11.5 below the origin. The LaunchArrow is made at the same point and
		// handed the lander object.
		GameObject lander = Make("Lander", null, 0, -11.5f, typeof(MeshRenderer), typeof(LaunchLander));
		LaunchLander launch = lander.GetComponent<LaunchLander>();
		// The flame and the three emitters are all made as children of the lander.
		launch.flame = MakeFlame(lander.transform);
		launch.sparkleEmitter = Emitter("Sparkles", lander.transform);
		launch.flameEmitter = Emitter("FlameParticles", lander.transform);
		launch.emitter = Emitter("Trail", lander.transform);
		launch.bonusText = BonusPrefab();
		// Each entry is a prefab Collideable from Thing, named by its bonus text. ICE COMET is the
		// only one with coolant set.
		launch.objects = new[] { Thing("SATELLITE", 100, 0.3f), Thing("SPACE JUNK", 50, 0.3f), Thing("ROCKET", 200, 0.25f) };
		launch.specialObjects = new[] { Thing("ICE COMET", 500, 0.35f, false, true) };
		launch.closeObjects = new[] { Thing("MOON BASE", 300, 0.25f) };
		launch.farObjects = new[] { Thing("ASTEROID", 50, 0.35f), Thing("SPACE STATION", 250, 0.4f) };
		launch.soundExplosions = Silent("Explosion", 2);
		launch.soundLaunch = Silent("Launch", 1);
		Make("LaunchArrow", null, 0, -11.5f, typeof(MeshRenderer), typeof(LaunchArrow)).GetComponent<LaunchArrow>().lander = lander;
		MakeFader(camera);
		Make("EscapeWatcher", null, 0, 0, typeof(EscapeWatcher));
		// Gives null while the lander is inactive, so Game prints no status line for those
		// seconds.
		status = () => lander.active ? "Lander " + lander.transform.position : null;
	}

	static void Plummet()
	{
		// Laid out before the lander, so the button's Update runs first: in the frame where the lander
		// slows time, the button's delay still counts that frame at the scale it was stepped with.
		GameObject button = Make("JettisonButton", null, 0, 0, typeof(MeshRenderer), typeof(JettisonButton));
		GameObject lander = Make("Lander", null, 0, 0, typeof(MeshRenderer), typeof(HurtleLander));
		// The lander starts turned 180 degrees about z.
		lander.transform.eulerAngles = new Vector3(0, 0, 180);
		HurtleLander hurtle = lander.GetComponent<HurtleLander>();
		// Unlike in ShipLaunch, the emitters here have no parent.
		hurtle.sparkleEmitter = Emitter("Sparkles", null);
		hurtle.flameEmitter = Emitter("FlameParticles", null);
		hurtle.destructionEmitter = Emitter("Destruction", null);
		hurtle.explosionEmitter = Emitter("Explosion", null);
		hurtle.explosionEmitter2 = Emitter("Explosion2", null);
		hurtle.debriEmitter = Emitter("Debris", null);
		hurtle.emitter = Emitter("Trail", null);
		hurtle.cloudSystem1 = Emitter("Clouds1", null);
		hurtle.cloudSystem2 = Emitter("Clouds2", null);
		// Four blank textures, Heat0 to Heat3.
		hurtle.heatStages = Blank("Heat", 4);
		GameObject camera = Make("Main Camera", null, 0, 0, typeof(Camera), typeof(FollowCamera));
		hurtle.followCamera = camera.GetComponent<FollowCamera>();
		hurtle.followCamera.followTransform = lander.transform;
		hurtle.followCamera.startFollowing = true;
		// The crew member is built as a live object, then marked a prefab so it never runs itself.
		// HurtleLander gets its JettisonCrewMember to copy. Its Collideable has nothing to
		// deactivate and scores 1000.
		GameObject crew = Make("CrewMember", null, 0, 0, typeof(MeshRenderer), typeof(Collideable), typeof(JettisonCrewMember));
		crew.GetComponent<Collideable>().deactivate = new GameObject[0];
		crew.GetComponent<Collideable>().score = 1000;
		hurtle.jettisonCrewMember = Host.Prefab(crew).GetComponent<JettisonCrewMember>();
		button.GetComponent<JettisonButton>().lander = hurtle;
		// World.Wake and World.Frame skip inactive objects, so the button's Awake, Start and
		// Update all wait until something sets it active.
		button.active = false;
		hurtle.jetticonButton = button.GetComponent<JettisonButton>();
		// Three blood stains under the camera, each with five blank textures Blood0 to Blood4.
		// They are inactive, so Host.Load does not wake them.
		hurtle.bloodStains = new FlickerFader[3];
		for (int i = 0; i < 3; i++)
		{
			hurtle.bloodStains[i] = Make("BloodStain", camera.transform, 0, 0, typeof(MeshRenderer), typeof(FlickerFader)).GetComponent<FlickerFader>();
			hurtle.bloodStains[i].flickerTextures = Blank("Blood", 5);
			hurtle.bloodStains[i].gameObject.active = false;
		}
		hurtle.bonusText = BonusPrefab();
		// The altitude readout is made as a child of the camera at y = 4.
		hurtle.altitudeText = MakeText<InfoText>("Altitude", camera.transform, 0, 4);
		hurtle.arrowCamera = Make("Arrow Camera", null, 0, 0, typeof(Camera)).GetComponent<Camera>();
		// The fireball is a child of the lander and has four blank flicker textures.
		hurtle.fireBall = Make("FireBall", lander.transform, 0, 0, typeof(MeshRenderer), typeof(FireBall)).GetComponent<FireBall>();
		hurtle.fireBall.flickerTextures = Blank("Fire", 4);
		hurtle.objects = new[] { Thing("BIRD", 100, 0.3f), Thing("PLANE", 300, 0.6f), Thing("BLIMP", 500, 0.8f) };
		// Only the Transform of the arrow prefab is kept.
		hurtle.arrowPrefab = Host.Prefab(Make("Arrow", null, 0, 0, typeof(MeshRenderer))).transform;
		hurtle.cloudBasePrefab = Clouds();
		hurtle.explosionSounds = Silent("Explosion", 2);
		hurtle.chargeSound = Silent("Charge", 1)[0];
		// The white fader is made under the camera with its own solid and circle textures.
		FaderWhite white = Make("FaderWhite", camera.transform, 0, 0, typeof(MeshRenderer), typeof(FaderWhite)).GetComponent<FaderWhite>();
		white.fadeTexture = Blank("White", 1)[0];
		white.circleTexture = Blank("Circle", 1)[0];
		white.fadingAtStart = true;
		Make("EscapeWatcher", null, 0, 0, typeof(EscapeWatcher));
		// timeScale uses the format 0.##, so 1 prints as 1, 0.25 as 0.25 and 0.333 as 0.33.
		status = () => string.Format("Lander {0} speed={1:F1} heat={2:F2} crewMembersLeft={3} timeScale={4:0.##}",
			lander.transform.position, hurtle.speed, hurtle.heat, hurtle.crewMembersLeft, Time.timeScale);
	}

	static void CrashLand()
	{
		// One 512 by 256 Texture2D is both the ground's material texture and
		// crash.groundTextureProcedural. The lander is therefore handed the same texture object
		// the ground renders with.
		Texture2D ground = new Texture2D(512, 256);
		GameObject groundObject = Make("Ground", null, 0, 0, typeof(MeshRenderer));
		groundObject.GetComponent<Renderer>().material.mainTexture = ground;
		groundObject.transform.localScale = new Vector3(10, 5, 1);
		// The lander starts 15 above the ground object's origin.
		GameObject lander = Make("Lander", null, 0, 15, typeof(Sprite), typeof(MeshRenderer), typeof(CrashLander));
		CrashLander crash = lander.GetComponent<CrashLander>();
		crash.flame = MakeFlame(lander.transform);
		crash.sparkleEmitter = Emitter("Sparkles", null);
		crash.flameEmitter = Emitter("FlameParticles", null);
		crash.explosionEmitter = Emitter("Explosion", null);
		crash.emitter = Emitter("Trail", null);
		crash.goreExplosion = Emitter("Gore", null);
		// Both aliens start at the origin with a JumpOut script, held only by the lander's fields.
		crash.alien1 = Make("Alien1", null, 0, 0, typeof(Sprite), typeof(MeshRenderer), typeof(JumpOut)).GetComponent<JumpOut>();
		crash.alien2 = Make("Alien2", null, 0, 0, typeof(Sprite), typeof(MeshRenderer), typeof(JumpOut)).GetComponent<JumpOut>();
		GameObject camera = Make("Main Camera", null, 0, 2, typeof(Camera), typeof(FollowX));
		camera.GetComponent<FollowX>().followTransform = lander.transform;
		crash.faderBlack = MakeFader(camera.transform);
		crash.bonusText = BonusPrefab();
		// fleshy is set only for COW and FARMER here, and for BIRD among farObjects.
		crash.objects = new[] { Thing("COW", 100, 0.3f, true), Thing("BARN", 300, 0.4f), Thing("FARMER", 200, 0.2f, true), Thing("TRACTOR", 150, 0.3f) };
		crash.farObjects = new[] { Thing("BIRD", 50, 0.3f, true), Thing("BALLOON", 100, 0.35f) };
		crash.cloudBasePrefab = Clouds();
		crash.groundTextureProcedural = ground;
		crash.groundTransform = groundObject.transform;
		crash.explosionSounds = Silent("Explosion", 2);
		crash.gibSounds = Silent("Gib", 2);
		crash.deathSounds = Silent("Death", 1);
		crash.swooshSound = Silent("Swoosh", 1)[0];
		crash.grindSound = Silent("Grind", 1)[0];
		GameObject background = Make("Background", null, 0, 2, typeof(MeshRenderer), typeof(FollowX), typeof(Scroll));
		background.GetComponent<FollowX>().followTransform = lander.transform;
		Make("EscapeWatcher", null, 0, 0, typeof(EscapeWatcher));
		status = () => string.Format("Lander {0} xI={1:F2} yI={2:F2}", lander.transform.position, crash.xI, crash.yI);
	}

	static void HighFive()
	{
		// Hand1 sits at x = 0.25 with direction -1 and Hand2 at -0.25 with direction 1, so each
		// direction points from its hand toward the other.
		HighFiveControl control = Make("HighFiveControl", null, 0, 0, typeof(HighFiveControl)).GetComponent<HighFiveControl>();
		control.hand1 = MakeHand("Hand1", 0.25f, -1);
		control.hand2 = MakeHand("Hand2", -0.25f, 1);
		control.infoText = MakeText<InfoText>("Distance", null, 0, 1);
		control.starSprite = Make("Star", null, 0, 0, typeof(Sprite), typeof(MeshRenderer), typeof(StarGrow)).GetComponent<Sprite>();
		// Speech1, at x = 0.6, is on Hand1's side, and Speech2, at -0.6, is on Hand2's.
		control.speech1 = Bubble("Speech1", 0.6f, 0.4f);
		control.speech2 = Bubble("Speech2", -0.6f, 0.4f);
		control.hitSounds = Silent("Hit", 2);
		control.deathSounds = Silent("Death", 1);
		control.bonusSounds = Silent("Bonus", 2);
		// This level makes no camera, so the fader has no parent.
		MakeFader(null);
		Make("EscapeWatcher", null, 0, 0, typeof(EscapeWatcher));
		// encroachment is read from the Hand type itself, not from either hand.
		status = () => string.Format("encroachment={0:F3} Hand1 {1:F3} {2:F3} health={3} Hand2 {4:F3} {5:F3} health={6}",
			Hand.encroachment, control.hand1.transform.position.x, control.hand1.transform.position.y, control.hand1.health,
			control.hand2.transform.position.x, control.hand2.transform.position.y, control.hand2.health);
	}

	static Hand MakeHand(string name, float x, int direction)
	{
		// Both hands sit at y = -0.3. Each gets its own single blank textures and three emitters
		// with no parent.
		Hand hand = Make(name, null, x, -0.3f, typeof(MeshRenderer), typeof(Hand)).GetComponent<Hand>();
		hand.direction = direction;
		hand.failTexture = Blank("Fail", 1)[0];
		hand.nearDeathTexture = Blank("NearDeath", 1)[0];
		hand.deathTexture = Blank("Death", 1)[0];
		hand.bloodParticles = Emitter("Blood", null);
		hand.squirtParticles = Emitter("Squirt", null);
		hand.fleshParticles = Emitter("Flesh", null);
		return hand;
	}

	static void Credits()
	{
		Camera camera = Make("Main Camera", null, 0, 0, typeof(Camera)).GetComponent<Camera>();
		// The caption's text is set here, before its ScoringText wakes. That waits until Host.Load
		// wakes the level.
		ScoringText caption = MakeText<ScoringText>("Caption", null, 0, 0);
		caption.mainCamera = camera;
		caption.GetComponent<TextMesh>().text = "THANKS FOR PLAYING";
		Make("EscapeWatcher", null, 0, 0, typeof(EscapeWatcher));
	}

	/// <summary>
	/// Creating the GameObject adds it to World.objects and gives it a Transform. The parent is
	/// then set before the position, and the types are added in the order given. That order is the
	/// order in which GetComponent searches. The order of Make calls is the order in which
	/// World.Frame runs objects, so moving a call changes which object updates first. Each type
	/// must derive from Component, because Attach casts to it.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		foreach (Type type in components)
			g.AddComponent(type);
		return g;
	}

	static T MakeText<T>(string name, Transform parent, float x, float y) where T : Component
	{
		// Every text object gets a TextMesh, which Game.ShowTexts prints when its text changes,
		// plus a MeshRenderer and the script T, which is returned.
		return Make(name, parent, x, y, typeof(TextMesh), typeof(MeshRenderer), typeof(T)).GetComponent<T>();
	}

	// A speech bubble with its balloon as its child.
	static SpeechText Bubble(string name, float x, float y)
	{
		SpeechText speech = MakeText<SpeechText>(name, null, x, y);
		// The balloon is a child of the bubble and is made at the same x and y.
		speech.baloon = Make("Balloon", speech.transform, x, y, typeof(Sprite), typeof(MeshRenderer)).GetComponent<Sprite>();
		return speech;
	}

	static GameObject MakeFlame(Transform lander)
	{
		// The flame is a child of the given transform and is made at its position, with three
		// blank textures, Flame0 to Flame2.
		GameObject flame = Make("Flame", lander, lander.position.x, lander.position.y, typeof(MeshRenderer), typeof(Flicker));
		flame.GetComponent<Flicker>().flickerTextures = Blank("Flame", 3);
		return flame;
	}

	static Fader MakeFader(Transform camera)
	{
		// The fader's Awake runs when the level is woken. It makes this fader Fader.instance and
		// deactivates it until Fade or FadeSolid shows it.
		Fader fader = Make("Fader", camera, 0, 0, typeof(MeshRenderer), typeof(Fader)).GetComponent<Fader>();
		fader.fadeTexture = Blank("Black", 1)[0];
		fader.circleTexture = Blank("Circle", 1)[0];
		return fader;
	}

	static ParticleEmitter Emitter(string name, Transform parent)
	{
		ParticleEmitter emitter = Make(name, parent, 0, 0, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		// Turned off from the start, so nothing is emitted until a script turns it on.
		emitter.emit = false;
		return emitter;
	}

	static BonusText BonusPrefab()
	{
		// A BonusText prefab. It never runs itself; its copies come from Instantiate.
		return Host.Prefab(Make("BonusText", null, 0, 0, typeof(TextMesh), typeof(MeshRenderer), typeof(BonusText))).GetComponent<BonusText>();
	}

	// A prefab of something to hit: its debris emitter starts when it is killed, and its detail goes.
	static Collideable Thing(string bonusText, int score, float size, bool fleshy = false, bool coolant = false)
	{
		// The bonus text is also the object's name. Thing("COW", 100, 0.3f, true) makes an object
		// named COW that scores 100, with size, xSize and ySize all 0.3 and fleshy set.
		GameObject g = Make(bonusText, null, 0, 0, typeof(MeshRenderer), typeof(Collideable));
		Collideable thing = g.GetComponent<Collideable>();
		// The emitter is added outside Make's list so that its emit flag can be cleared in the
		// same step.
		g.AddComponent<ParticleEmitter>().emit = false;
		// The Detail child is the only object listed to deactivate.
		thing.deactivate = new[] { Make("Detail", g.transform, 0, 0, typeof(MeshRenderer)) };
		thing.bonusText = bonusText;
		thing.score = score;
		thing.size = thing.xSize = thing.ySize = size;
		thing.fleshy = fleshy;
		thing.coolant = coolant;
		// Marks g and its Detail child as prefabs, so neither runs. The Collideable returned
		// belongs to the prefab itself.
		Host.Prefab(g);
		return thing;
	}

	static Transform[] Clouds()
	{
		// Two cloud prefabs, returned as their Transforms.
		return new[] { Host.Prefab(Make("Cloud1", null, 0, 0, typeof(MeshRenderer))).transform, Host.Prefab(Make("Cloud2", null, 0, 0, typeof(MeshRenderer))).transform };
	}

	static Texture[] Blank(string name, int count)
	{
		// Each name is the given name plus its index. Blank("Heat", 4) gives Heat0 to Heat3, and a
		// count of 0 gives an empty array.
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
			textures[i] = new Texture { name = name + i };
		return textures;
	}

	static AudioClip[] Silent(string name, int count)
	{
		// Clips are named as Blank names textures. Silent("Explosion", 2) gives Explosion0 and
		// Explosion1. Callers that take [0] need a count of at least 1.
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip { name = name + i };
		return clips;
	}
}
