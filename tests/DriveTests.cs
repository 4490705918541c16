/*
 * Checks the bus's driving: keyboard and Android input turned into wheel torque, steering and
 * brakes, the speed caps, the end point, the arrow trigger, hurdle vibration and the delayed
 * engine sound. The constructor builds one bus like level 1's, with a HUD, a disabled engine sound
 * and ten wheels. Each test then sets input, plays frames and reads the wheel colliders, the HUD
 * and the vibration counter.
 */
using UnityEngine;
using Xunit;

public class DriveTests : SceneTest
{
	readonly HudCameraScript hud;
	readonly DriveScript bus;

	public DriveTests()
	{
		// The HUD object is made before the bus, so in each frame its Update runs ahead of the
		// bus's scripts.
		hud = Add<HudCameraScript>("Hud Camera");
		hud.steering = Hidden("Steering");
		hud.levelComplete = Hidden("Level Complete");
		bus = Add<DriveScript>("Bus");
		bus.transform.position = new Vector3(0, 10, 0);
		bus.gameObject.AddComponent<Rigidbody>().mass = 10000;
		bus.gameObject.AddComponent<AudioSource>().enabled = false;
		var clearing = bus.gameObject.AddComponent<CollisionWithBrick>();
		// There are no rocks here, so a single brick has only the road to open.
		clearing.rocks = new GameObject[0];
		clearing.road = new GameObject("Road");
		bus.endPosition = Hidden("End Position");
		bus.arrow = new GameObject("Arrow");
		bus.wheels = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			bus.wheels[i] = new GameObject("Wheel " + i).transform;
			if (i < 4) bus.wheels[i].gameObject.AddComponent<WheelCollider>();
		}
	}

	WheelCollider Wheel(int n) => bus.wheels[n].GetComponent<WheelCollider>();

	[Fact]
	public void KeyboardDrivesSteersAndBrakes()
	{
		Input.axes["Vertical"] = 1;
		Input.axes["Horizontal"] = -1;
		// In one frame of 0.5 s the rear torque is 30, and the stub adds 30 × 0.5 = 15 to rpm.
		// Horizontal -1 gives a steer angle of -25, which wheels 8 and 9 hold as 335 after
		// wrapping into 0 to 360.
		Play(1, 0.5f);
		Assert.Equal(30, Wheel(2).motorTorque);
		Assert.Equal(30, Wheel(3).motorTorque);
		Assert.Equal(15, Wheel(2).rpm);
		Assert.Equal(-25, Wheel(0).steerAngle);
		Assert.Equal(-25, Wheel(1).steerAngle);
		Assert.Equal(335, bus.wheels[8].localEulerAngles.y, 3);
		Assert.Equal(335, bus.wheels[9].localEulerAngles.y, 3);
		Play(1, 0.5f);
		// The spin uses the 15 rpm left by the first frame: 15 × 6 degrees a second × 0.5 s = 45
		// degrees.
		Assert.Equal(15 * 6 * 0.5f, bus.wheels[4].localEulerAngles.x, 3);
		Assert.Equal(15 * 6 * 0.5f, bus.wheels[7].localEulerAngles.x, 3);

		Input.keys.Add("space");
		Play(1, 0.5f);
		for (int i = 0; i < 4; i++) Assert.Equal(500, Wheel(i).brakeTorque);
		Assert.Equal(0, Wheel(2).motorTorque);
		// With brakeTorque 500, the stub takes 500 × 0.5 = 250 off the 15 rpm and clamps the
		// result at 0.
		Assert.Equal(0, Wheel(2).rpm);
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(-1, 2)]
	public void MotorIsCutPastTheSpeedCaps(float vertical, int framesUnderTheCap)
	{
		Input.axes["Vertical"] = vertical;
		// With deltaTime 1, each frame adds 30 to rpm while the torque lasts. Going forward,
		// torque is still 30 when rpm is 60 and is cut at 90; in reverse, it is still -30 at -30
		// and is cut at -60.
		Play(framesUnderTheCap);
		Assert.Equal(30 * vertical, Wheel(2).motorTorque);
		Play(1);
		Assert.Equal(0, Wheel(2).motorTorque);
		Assert.Equal(0, Wheel(3).motorTorque);
	}

	[Theory]
	[InlineData("tilt", 12.5f)]
	[InlineData("steering", -10)]
	public void AndroidSteersByTiltOrByTheOnScreenControls(string controls, float steerAngle)
	{
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetString("Controls", controls);
		// Tilt reads acceleration x 0.5 and gives 12.5. "steering" takes the -10 set on steer as
		// it is and shows the on-screen wheel.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		bus.accelerator = 1;
		bus.steer = -10;
		Play(1);
		Assert.Equal(controls == "steering", hud.steering.activeSelf);
		Assert.Equal(steerAngle, Wheel(0).steerAngle);
		Assert.Equal(steerAngle, Wheel(1).steerAngle);
		Assert.Equal(30, Wheel(3).motorTorque);
		bus.applyBreak();
		Play(1);
		Assert.Equal(500, Wheel(0).brakeTorque);
		Assert.Equal(0, Wheel(3).motorTorque);
	}

	[Fact]
	public void BusOverTheEndPointCompletesTheLevel()
	{
		// A 10 × 1 × 10 box centred on (50, 0, 0); the bus starts at x 0, off it.
		Box("End", "EndPoint", 50).transform.localScale = new Vector3(10, 1, 10);
		Play(1);
		Assert.False(hud.endPosition);
		Assert.False(hud.levelComplete.activeSelf);
		bus.transform.position = new Vector3(50, 10, 0);
		// The HUD's Update runs first in each frame, so a flag the bus's Update sets on it reaches
		// the screen only in the next frame.
		Play(2);
		Assert.True(hud.endPosition);
		Assert.True(hud.levelComplete.activeSelf);
	}

	[Fact]
	public void OpenRoadShowsTheEndAndTheArrowUntilTheArrowTrigger()
	{
		var arrowOff = Box("Arrow Off", "DisableArrow", 100);
		Play(1);
		bus.gameObject.SendMessage("OnTriggerEnter", arrowOff);
		Assert.False(bus.arrow.activeSelf);
		Assert.False(bus.endPosition.activeSelf);
		// Before the road opened, the arrow trigger left both hidden; a brick opens the road, and
		// the next frame shows the end position and the arrow.
		bus.gameObject.SendMessage("OnTriggerEnter", Box("Brick", "Bricks Collider", 100));
		Play(1);
		Assert.True(bus.endPosition.activeSelf);
		Assert.True(bus.arrow.activeSelf);
		bus.gameObject.SendMessage("OnTriggerEnter", arrowOff);
		Play(1);
		Assert.False(bus.arrow.activeSelf);
	}

	[Fact]
	public void OnlyAHurdleVibratesTheHandheld()
	{
		// Only the tag decides: a wall tagged Untagged counts no vibration, while one tagged
		// "Hardle" counts one.
		bus.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Box("Wall", "Untagged").gameObject });
		Assert.Equal(0, Handheld.vibrations);
		bus.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Box("Cone", "Hardle").gameObject });
		Assert.Equal(1, Handheld.vibrations);
	}

	[Fact]
	public void EngineSoundStartsOneSecondAfterStart()
	{
		var sound = bus.GetComponent<AudioSource>();
		// Start runs in the first frame, at engine time 0.5. A one-second wait begun there comes
		// due at 1.5, in the third frame; at 1.0 the sound is still off.
		Play(2, 0.5f);
		Assert.False(sound.enabled);
		Play(1, 0.5f);
		Assert.True(sound.enabled);
	}
}
