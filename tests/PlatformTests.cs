// Cutting, platforms and the rope in the example's level.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	static Vector3 At(string name)
	{
		return Host.Find(name).transform.position;
	}

	static void Start()
	{
		Play.Fresh("Level4");
		Host.Run(1.1f);
	}

	[Fact]
	public void CutAfterStartDelayLetsTheBallGo()
	{
		Play.Fresh("Level4");
		Host.Tap("Baloon");
		Assert.False(Play.Logged("free ball"));
		Host.Run(1.1f);
		Host.Tap("Baloon");
		Assert.True(Play.Logged("free ball"));
		Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ, Host.Find("Ball").rigidbody.constraints);
		Host.Run(0.5f);
		Assert.Null(Host.Find("Baloon"));
		Assert.True(At("Ball").y < 4);
	}

	// Stars turn tween, steel holds, and black cuts every other balloon once: regular ones pop (the
	// ball's too), tween turns regular.
	[Fact]
	public void BalloonTypesReactAndBlackCutsTheRest()
	{
		Start();
		Host.Tap("UniRight");
		Assert.StartsWith("baloons", Play.Sprite("UniRight"));
		Host.Tap("P3Centre");
		Host.Tap("P3Right");
		Assert.True(Play.Logged("free ball"));
		Assert.StartsWith("Baloon", Play.Sprite("UniRight"));
		Assert.StartsWith("Baloon", Play.Sprite("P3Left"));
		Host.Run(0.5f);
		Assert.Null(Host.Find("P3Right"));
		Assert.Null(Host.Find("UniLeft"));
		Assert.Equal("steel_balloon", Play.Sprite("P3Centre"));
		Assert.NotNull(Host.Find("UniRight"));
		// Two black balloons in reach of each other pop each other once.
		Start();
		Host.Find("UniLeft").GetComponent<BaloonScript>().baloonType = BaloonScript.type.black;
		Host.Tap("P3Right");
		Host.Run(0.5f);
		Assert.Null(Host.Find("UniLeft"));
		Assert.Null(Host.Find("P3Right"));
	}

	// Regular balloons may be green; a tween one may turn to the second colour of its pair.
	[Fact]
	public void RegularAndTweenReachTheirLastColour()
	{
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 16; i++) {
			Start();
			string tween = Play.Sprite("P3Left");
			Host.Tap("P3Left");
			seen.Add(tween + Play.Sprite("P3Left"));
			foreach (string name in new string[] { "Baloon", "UniLeft", "UniCentre", "P2Left", "RopeBaloon" }) {
				seen.Add(Play.Sprite(name));
			}
		}
		Assert.Contains("BaloonGreen", seen);
		Assert.Contains(seen, s => s == "baloonsBGBaloonGreen" || s == "baloonsBYBaloonYellow" || s == "baloonsGRBaloonRed" || s == "baloonsYRBaloonRed");
	}

	// Uni: left 1, right 2 tilts (2 - 1) * 90 * 1/2 and lifts a unit, carrying its fish; Platform2
	// with its right balloon only hangs at 90; Platform3 without its left one at 45, and both sink.
	[Fact]
	public void PlatformsTiltSettleAndCarry()
	{
		Start();
		Host.Tap("UniRight");
		Host.Tap("P2Left");
		Host.Tap("P3Left");
		Host.Tap("P3Left");
		Host.Run(5);
		Transform uni = Host.Find("PlatformUni").transform;
		Assert.Equal(45, uni.eulerAngles.z, 1.0);
		Assert.Equal(90, Host.Find("Platform2").transform.eulerAngles.z, 1.0);
		Assert.Equal(45, Host.Find("Platform3").transform.eulerAngles.z, 1.0);
		Assert.True(uni.position.y > 3.3f && At("Platform2").y < -4 && At("Platform3").y < 0);
		Assert.True(Vector3.Distance(uni.TransformPoint(new Vector3(0, 0.7f, 0)), At("UniFish")) < 0.01f);
	}

	// Wind drifts the platform; with no balloon left it falls, leaving its fish, and Platform2 goes.
	[Fact]
	public void PlatformsDriftInWindAndFall()
	{
		Start();
		GameObject wind = Layouts.Make("Wind", -3.5f, 2.5f, null);
		wind.tag = "WindRight";
		Layouts.Box(wind, 4, 1, true);
		Host.Run(1);
		Assert.True(At("PlatformUni").x > -2.7f);
		Object.Destroy(wind);
		foreach (string name in new string[] { "UniLeft", "UniCentre", "UniRight", "UniRight", "UniRight", "P2Left", "Seg1" }) {
			Host.Tap(name);
		}
		Host.Run(0.5f);
		Assert.True(At("PlatformUni").y < 0 && At("PlatformUni").z == 190);
		Assert.True(At("UniFish").y > 2);
		Host.Run(2);
		Assert.Null(Host.Find("Platform2"));
	}

	// Cut at Seg1: the balloon goes from Platform2 (it hangs at -90), Seg0 stays in the first line,
	// Seg1 to Seg3 make the second; a second cut does nothing; HidePart drops the lower piece.
	[Fact]
	public void RopeCutFreesItsBalloonAndSplits()
	{
		Start();
		Host.Tap("Seg1");
		Host.Tap("Seg2");
		Assert.Single(Host.Output, "Cut rope: Seg1");
		Assert.False(Play.Logged("Cut rope: Seg2"));
		Assert.Equal(ConfigurableJointMotion.Free, Host.Find("Seg1").GetComponent<ConfigurableJoint>().yMotion);
		Assert.Single(Host.Find("Rope").GetComponent<LineRenderer>().points);
		LineRenderer lower = Host.Find("Seg0").GetComponent<LineRenderer>();
		Assert.Equal(3, lower.points.Length);
		Host.Run(3);
		Assert.True(Host.Find("Platform2").transform.eulerAngles.z > 270);
		Host.Find("Rope").SendMessage("HidePart");
		Host.Frame();
		Assert.False(lower.enabled);
		Assert.Null(Host.Find("Rope/Seg3"));
		Assert.NotNull(Host.Find("RopeBaloon"));
		// Cut after its balloon has popped, the rope still splits and its loose end rises.
		Start();
		Host.Tap("RopeBaloon");
		Host.Run(0.5f);
		Host.Tap("Seg1");
		Assert.NotNull(Host.Find("Rope/Seg3").GetComponent<BaloonGravity>());
	}
}
