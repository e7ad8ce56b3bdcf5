/*
 * Drives the ball, obstacle, pickup, checkpoint, dialog, level-end and launcher scripts by hand
 * and checks their effects. Each test builds a small scene through the Host helpers, sets input or
 * sends Unity messages such as OnTriggerStay and OnCollisionEnter straight to an object, then runs
 * frames and reads back physics values, shared static counters and flags, spawned clones and the
 * clip that the level audio manager last played. Tests that need the ball start from Ball(), which
 * keeps the level audio manager in the level field so that sound assertions can compare clips
 * against its arrays.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class GameplayTests : Host
{
	/// <summary>
	/// Level audio manager made by Ball() or by a test itself; assertions compare its sources'
	/// current clips with its clip arrays.
	/// </summary>
	AudioManager_Script level;

	/// <summary>
	/// The ball rests on a floor 20 units wide, whose top is at y 0, with its centre at 0.5. The
	/// single frame lets the scripts start and find the floor before a test gives any input.
	/// </summary>
	BallControl Ball()
	{
		level = LevelAudio();
		Solid("Ge_Floor", "Untagged", 0, -0.5f, 20);
		BallControl ball = Script<BallControl>("Ball", "Player");
		ball.gameObject.AddComponent<Rigidbody>();
		ball.gameObject.AddComponent<Collider>();
		ball.transform.position = new Vector3(0, 0.5f, 0);
		Frames(1);
		return ball;
	}

	/// <summary>
	/// Puts the ball 3 units up with no velocity, so the next jump key is pressed while airborne
	/// and only an air-jump rule can allow it.
	/// </summary>
	static void Lift(BallControl ball)
	{
		ball.transform.position = new Vector3(0, 3, 0);
		ball.rigidbody.velocity = Vector3.zero;
	}

	[Fact]
	public void BallRollsByTorqueAndJumpsOnlyWhenGrounded()
	{
		BallControl ball = Ball();
		Input.SetAxis("Horizontal", 1);
		Input.PressKey(KeyCode.W);
		Frames(1);
		Assert.True(ball.rigidbody.angularVelocity.z < 0);
		Assert.Equal(8, ball.rigidbody.velocity.y);
		Assert.Same(level.SoundClips[0], level.SoundSource.clip);
		Lift(ball);
		Input.PressKey(KeyCode.UpArrow);
		Frames(1);
		Assert.Equal(0, ball.rigidbody.velocity.y);
	}

	[Fact]
	public void DoubleJumpZoneAllowsOneJumpInTheAir()
	{
		BallControl ball = Ball();
		ball.gameObject.SendMessage("OnTriggerStay", Solid("Zone", "DoubleJumpZone"));
		Input.PressKey(KeyCode.W);
		Frames(1);
		Lift(ball);
		Input.PressKey(KeyCode.UpArrow);
		Frames(1);
		Assert.Equal(8, ball.rigidbody.velocity.y);
		Assert.Same(level.SoundClips[1], level.SoundSource.clip);
		Lift(ball);
		Input.PressKey(KeyCode.W);
		Frames(1);
		Assert.Equal(0, ball.rigidbody.velocity.y);
	}

	[Fact]
	public void ReverseGravityZoneFlipsGravityTorqueAndJump()
	{
		BallControl ball = Ball();
		Solid("Ge_Roof", "Untagged", 0, 1.5f, 20);
		ball.gameObject.SendMessage("OnTriggerStay", Solid("Zone", "ReverseGravityZone"));
		Input.SetAxis("Horizontal", 1);
		Input.PressKey(KeyCode.W);
		Frames(1);
		Assert.Equal(9.81f, Physics.gravity.y);
		Assert.True(ball.rigidbody.angularVelocity.z > 0);
		Assert.Equal(-8, ball.rigidbody.velocity.y);
		ball.gameObject.SendMessage("OnTriggerExit", Solid("Zone", "ReverseGravityZone"));
		Frames(1);
		Assert.Equal(-9.81f, Physics.gravity.y);
	}

	[Fact]
	public void SpeedIsClampedAndImpulseEndsOnCollisionExceptWithAPropulsor()
	{
		BallControl ball = Ball();
		ball.rigidbody.velocity = new Vector3(10, 0, 0);
		Frames(1);
		Assert.Equal(4, ball.rigidbody.velocity.x);
		BallControl.impulse = true;
		ball.rigidbody.velocity = new Vector3(-10, 0, 0);
		Frames(1);
		Assert.Equal(-10, ball.rigidbody.velocity.x);
		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(Solid("Propulsor").gameObject));
		Assert.True(BallControl.impulse);
		ball.gameObject.SendMessage("OnCollisionEnter", new Collision(Solid("Ge_Wall").gameObject));
		Assert.False(BallControl.impulse);
	}

	[Fact]
	public void WallJumpNeedsTheMatchingColour()
	{
		BallControl ball = Ball();
		Collision wall = new Collision(Solid("Jumpwallred", "walljump", 1, 0.5f).gameObject);
		ball.ballColor = 0;
		ball.gameObject.SendMessage("OnCollisionStay", wall);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		ball.ballColor = 1;
		ball.gameObject.SendMessage("OnCollisionStay", wall);
		Assert.Equal(new Vector3(-4, 10, 0), ball.rigidbody.velocity);
	}

	[Fact]
	public void BallBrakesOnTheGroundFreesItsConstraintsOnceAndPlaysLevelAudio()
	{
		BallControl ball = Ball();
		BallModifier modifier = ball.gameObject.AddComponent<BallModifier>();
		RestoreConstraints restore = ball.gameObject.AddComponent<RestoreConstraints>();
		modifier.UnfreezeConst = restore.UnfreezeConst = true;
		Frames(1);
		Assert.Equal(2, ball.rigidbody.drag);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, ball.rigidbody.constraints);
		ball.rigidbody.constraints = RigidbodyConstraints.None;
		Input.SetAxis("Horizontal", 1);
		Frames(1);
		Assert.Equal(0, ball.rigidbody.drag);
		Assert.Equal(RigidbodyConstraints.None, ball.rigidbody.constraints);
		modifier.BPlayEffect(2);
		modifier.BPlaySound(1);
		modifier.BPlayBall(0);
		Assert.Same(level.EffectClips[2], level.EffectSource.clip);
		Assert.Same(level.SoundClips[1], level.SoundSource.clip);
		Assert.Same(level.BallClips[0], level.BallSource.clip);
	}

	[Fact]
	public void PlatformCarriesTheBallByTorque()
	{
		// A platform moving at (2, 1, 0) under the ball must give it an angular velocity of -0.04
		// about z.
		BallControl ball = Ball();
		ball.gameObject.AddComponent<PlatformBallScript>();
		Rigidbody platform = Solid("Platform").gameObject.AddComponent<Rigidbody>();
		platform.velocity = new Vector3(2, 1, 0);
		ball.gameObject.SendMessage("OnCollisionStay", new Collision(platform.gameObject));
		Assert.Equal(-0.04f, ball.rigidbody.angularVelocity.z, 0.001f);
	}

	[Fact]
	public void MovingPlatformTurnsBackAtEachEnd()
	{
		// The platform starts at 0 between ends at -1.05 and 1.05. The expected positions match
		// steps of 0.1 per frame. Ten steps reach -1.0, and the eleventh would pass -1.05, so the
		// platform turns and lands at -0.9. Nineteen more steps reach 1.0, and the twentieth turns
		// it back to 0.9.
		MovingPlatformScript mover = Script<MovingPlatformScript>();
		mover.platform = Make("Platform").AddComponent<Rigidbody>().transform;
		mover.startMovement = Make("Start", "Untagged", -1.05f).transform;
		mover.endMovement = Make("End", "Untagged", 1.05f).transform;
		mover.moveSpeed = 5;
		Frames(1);
		Assert.Equal(-0.1f, mover.platform.position.x, 0.001f);
		Frames(10);
		Assert.Equal(-0.9f, mover.platform.position.x, 0.001f);
		Frames(20);
		Assert.Equal(0.9f, mover.platform.position.x, 0.001f);
	}

	[Fact]
	public void ObstaclesAndCoinsTurnAboutTheirAxes()
	{
		MolinoRotation molino = Script<MolinoRotation>();
		PlatformRotation platform = Script<PlatformRotation>();
		PolygonRotation polygon = Script<PolygonRotation>();
		CoinRotation coin = Script<CoinRotation>();
		Frames(50);
		Assert.Equal(9, molino.transform.eulerAngles.z, 0.01f);
		Assert.Equal(9, platform.transform.eulerAngles.x, 0.01f);
		Assert.Equal(9, polygon.transform.eulerAngles.z, 0.01f);
		Assert.Equal(60, coin.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void CoinsScoreForThePlayerOnly()
	{
		CoinPickupRed red = Script<CoinPickupRed>("Red");
		CoinPickupBlue blue = Script<CoinPickupBlue>("Blue");
		Collider player = Solid("Ball", "Player");
		red.gameObject.SendMessage("OnTriggerEnter", Solid("Bullet"));
		Frames(1);
		Assert.Equal(0, ScriptLabel.currentScore);
		red.gameObject.SendMessage("OnTriggerEnter", player);
		blue.gameObject.SendMessage("OnTriggerEnter", player);
		Frames(1);
		Assert.Equal(new[] { 20, 10, 10 }, new[] { ScriptLabel.currentScore, ScriptLabel.currentScoreRed, ScriptLabel.currentScoreBlue });
		Assert.Null(GameObject.Find("Red"));
		Assert.Null(GameObject.Find("Blue"));
		Assert.Equal(2, Count("coinEffect(Clone)"));
		Frames(150);
		Assert.Equal(0, Count("coinEffect(Clone)"));
	}

	[Fact]
	public void CheckpointAnnouncesOnlyOnTheFirstTouch()
	{
		level = LevelAudio();
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		CheckpointScript starter = Script<CheckpointScript>();
		starter.StarterPoint = true;
		CheckpointScript point = Script<CheckpointScript>();
		Collider player = Solid("Ball", "Player");
		Frames(1);
		starter.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.False(GuiMaster_Level.CheckpointDialogTrigger);
		point.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.Same(level.EffectClips[2], level.EffectSource.clip);
		Frames(1);
		Assert.True(gui.DialogCP.activeSelf);
		Frames(100);
		Assert.False(gui.DialogCP.activeSelf);
		point.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.False(GuiMaster_Level.CheckpointDialogTrigger);
	}

	[Fact]
	public void DialogZonesShowAndClearTheirMessages()
	{
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		DialogZoneScript zone = Script<DialogZoneScript>();
		Collider player = Solid("Ball", "Player");
		zone.PlayOnStay = true;
		Frames(1);
		zone.gameObject.SendMessage("OnTriggerStay", player);
		Frames(1);
		Assert.True(gui.DialogPanel.activeSelf);
		Assert.StartsWith("Messages", gui.DialogPanelText.text);
		zone.gameObject.SendMessage("OnTriggerExit", player);
		Frames(1);
		Assert.False(gui.DialogPanel.activeSelf);

		zone.PlayOnStay = false;
		zone.PlayOnce = true;
		zone.LifeTime = 1;
		zone.gameObject.SendMessage("OnTriggerStay", player);
		zone.gameObject.SendMessage("OnTriggerExit", player);
		Assert.True(GuiMaster_Level.DialogZone);
		Frames(51);
		Assert.False(GuiMaster_Level.DialogZone);
		zone.gameObject.SendMessage("OnTriggerStay", player);
		Assert.False(GuiMaster_Level.DialogZone);

		zone.PlayOnce = false;
		zone.PlayAlways = true;
		zone.Cooldown = 1;
		zone.gameObject.SendMessage("OnTriggerStay", player);
		Assert.True(GuiMaster_Level.DialogZone);
		zone.gameObject.SendMessage("OnTriggerExit", player);
		zone.gameObject.SendMessage("OnTriggerStay", player);
		Assert.False(GuiMaster_Level.DialogZone);
		Frames(51);
		zone.gameObject.SendMessage("OnTriggerStay", player);
		Assert.True(GuiMaster_Level.DialogZone);
	}

	[Fact]
	public void EverySecondDeathShowsADeathString()
	{
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		ScriptLabel label = Script<ScriptLabel>();
		Frames(1);
		label.BallDies = true;
		Frames(60);
		Assert.False(gui.DialogDeaths.activeSelf);
		label.BallDies = true;
		Frames(60);
		Assert.Equal("2", gui.DeathsText.text);
		Assert.True(gui.DialogDeaths.activeSelf);
		Assert.Contains(gui.DialogDeathsText.text, gui.DeathStrings);
		Frames(100);
		Assert.False(gui.DialogDeaths.activeSelf);
	}

	[Fact]
	public void LevelEndAddsTheTotalsOnceAndCompletesTheLevel()
	{
		LevelAudio();
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		EndLevelScript end = Script<EndLevelScript>("_FinalBall");
		end.gameObject.AddComponent<Collider>();
		Collider player = Solid("Ball", "Player");
		Frames(1);
		ScriptLabel.currentScore = 600;
		ScriptLabel.currentDeaths = 20;
		PlayerPrefs.SetInt("TotalScore", 100);
		for (int touch = 0; touch < 2; touch++)
		{
			if (end.collider.enabled)
			{
				end.gameObject.SendMessage("OnTriggerEnter", player);
			}
		}
		Assert.Equal(700, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(20, PlayerPrefs.GetInt("TotalDeaths"));
		Assert.Equal(1, PlayerPrefs.GetInt("Trophie04"));
		Assert.Equal(1, Count("StarEffect(Clone)"));
		Frames(135);
		Assert.False(MadLevelProfile.IsCompleted("Nivel1"));
		Frames(10);
		Assert.True(MadLevelProfile.IsCompleted("Nivel1"));
		Assert.True(gui.EndLevelPanel.activeSelf);
		Assert.True(gui.SecondStar.activeSelf);
		Assert.False(gui.ThirdStar.activeSelf);
	}

	[Fact]
	public void PropulsorLaunchesTheBallAndLaysTheTrajectory()
	{
		level = LevelAudio();
		PropulsorScript pad = Script<PropulsorScript>("Propulsor");
		pad.transform.position = new Vector3(5, 0, 0);
		pad.ball = Solid("Ball", "Player", 0, 0).gameObject;
		pad.ball.AddComponent<Rigidbody>().velocity = new Vector3(1, -5, 0);
		pad.vel = new Vector3(3, 3, 0);
		pad.debugmode = true;
		pad.TrajectoryPointPrefab = Make("Dot");
		Frames(1);
		Assert.Equal(10, Count("Dot(Clone)"));
		pad.gameObject.SendMessage("OnTriggerEnter", pad.ball.GetComponent<Collider>());
		Assert.Equal(new Vector3(5, 0, 0), pad.ball.transform.position);
		Assert.Equal(new Vector3(3, 3, 0), pad.ball.rigidbody.velocity);
		Assert.True(BallControl.impulse);
		Assert.Equal(45, pad.transform.eulerAngles.z, 0.01f);
		Assert.Same(level.SoundClips[2], level.SoundSource.clip);
	}

	[Fact]
	public void TurretFiresSinglesEveryDelayAndBurstsOfThree()
	{
		ShootingGun single = Script<ShootingGun>();
		single.Red = single.Purple = true;
		single.DelayTime = 1;
		single.SpeedX = 2;
		single.SpeedY = 1;
		ShootingGun burst = Script<ShootingGun>();
		burst.Blue = burst.SpecialPattern = true;
		burst.DelayTime = 1;
		burst.bulletblueprefab.name = "Blue";
		Frames(2);
		Assert.Equal(1, Count("bulletredprefab(Clone)"));
		Assert.Equal(new Vector3(2, 1, 0), GameObject.Find("bulletredprefab(Clone)").rigidbody.velocity);
		Assert.Equal(1, Count("Blue(Clone)"));
		Frames(43);
		Assert.Equal(3, Count("Blue(Clone)"));
		Frames(10);
		Assert.Equal(2, Count("bulletredprefab(Clone)"));
		Assert.Equal(0, Count("bulletpurpleprefab(Clone)"));
		Assert.Equal(3, Count("Blue(Clone)"));
	}

	[Fact]
	public void BulletsGoOnWallsAndOnTheirOwnColourSolid()
	{
		BulletDestroy any = Script<BulletDestroy>("Bullet");
		BulletBlueDestroy blue = Script<BulletBlueDestroy>("Bullet");
		BulletRedDestroy red = Script<BulletRedDestroy>("Bullet");
		Collider blueSolid = Solid("Box", "BlueSolid");
		Collider redSolid = Solid("Box", "RedSolid");
		any.gameObject.SendMessage("OnTriggerEnter", blueSolid);
		blue.gameObject.SendMessage("OnTriggerEnter", redSolid);
		red.gameObject.SendMessage("OnTriggerEnter", blueSolid);
		Frames(1);
		Assert.Equal(3, Count("Bullet"));
		any.gameObject.SendMessage("OnTriggerEnter", Solid("Ge_Floor"));
		blue.gameObject.SendMessage("OnTriggerEnter", blueSolid);
		red.gameObject.SendMessage("OnTriggerEnter", redSolid);
		Frames(1);
		Assert.Equal(0, Count("Bullet"));
	}

	[Fact]
	public void SpaceSendsChangeColorEventToTheStateControl()
	{
		PlayMakerFSM fsm = Make("_StateControl").AddComponent<PlayMakerFSM>();
		Script<ChangeColorEventScript>();
		Frames(1);
		Assert.Empty(fsm.Fsm.ReceivedEvents);
		Input.PressKey(KeyCode.Space);
		Frames(2);
		Assert.Equal(new[] { "ChangeColorEvent" }, fsm.Fsm.ReceivedEvents);
	}

	[Fact]
	public void CameraFollowsAndLooksAtTheTarget()
	{
		CameraControl camera = Script<CameraControl>();
		camera.target = Make("Ball", "Player", 3, 1).transform;
		Frames(1);
		Assert.Equal(new Vector3(3, 2.5f, -10), camera.transform.position);
		Assert.Equal(8.53f, camera.transform.eulerAngles.x, 0.01f);
		Assert.Equal(0, camera.transform.eulerAngles.y);
	}

	[Fact]
	public void ProgressIsThePercentageFromStartToEnd()
	{
		// The player is at x 50 on a track running from 0 to 200, so progress is 25 percent; the
		// player's y offset of 3 is not counted.
		LevelProgressBar bar = Script<LevelProgressBar>();
		bar.trackerStart.position = new Vector3(0, 0, 0);
		bar.trackerEnd.position = new Vector3(200, 0, 0);
		bar.trackerPlayer.position = new Vector3(50, 3, 0);
		Frames(1);
		Assert.Equal(25, bar.levelProgress);
	}

	[Fact]
	public void SpriteSwitcherShowsThreeFramesInTurn()
	{
		// After a 5-frame offset, the image steps through frames 0, 1 and 2 and back to 0, one
		// step every 25 frames.
		SpriteSwitcherScript switcher = Script<SpriteSwitcherScript>();
		Frames(5);
		foreach (int frame in new[] { 0, 1, 2, 0 })
		{
			Assert.Same(switcher.Frames[frame], switcher.SpriteComponent.sprite);
			Frames(25);
		}
	}
}
