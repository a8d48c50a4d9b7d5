// Level59, which Next loads after Level4: the pieces that the ball must meet. The ball, let go by its
// balloon, falls into the portal's gate A, leaves gate B to the right, bounces on the trampoline and
// lands on the black cat, unless the fan (FanButton), left on, blows it past both cats. Aside: a
// platform in the fan's wind, the spear (SpearButton) and its target, and a TestPhysics probe that
// falls through a shelf and a tube.
using UnityEngine;

public static partial class Layouts
{
	static void Level59()
	{
		LevelBase();
		GameObject ball = Ball(-4, 6);
		Baloon("Baloon", -4, 7.5f, BaloonScript.type.regular, ball, ball.transform.Find("fixB")).LinkToBall = true;
		BonusFish(3, -4);
		WhiteCat(-1.5f, -7);

		GameObject portal = Make("Portal", 0, 0, null);
		PortalScript gates = portal.AddComponent<PortalScript>();
		gates.PointB = PortalScript.GateSide.Right;
		gates.PivotOffset = 1.5f;
		Gate(portal, "A", -4, 5.2f, 1.5f, 0.4f);
		Gate(portal, "B", -4.5f, 1, 0.4f, 1.5f);

		GameObject batut = Thing("Batut", 0.5f, -4.2f, 3, 0.4f, true, "batut");
		batut.tag = "Batut";
		batut.AddComponent<BatutScript>().bouncePower = 250;

		GameObject cat = Thing("BlackCat", 4, -7.5f, 3, 2, true, null);
		cat.tag = "BlackCat";
		BlackCatScript black = cat.AddComponent<BlackCatScript>();
		black.leftBorder = Make("LeftBorder", 3, -7.5f, null).transform;
		black.rightBorder = Make("RightBorder", 5, -7.5f, null).transform;
		GameObject catSprite = Make("Sprite", 0, 0, cat.transform);
		Sprite(catSprite, Items, "badcat");
		catSprite.AddComponent<tk2dSpriteAnimator>().clips = new tk2dSpriteAnimationClip[] {
			new tk2dSpriteAnimationClip { name = "BadCatBall", frames = new tk2dSpriteAnimationFrame[12], fps = 12, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once },
			new tk2dSpriteAnimationClip { name = "BadCatStand" }
		};
		catSprite.AddComponent<AnimationEvents>();

		GameObject fan = Thing("Fan", -5, -1, 5, 3, true, null);
		fan.GetComponent<BoxCollider>().center = new Vector3(3, 0, 0);
		fan.AddComponent<ParticleEmitter>();
		fan.AddComponent<ParticleRenderer>();
		tk2dAnimatedSprite blades = Make("Sprite", 0, 0, fan.transform).AddComponent<tk2dAnimatedSprite>();
		blades.SetSprite(Items, "fan");
		blades.clips = new tk2dSpriteAnimationClip[] { new tk2dSpriteAnimationClip { name = "spin" } };
		fan.AddComponent<VentilatorScript>().Power = 30;
		Button<NewButtonScript>(Thing("FanButton", -5, -4, 1, 1, false, null), "OnOff", null, fan);

		GameObject platform = Thing("Platform", -3.8f, -2.3f, 1.4f, 0.3f, false, "cardboard");
		platform.AddComponent<Rigidbody>().isKinematic = true;
		Platform2Script drift = platform.AddComponent<Platform2Script>();
		drift.Tract = new GameObject[0];
		drift.WindReaction = 0.5f;
		drift.baloonLeft = Baloon("BaloonL", -4.3f, -1.1f, BaloonScript.type.regular, platform, Make("fixL", -0.5f, 0, platform.transform).transform).gameObject;
		drift.baloonRight = Baloon("BaloonR", -3.3f, -1.1f, BaloonScript.type.regular, platform, Make("fixR", 0.5f, 0, platform.transform).transform).gameObject;

		GameObject spear = Thing("Spear", 0, 0, 1, 0.2f, false, "spear");
		spear.transform.parent = Make("Launcher", -5, -9, null).transform;
		spear.transform.localPosition = Vector3.zero;
		spear.AddComponent<Rigidbody>().useGravity = false;
		SpearScript shot = spear.AddComponent<SpearScript>();
		shot.Force = 500;
		shot.Gravity = -5;
		Thing("Target", 0, -9, 0.4f, 2, false, "cardboard");
		Button<NewButtonScript>(Thing("SpearButton", -5, -7, 1, 1, false, null), "Shoot", null, spear);

		GameObject probe = Thing("Probe", 5, 6, 0.5f, 0.5f, false, null);
		probe.AddComponent<Rigidbody>();
		probe.AddComponent<TestPhysics>();
		Thing("Shelf", 5, 4, 1, 0.2f, false, null);
		Thing("Tube", 5, 2, 1, 0.2f, false, null).tag = "Tube";
	}

	// A portal's gate (tag Portal) with its exit pivot and sprite.
	static void Gate(GameObject portal, string n, float x, float y, float w, float h)
	{
		GameObject gate = Thing("point" + n, x, y, w, h, true, null);
		gate.transform.parent = portal.transform;
		gate.tag = "Portal";
		Make("portalPivot" + n, 0, 0, gate.transform);
		Sprite(Make("Sprite", 0, 0, gate.transform), Items, "portal");
	}
}
