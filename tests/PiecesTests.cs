// The level's pieces (portal, trampoline, black cat, fan, spear, TestPhysics) in the example's Level59 scene.
using UnityEngine;
using Xunit;

public class Level59Tests
{
	// A fresh Level59 whose ball is let go by cutting its balloon.
	static Rigidbody Release()
	{
		Play.Fresh("Level59");
		Host.Run(1.1f);
		Host.Tap("Baloon");
		return Host.Find("Ball").rigidbody;
	}

	[Fact]
	public void PortalSendsTheFallingBallOutOfTheFarGate()
	{
		Rigidbody ball = Release();
		Host.Run(0.3f);
		Assert.True(Play.Logged("Sound Portal"));
		Assert.InRange(ball.position.x, -3f, -2f);
		Assert.InRange(ball.position.y, 0.5f, 1f);
	}

	[Fact]
	public void PortalExitsAtTheEntrySpeedTimesItsAccelerationThenRests()
	{
		Play.Fresh("Level59");
		GameObject portal = Host.Find("Portal"), ball = Host.Find("Ball");
		ball.rigidbody.velocity = new Vector3(0, -3, 0);
		portal.SendMessage("Teleport", ball);
		Assert.True(ball.transform.position == new Vector3(-3, 1, 0));
		Assert.True(ball.rigidbody.velocity == new Vector3(6, 0, 0));
		// A second Teleport straight away leaves the ball at the exit gate. Only after 1.1 s does
		// the portal act again, sending the ball to a different point.
		portal.SendMessage("Teleport", ball);
		Assert.True(ball.transform.position == new Vector3(-3, 1, 0));
		Host.Run(1.1f);
		portal.SendMessage("Teleport", ball);
		Assert.True(ball.transform.position == new Vector3(-4, 6.7f, 0));
	}

	[Fact]
	public void TrampolineBouncesTheBallOncePerHalfSecond()
	{
		Rigidbody ball = Release();
		GameObject batut = Host.Find("Batut");
		Host.Run(1.2f);
		Assert.True(Play.Logged("Sound Batut"));
		float up = ball.velocity.y;
		Assert.True(up > 0);
		// A Jump within half a second of the bounce leaves the upward speed as it was. Once 0.5 s
		// has run, Jump acts again and here leaves y at 0.
		batut.SendMessage("Jump", ball);
		Assert.Equal(up, ball.velocity.y);
		Host.Run(0.5f);
		batut.SendMessage("Jump", ball);
		Assert.Equal(0, ball.velocity.y);
	}

	[Fact]
	public void BlackCatPatrolsCatchesTheBallAndReloadsTheLevel()
	{
		Play.Fresh("Level59");
		GameObject cat = Host.Find("BlackCat");
		tk2dSpriteAnimator animator = cat.GetComponentInChildren<tk2dSpriteAnimator>();
		// The animation event switches the cat's clip to BadCatStand. The 1.1 s run then shows the
		// cat has patrolled to x 3 to 3.5.
		animator.SendMessage("EventBlackCatSeat");
		Assert.Equal("BadCatStand", animator.player.clip.name);
		Host.Run(1.1f);
		Assert.InRange(cat.transform.position.x, 3f, 3.5f);
		Host.Tap("Baloon");
		Host.Run(2.6f);
		Assert.True(Play.Logged("Sound BadCat"));
		Assert.Null(Host.Find("Ball"));
		Assert.Equal("BadCatBall", animator.player.clip.name);
		// While it holds the ball, the cat stops patrolling, so its x stays fixed over the next
		// 0.3 s.
		float x = cat.transform.position.x;
		Host.Run(0.3f);
		Assert.Equal(x, cat.transform.position.x);
		Host.Run(1f);
		// The count of 2 is the load done by Fresh plus one reload after the catch. Play.Scene
		// clears the output before that first load, so earlier runs do not add to it.
		Assert.Equal(2, Play.Loads("Level59"));
	}

	[Fact]
	public void FanWindPushesTheBallAndThePlatform()
	{
		Play.Fresh("Level59");
		Host.Run(1.1f);
		Host.Tap("FanButton");
		Assert.True(Play.Logged("Sound VentRoom"));
		Host.Tap("Baloon");
		Host.Run(0.6f);
		Assert.True(Host.Find("Ball").rigidbody.velocity.x > 5);
		Assert.True(Host.Find("Platform").transform.position.x > -3.7f);
		Host.Tap("FanButton");
		Assert.False(Host.Find("Fan").collider.enabled);
	}

	[Fact]
	public void FanPushesByItsPowerAndIsBlockedWhileTheCatHoldsTheBall()
	{
		Play.Fresh("Level59");
		Rigidbody probe = Host.Find("Probe").rigidbody;
		Host.Find("Fan").SendMessage("WindLeft", probe);
		Host.Run(0.05f);
		Assert.Equal(-0.6f, probe.velocity.x, 3);
		// Once the cat holds the ball, FanButton neither enables the fan's collider nor plays its
		// sound.
		Host.Find("CatBlanco").SendMessage("Ball");
		Host.Run(1.1f);
		Host.Tap("FanButton");
		Assert.False(Host.Find("Fan").collider.enabled);
		Assert.False(Play.Logged("Sound VentRoom"));
	}

	[Fact]
	public void SpearFliesUnderItsGravityAndSticksWhereItHits()
	{
		Play.Fresh("Level59");
		Host.Run(1.1f);
		Host.Tap("SpearButton");
		Host.Run(1f);
		GameObject spear = Host.Find("Spear");
		Assert.True(Play.Logged("shoot") && Play.Logged("Stop spear"));
		Assert.Equal("Target", spear.transform.parent.name);
		Vector3 stuck = spear.transform.position;
		// The spear sticks below y -9 and stays parented to Target. Five seconds later it is still
		// shown and unmoved, so its lifetime does not hide it.
		Assert.True(stuck.y < -9);
		Host.Run(5f);
		Assert.True(spear.activeInHierarchy && spear.transform.position == stuck);
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void SpearThatHitsNothingHidesAfterItsLifetime()
	{
		Play.Fresh("Level59");
		Host.Find("Target").SetActive(false);
		GameObject spear = Host.Find("Spear");
		spear.SendMessage("Shoot");
		// The unhit spear's lifetime ends between 4.9 and 5.1 s after Shoot.
		Host.Run(4.9f);
		Assert.True(spear.activeInHierarchy);
		Host.Run(0.2f);
		Assert.False(spear.activeInHierarchy);
	}

	[Fact]
	public void TestPhysicsCountsCollisionsAndLogsTouchesOfTube()
	{
		Play.Fresh("Level59");
		Host.Run(1f);
		// Within the first second the count is logged at 2, with no log at 1 before it.
		Assert.True(Play.Logged("Touch count:  2"));
		Assert.False(Play.Logged("Touch count:  1"));
	}
}
