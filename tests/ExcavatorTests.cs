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

	BoomRotation BoomControl()
	{
		var control = Box("Boom Control", "Untagged").gameObject.AddComponent<BoomRotation>();
		control.cmra = camera;
		control.ExcavatorSound = sound;
		control.Boom = boom;
		control.dipper = dipper;
		control.bucket = bucket;
		return control;
	}

	void AssertAngles(float boomX, float dipperX, float bucketX)
	{
		Assert.Equal(boomX, boom.transform.localEulerAngles.x, 3);
		Assert.Equal(dipperX, dipper.transform.localEulerAngles.x, 3);
		Assert.Equal(bucketX, bucket.transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void HoldingTheBoomControlLowersTheArmToItsLimits()
	{
		BoomControl();
		Input.mouseButtonHeld = true;
		Play(1, 0.1f);
		AssertAngles(358.5f, 358.5f, 357.5f);
		Assert.True(sound.activeSelf);
		Play(60, 0.1f);
		AssertAngles(341, 291, 301);
		Input.mouseButtonHeld = false;
		Play(1, 0.1f);
		Assert.False(sound.activeSelf);
	}

	[Fact]
	public void HoldingTheBucketControlRaisesTheArmToItsLimits()
	{
		var control = Box("Bucket Control", "Untagged").gameObject.AddComponent<BucketRotation>();
		control.cmra = camera;
		control.ExcavatorSound = sound;
		control.Boom = boom;
		control.dipper = dipper;
		control.bucket = bucket;
		Input.mouseButtonHeld = true;
		Play(1, 0.1f);
		AssertAngles(1.5f, 1.5f, 2.5f);
		Assert.True(sound.activeSelf);
		Play(60, 0.1f);
		AssertAngles(29, 29, 69);
		Input.mouseButtonHeld = false;
		Play(1, 0.1f);
		Assert.False(sound.activeSelf);
	}

	[Fact]
	public void NothingMovesWithoutTheButtonHeldOnTheControlItself()
	{
		BoomControl();
		Play(1);
		Box("Cab Window", "Untagged", z: -50);
		Input.mouseButtonHeld = true;
		Play(1);
		AssertAngles(0, 0, 0);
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
		Play(2);
		Assert.Equal(330, cab.transform.localEulerAngles.y, 3);
		Assert.True(sound.activeSelf);
		Input.mousePosition = new Vector3(20, 0, 0);
		Play(3);
		Assert.Equal(15, cab.transform.localEulerAngles.y, 3);
	}
}
