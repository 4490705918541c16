/*
 * Checks the level scripts: the splash loading the menu on a timer or by its button, bricks
 * clearing the rocks, the marks and a timed object being removed, and the truck trigger that opens
 * the path and, on level 1 only, slides the dialog. Each test adds the script under test to a
 * fresh object, feeds triggers through SendMessage and plays frames.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTenSecondsOrOnPlay()
	{
		var splash = Add<SplashController>("Splash");
		// Start runs in the first frame, at engine time 1; the menu loads at time 11, ten seconds
		// later, and not at 10.
		Play(10);
		Assert.Equal("", Application.loadedLevelName);
		Play(1);
		Assert.Equal("Main Menu", Application.loadedLevelName);

		Application.loadedLevelName = "";
		splash.PlayButtonFun();
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void BricksInTheTriggerClearTheRocksAndOpenTheRoad()
	{
		var trigger = Add<CollisionWithBrick>("Rocks Trigger");
		trigger.rocksCount = 2;
		trigger.rocks = new[] { new GameObject("Rock 1"), new GameObject("Rock 2") };
		trigger.road = new GameObject("Road");
		Play(1);
		Assert.False(trigger.road.activeSelf);

		// An untagged stone is ignored. A brick-tagged box with z scale 0 is counted but stays
		// enabled and opens nothing.
		trigger.gameObject.SendMessage("OnTriggerEnter", Box("Stone", "Untagged"));
		var flat = Box("Flat Brick", "Bricks Collider");
		flat.transform.localScale = new Vector3(1, 1, 0);
		trigger.gameObject.SendMessage("OnTriggerEnter", flat);
		Assert.Equal(1, trigger.count);
		Assert.True(flat.enabled);
		Assert.False(trigger.isRoadActive);

		var brick = Box("Brick", "Bricks Collider");
		// This second counted brick reaches rocksCount 2: the brick is disabled and rescaled to 40
		// × 20 × 1, the rocks are hidden and the road is shown.
		trigger.gameObject.SendMessage("OnTriggerEnter", brick);
		Assert.False(brick.enabled);
		Assert.Equal(new Vector3(40, 20, 1), brick.transform.localScale);
		Assert.All(trigger.rocks, rock => Assert.False(rock.activeSelf));
		Assert.True(trigger.road.activeSelf);
		Assert.True(trigger.isRoadActive);
	}

	[Fact]
	public void MarksAreRemovedEachFrame()
	{
		Add<Destroy>("Marks");
		new GameObject("Mark");
		Play(1);
		Assert.Null(GameObject.Find("Mark"));
		// A Mark made after the first frame goes too, so the removal repeats frame after frame.
		new GameObject("Mark");
		Play(1);
		Assert.Null(GameObject.Find("Mark"));
	}

	[Fact]
	public void TimedObjectIsRemovedAfterItsTime()
	{
		Add<DestroyTimerController>("Smoke");
		// With deltaTime 1, the object still exists at engine time 14 and is gone after the frame
		// at 15.
		Play(14);
		Assert.NotNull(GameObject.Find("Smoke"));
		Play(1);
		Assert.Null(GameObject.Find("Smoke"));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void BricksOnTheTruckOpenThePathAndSlideTheLevelOneDialog(int level, bool slides)
	{
		PlayerPrefs.SetInt("Level", level);
		var hud = Add<HudCameraScript>("Hud Camera");
		hud.objectiveBar = Hidden("Objective Bar");
		var truck = Add<CollisionWithTruck>("Truck Trigger");
		truck.collider = truck.gameObject;
		truck.endPoint = Hidden("End Point");
		truck.Luggage = Hidden("Luggage");
		truck.path = Hidden("Path");
		truck.objectiveDialog3 = new GameObject("Objective Dialog");
		truck.objectiveDialog3.transform.position = new Vector3(8, 2, 0);
		Play(1);

		truck.gameObject.SendMessage("OnTriggerEnter", Box("Stone", "Untagged"));
		Assert.False(hud.objectiveBar.activeSelf);
		Assert.True(truck.gameObject.activeSelf);

		truck.gameObject.SendMessage("OnTriggerEnter", Box("Brick", "Bricks Collider"));
		Assert.True(hud.objectiveBar.activeSelf);
		Assert.False(truck.gameObject.activeSelf);
		Assert.True(truck.endPoint.activeSelf && truck.Luggage.activeSelf && truck.path.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("VehicleSwitch"));

		var dialog = truck.objectiveDialog3.transform;
		// In 0.5 s frames on level 1, the dialog holds x 8 through 5 s, is at 0 by 6 s and at -8
		// by 11 s. y stays 2, since the stub tween moves only x; on level 2 the dialog stays at 8.
		Play(10, 0.5f);
		Assert.Equal(8, dialog.position.x);
		Play(2, 0.5f);
		Assert.Equal(slides ? 0 : 8, dialog.position.x, 3);
		Play(10, 0.5f);
		Assert.Equal(slides ? -8 : 8, dialog.position.x, 3);
		Assert.Equal(2, dialog.position.y);
	}
}
