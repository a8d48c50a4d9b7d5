// The level's platforms, balloons and rope: on the left a PlatformUniScript platform carrying a fish,
// under it a Platform2Script platform whose right balloon is on a RopeScript rope (Seg0 at the top to
// Seg3 at the bottom); on the right a Platform3Script platform. Offset is scaled to this level's units,
// so a platform settles about a unit per balloon.
using UnityEngine;

public static partial class Layouts
{
	static void Platforms()
	{
		GameObject uni = Platform("PlatformUni", -3.5f, 2.5f);
		PlatformUniScript u = uni.AddComponent<PlatformUniScript>();
		u.Offset = 1;
		u.Baloons = new GameObject[] { Hold("UniLeft", uni, -1.3f, 3, BaloonScript.type.regular),
			Hold("UniCentre", uni, 0, 4.2f, BaloonScript.type.regular), Hold("UniRight", uni, 1.3f, 3, BaloonScript.type.stars) };
		GameObject fish = BonusFish(-3.5f, 3.2f);
		fish.name = "UniFish";
		u.Tract.Add(fish);

		GameObject p3 = Platform("Platform3", 3.5f, 2.5f);
		Platform3Script s3 = p3.AddComponent<Platform3Script>();
		s3.Offset = 6;
		s3.baloonLeft = Hold("P3Left", p3, -1.3f, 3, BaloonScript.type.tween);
		s3.baloonCentral = Hold("P3Centre", p3, 0, 4.2f, BaloonScript.type.steel);
		s3.baloonRight = Hold("P3Right", p3, 1.3f, 3, BaloonScript.type.black);

		GameObject p2 = Platform("Platform2", -3.5f, -3.2f);
		Platform2Script s2 = p2.AddComponent<Platform2Script>();
		s2.Offset = 6;
		s2.Tract = new GameObject[0];
		s2.baloonLeft = Hold("P2Left", p2, -1.2f, 4.4f, BaloonScript.type.regular);
		GameObject rope = Make("Rope", -2.3f, 0, null);
		rope.AddComponent<LineRenderer>();
		for (int i = 0; i < 4; i++) {
			GameObject segment = Make("Seg" + i, 0, -0.8f * i, rope.transform);
			Box(segment, 0.5f, 0.5f, false);
			segment.AddComponent<ConfigurableJoint>();
		}
		rope.transform.GetChild(0).gameObject.AddComponent<LineRenderer>();
		RopeScript r = rope.AddComponent<RopeScript>();
		r.platform = p2;
		r.baloon = s2.baloonRight = Baloon("RopeBaloon", -2.3f, 1.2f, BaloonScript.type.regular, p2, rope.transform.GetChild(0)).gameObject;
	}

	// A platform moves its kinematic body itself.
	static GameObject Platform(string name, float x, float y)
	{
		GameObject platform = Thing(name, x, y, 3, 0.3f, false, null);
		platform.AddComponent<Rigidbody>().isKinematic = true;
		return platform;
	}

	// A balloon dy over its rope's end, a point dx along the platform.
	static GameObject Hold(string name, GameObject platform, float dx, float dy, BaloonScript.type type)
	{
		Vector3 p = platform.transform.position;
		return Baloon(name, p.x + dx, p.y + dy, type, platform, Make("fix" + name, dx, 0, platform.transform).transform).gameObject;
	}
}
