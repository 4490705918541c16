/*
 * Checks the excavator's mouse controls: a button held on a control box turns the boom, dipper and
 * bucket, or the cab, shows the sound object while held, and stops at fixed limits. The camera
 * sits at z -100 looking along z, so the mouse position picks the box at that x and y. Each test
 * holds the button, plays frames and reads the local angles.
 */
using UnityEngine;
using Xunit;

public class ExcavatorTests : SceneTest
{
	readonly Camera camera;
	readonly GameObject sound, boom, dipper, bucket;

	public ExcavatorTests()
	{
		camera = Add<Camera>("Main Camera");
		camera.transform.position = new Vector3(0, 0, -100);
		sound = Hidden("Excavator Sound");
		boom = new GameObject("Boom");
		dipper = new GameObject("Dipper");
		bucket = new GameObject("Bucket");
	}

	void AddBoomControl()
	{
		// The box sits at the origin, where the mouse rests after Engine.Clear.
		var control = Box("Boom Control", "Untagged").gameObject.AddComponent<BoomRotation>();
		(control.cmra, control.ExcavatorSound, control.Boom, control.dipper, control.bucket) = (camera, sound, boom, dipper, bucket);
	}

	// Boom, dipper and bucket angles about x.
	void AssertAngles(Vector3 expected)
	{
		Assert.Equal(expected.x, boom.transform.localEulerAngles.x, 3);
		Assert.Equal(expected.y, dipper.transform.localEulerAngles.x, 3);
		Assert.Equal(expected.z, bucket.transform.localEulerAngles.x, 3);
	}

	// The angles after one frame, then at the limits; the sound while held.
	void HoldUntilTheLimits(Vector3 afterOneFrame, Vector3 limits)
	{
		Input.mouseButtonHeld = true;
		Play(1, 0.1f);
		// One frame of 0.1 s moves the boom and dipper 1.5 degrees and the bucket 2.5, that is 15
		// and 25 degrees a second; 358.5 is -1.5 after wrapping.
		AssertAngles(afterOneFrame);
		Assert.True(sound.activeSelf);
		// 61 frames would turn the boom 91.5 degrees, well past 341 (-19), so the expected values
		// are where the turning stops.
		Play(60, 0.1f);
		AssertAngles(limits);
		Input.mouseButtonHeld = false;
		Play(1, 0.1f);
		Assert.False(sound.activeSelf);
	}

	[Fact]
	public void HoldingTheBoomControlLowersTheArmToItsLimits()
	{
		AddBoomControl();
		HoldUntilTheLimits(new Vector3(358.5f, 358.5f, 357.5f), new Vector3(341, 291, 301));
	}

	[Fact]
	public void HoldingTheBucketControlRaisesTheArmToItsLimits()
	{
		var control = Box("Bucket Control", "Untagged").gameObject.AddComponent<BucketRotation>();
		(control.cmra, control.ExcavatorSound, control.Boom, control.dipper, control.bucket) = (camera, sound, boom, dipper, bucket);
		HoldUntilTheLimits(new Vector3(1.5f, 1.5f, 2.5f), new Vector3(29, 29, 69));
	}

	[Fact]
	public void NothingMovesWithoutTheButtonHeldOnTheControlItself()
	{
		AddBoomControl();
		Play(1);
		// This box at z -50 lies between the camera and the control. The ray enters it after 49.5
		// units, ahead of the control's 99.5, so the control gets no hit.
		Box("Cab Window", "Untagged", z: -50);
		Input.mouseButtonHeld = true;
		Play(1);
		AssertAngles(new Vector3());
		Assert.False(sound.activeSelf);
	}

	[Fact]
	public void CabControlsTurnTheCabEachTheirWay()
	{
		var cab = new GameObject("Cab");
		var left = Box("Left", "Untagged", 10).gameObject.AddComponent<CabRotation>();
		var right = Box("Right", "Untagged", 20).gameObject.AddComponent<CabRotation1>();
		left.cab = right.cab = cab;
		left.cmra = right.cmra = camera;
		left.ExcavatorSound = right.ExcavatorSound = sound;
		Input.mouseButtonHeld = true;
		Input.mousePosition = new Vector3(10, 0, 0);
		// With deltaTime 1, two frames on the left control give -30, held as 330, i.e. 15 degrees
		// a second; three frames on the right then add 45, ending at 15.
		Play(2);
		Assert.Equal(330, cab.transform.localEulerAngles.y, 3);
		Assert.True(sound.activeSelf);
		Input.mousePosition = new Vector3(20, 0, 0);
		Play(3);
		Assert.Equal(15, cab.transform.localEulerAngles.y, 3);
	}
}
