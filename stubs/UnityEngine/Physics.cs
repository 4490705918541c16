// A plain stand-in for the Unity engine: vectors, transforms, the camera's ray, box raycasts and
// wheel colliders, as far as the scripts in src/ use them. No physics simulation beyond that.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	// Holds the Euler angles it was made from.
	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
	}

	public struct Color
	{
		public static Color red => new Color();
	}

	public class Transform : Component
	{
		Vector3 angles;
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform parent { get; set; }

		public Vector3 localEulerAngles
		{
			get => angles;
			set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
		}

		public Quaternion localRotation { set => localEulerAngles = value.euler; }
		public void Rotate(Vector3 eulers) => localEulerAngles = angles + eulers;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public Transform GetChild(int index) => Engine.objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);

		// Turns v by the angles in Unity's order: z, then x, then y.
		public Vector3 TransformDirection(Vector3 v)
		{
			(v.x, v.y) = Turn(v.x, v.y, angles.z);
			(v.y, v.z) = Turn(v.y, v.z, angles.x);
			(v.z, v.x) = Turn(v.z, v.x, angles.y);
			return v;
		}

		static (float, float) Turn(float a, float b, float degrees)
		{
			double r = degrees * Math.PI / 180;
			return ((float)(a * Math.Cos(r) - b * Math.Sin(r)), (float)(a * Math.Sin(r) + b * Math.Cos(r)));
		}

		static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
	}

	// Orthographic, one screen pixel to one world unit.
	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + new Vector3(position.x, position.y, 0), transform.TransformDirection(Vector3.forward));
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
			Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

		// The nearest enabled BoxCollider of an active object: its box is position ± localScale / 2.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			foreach (var box in Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<BoxCollider>().Where(b => b.enabled))
			{
				float enter = Enter(origin, direction, box.transform);
				if (enter <= distance)
				{
					distance = enter;
					hitInfo = new RaycastHit { collider = box, point = origin + direction * enter };
				}
			}
			return hitInfo.collider != null;
		}

		// How far along the ray it enters the box; NaN when it misses, or starts inside, as in Unity.
		static float Enter(Vector3 origin, Vector3 direction, Transform box)
		{
			float[] o = Xyz(origin), d = Xyz(direction), c = Xyz(box.position), s = Xyz(box.localScale);
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float a = (c[i] - s[i] / 2 - o[i]) / d[i], b = (c[i] + s[i] / 2 - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(a, b));
				exit = Math.Min(exit, Math.Max(a, b));
			}
			return enter > 0 && enter <= exit ? enter : float.NaN;
		}

		static float[] Xyz(Vector3 v) => new[] { v.x, v.y, v.z };
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque;
		public float rpm { get; private set; }

		internal void Step(float deltaTime)
		{
			rpm += motorTorque * deltaTime;
			float slowing = brakeTorque * deltaTime;
			rpm = rpm > 0 ? Math.Max(0, rpm - slowing) : Math.Min(0, rpm + slowing);
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioSource : Behaviour { }
}
