// The start: does the host's part that Unity would do with the game's scenes, on the engine
// stand-in in stubs/: builds each scene's objects, gives the input and plays the frames.
using System;
using UnityEngine;

// Simulated seconds since the run began; Play adds each frame's deltaTime, and the splash time and
// the time into the level are read from it.
float seconds = 0;
void Play(int frames, float deltaTime)
{
	// seconds is a float summed in steps such as 0.1, so it carries rounding, which the last
	// line's 0.# format hides.
	for (int i = 0; i < frames; i++, seconds += deltaTime) Engine.Frame(deltaTime);
}
// Find, FindWithTag and the raycast pass over inactive objects, and their scripts do not run until
// something shows them.
GameObject Hidden(string name)
{
	var gameObject = new GameObject(name);
	gameObject.SetActive(false);
	return gameObject;
}
// With the default scale of 1 the box spans x ± 0.5 and y ± 0.5 at z 0. The camera at z -100 casts
// from (x, y, -100) along +z, so a mouse at (x, y) enters this box after 99.5 units.
GameObject Box(string name, string tag, float x, float y)
{
	var gameObject = new GameObject(name) { tag = tag };
	gameObject.transform.position = new Vector3(x, y, 0);
	gameObject.AddComponent<BoxCollider>();
	return gameObject;
}
string Angles(params GameObject[] parts) => string.Join(", ", Array.ConvertAll(parts, p => $"{p.name} {p.transform.localEulerAngles}"));

// The splash scene.
new GameObject("Splash").AddComponent<SplashController>().playButton = Hidden("Play").AddComponent<UnityEngine.UI.Button>();
while (Application.loadedLevelName == "") Play(1, 0.5f);
// LoadLevel marks every object destroyed, and they are dropped at the end of that frame, so the
// splash objects are gone before level 1 is built; the stored prefs are kept.
Console.WriteLine($"splash: \"{Application.loadedLevelName}\" loaded after {seconds} s");

// Level 1, as the menu leaves the settings.
PlayerPrefs.SetInt("Level", 1);
// Going by the tests, level 1 is the one whose truck dialog slides. "steering" shows the on-screen
// wheel only on Android, and the platform here stays WindowsEditor.
PlayerPrefs.SetString("Controls", "steering");
var camera = new GameObject("Main Camera").AddComponent<Camera>();
camera.transform.position = new Vector3(0, 0, -100);
var sound = Hidden("Excavator Sound");
GameObject boom = new GameObject("Boom"), dipper = new GameObject("Dipper"), bucket = new GameObject("Bucket"), cab = new GameObject("Cab");
// The controls sit 10 units apart at y 100, clear of one another's unit boxes and of the scene
// below, so each mouse position hits only its own box.
var lower = Box("Lower Arm", "Untagged", 0, 100).AddComponent<BoomRotation>();
var raise = Box("Raise Arm", "Untagged", 10, 100).AddComponent<BucketRotation>();
(lower.cmra, lower.ExcavatorSound, lower.Boom, lower.dipper, lower.bucket) = (camera, sound, boom, dipper, bucket);
(raise.cmra, raise.ExcavatorSound, raise.Boom, raise.dipper, raise.bucket) = (camera, sound, boom, dipper, bucket);
var left = Box("Cab Left", "Untagged", 20, 100).AddComponent<CabRotation>();
var right = Box("Cab Right", "Untagged", 30, 100).AddComponent<CabRotation1>();
(left.cmra, left.ExcavatorSound, left.cab) = (right.cmra, right.ExcavatorSound, right.cab) = (camera, sound, cab);

var hud = new GameObject("Hud Camera").AddComponent<HudCameraScript>();
(hud.steering, hud.objectiveBar, hud.levelComplete) = (Hidden("Steering Wheel"), Hidden("Objective Bar"), Hidden("Level Complete"));
new GameObject("Rocks") { tag = "RockHolder" };
var bus = new GameObject("Bus").AddComponent<DriveScript>();
bus.transform.position = new Vector3(0, 10, 0);
bus.gameObject.AddComponent<Rigidbody>().mass = 10000;
bus.gameObject.AddComponent<AudioSource>().enabled = false;
var clearing = bus.gameObject.AddComponent<CollisionWithBrick>();
(clearing.rocksCount, clearing.rocks, clearing.road) = (2, new[] { new GameObject("Rock 1"), new GameObject("Rock 2") }, new GameObject("Road"));
(bus.endPosition, bus.arrow, bus.wheels) = (Hidden("End Position"), Hidden("Arrow"), new Transform[10]);
// Only wheels 0 to 3 get a WheelCollider. In DriveTests, 0 and 1 steer, 2 and 3 take the motor, 4
// to 7 spin about x, and 8 and 9 turn about y.
for (int i = 0; i < 10; i++)
{
	bus.wheels[i] = new GameObject("Wheel " + i).transform;
	if (i < 4) bus.wheels[i].gameObject.AddComponent<WheelCollider>();
}
var truck = Box("Truck", "Untagged", -50, 0).AddComponent<CollisionWithTruck>();
// The end point is hidden until the brick lands on the truck, and the raycast skips it while
// hidden. Its 10 × 1 × 10 box is what the bus must stand over.
var endPoint = Box("End Point", "EndPoint", 50, 0);
endPoint.transform.localScale = new Vector3(10, 1, 10);
endPoint.SetActive(false);
(truck.collider, truck.endPoint, truck.Luggage, truck.path) = (truck.gameObject, endPoint, Hidden("Luggage"), Hidden("Path"));
truck.objectiveDialog3 = new GameObject("Objective Dialog 3");
truck.objectiveDialog3.transform.position = new Vector3(8, 0, 0);
new GameObject("Mark");
new GameObject("Marks").AddComponent<Destroy>();
new GameObject("Smoke").AddComponent<DestroyTimerController>();
float levelStart = seconds;
Play(1, 0.1f);
Console.WriteLine($"level 1: road shown {clearing.road.activeSelf}, steering wheel shown {hud.steering.activeSelf}, Mark gone {GameObject.Find("Mark") == null}");

// The mouse held on each control in turn, then let go.
foreach (var control in new[] { lower.gameObject, raise.gameObject, left.gameObject, right.gameObject })
{
	Input.mousePosition = control.transform.position;
	Input.mouseButtonHeld = true;
	// 80 frames of 0.1 s make 8 s. That is more than the 6.1 s in which ExcavatorTests sees the
	// arm reach its limits.
	Play(80, 0.1f);
	Console.Write($"held on {control.name} 8 s: {Angles(boom, dipper, bucket, cab)}, sound {sound.activeSelf}");
	Input.mouseButtonHeld = false;
	Play(1, 0.1f);
	Console.WriteLine($"; let go: sound {sound.activeSelf}");
}

// Bricks clear the rocks, then one is loaded onto the truck.
for (int i = 1; i <= 2; i++) bus.gameObject.SendMessage("OnTriggerEnter", Box("Brick " + i, "Bricks Collider", 100, 0).GetComponent<BoxCollider>());
// Each brick is a fresh box at x 100, out of the mouse's way. SendMessage hands it to every script
// on the bus; with rocksCount 2, the second brick opens the road.
Play(1, 0.5f);
Console.WriteLine($"2 bricks in: rocks shown {clearing.rocks[0].activeSelf}, road shown {clearing.road.activeSelf}, end position and arrow shown {bus.endPosition.activeSelf}, {bus.arrow.activeSelf}");
truck.gameObject.SendMessage("OnTriggerEnter", Box("Brick 3", "Bricks Collider", 100, 0).GetComponent<BoxCollider>());
Console.WriteLine($"brick on the truck: objective bar shown {hud.objectiveBar.activeSelf}, truck collider shown {truck.gameObject.activeSelf}, end point shown {endPoint.activeSelf}, VehicleSwitch {PlayerPrefs.GetInt("VehicleSwitch")}");
// waited holds the seconds already played since the truck's brick. Each pass plays (after −
// waited) × 2 frames of 0.5 s, that is 10, then 2, then 10, so the prints fall at 5, 6 and 11 s.
int waited = 0;
foreach (var after in new[] { 5, 6, 11 })
{
	Play((after - waited) * 2, 0.5f);
	waited = after;
	Console.WriteLine($"{after} s later: dialog x {truck.objectiveDialog3.transform.position.x}");
}

// The bus: the Vertical axis, then space, then set over the end point.
WheelCollider Wheel(int n) => bus.wheels[n].GetComponent<WheelCollider>();
// In the stub, a wheel's rpm grows by motorTorque × deltaTime each frame: 30 × 0.5 = 15 while the
// torque holds.
Input.axes["Vertical"] = 1;
Play(3, 0.5f);
Console.WriteLine($"Vertical 1 for 1.5 s: rear motor torque {Wheel(2).motorTorque}, rpm {Wheel(2).rpm}, {Angles(bus.wheels[4].gameObject)}");
// The key stays in the set, so space counts as held in every later frame.
Input.keys.Add("space");
Play(1, 0.5f);
Console.WriteLine($"space: brake torque {Wheel(0).brakeTorque}, rear motor torque {Wheel(2).motorTorque}, rpm {Wheel(2).rpm}");
// The bus is placed ten units above the end point, and two frames are played, as in DriveTests.
bus.transform.position = endPoint.transform.position + new Vector3(0, 10, 0);
Play(2, 0.5f);
Console.WriteLine($"over the end point: level complete shown {hud.levelComplete.activeSelf}");
Console.WriteLine($"{seconds - levelStart:0.#} s into the level: engine sound on {bus.GetComponent<AudioSource>().enabled}, Smoke gone {GameObject.Find("Smoke") == null}");
