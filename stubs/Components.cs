// Stand-in for Unity's built-in components: bodies and colliders, rendering, light, sound, animation and the camera.
// No physics simulation and no renderer: velocities change only through AddForce, and the host delivers
// collisions, triggers and clicks with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Unity applies a force at the next physics step; here the velocity changes at once,
			// with Force and Acceleration spread over Player's fixed frame time.
			velocity += Change(force, mode);
			// Unity's FreezePositionZ fixes the position; this stub only zeroes the z velocity,
			// and only inside AddForce.
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }

		Vector3 Change(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: return force * (Player.frameTime / mass);
				case ForceMode.Acceleration: return force * Player.frameTime;
				case ForceMode.Impulse: return force / mass;
				default: return force;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;

		// Host call: what the physics engine would report of a contact with gameObject.
		public Collision(GameObject gameObject, Vector3 relativeVelocity, params Vector3[] contactPoints)
		{
			this.gameObject = gameObject;
			this.relativeVelocity = relativeVelocity;
			contacts = contactPoints.Select(p => new ContactPoint { point = p }).ToArray();
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// Each active collider is a box of half-size 0.5 at its position; a box holding the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (GameObject g in Player.objects.Where(g => g.inScene && g.activeInHierarchy))
			{
				Collider collider = g.GetComponent<Collider>();
				if (collider == null || !collider.enabled) continue;
				Vector3 p = g.transform.position;
				float[] o = { origin.x - p.x, origin.y - p.y, origin.z - p.z }, v = { d.x, d.y, d.z };
				double near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= Math.Abs(o[i]) < 0.5f;
					if (v[i] == 0) { if (Math.Abs(o[i]) > 0.5f) far = -1; continue; }
					double a = (-0.5f - o[i]) / v[i], b = (0.5f - o[i]) / v[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (!inside && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = collider, distance = (float)near };
			}
			return hitInfo.collider != null;
		}
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	// Keeps every trigger set, in order, for the host to read.
	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }

		internal override Component Copy()
		{
			var copy = (Animator)base.Copy();
			copy.triggers = new List<string>();
			return copy;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Play only sets the flag; no sound is made, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Halo : Behaviour { }

	public class Font : Object { }

	public class Canvas : Behaviour { }

	// An orthographic camera at its transform, on a fixed screen of 1280 x 720.
	public class Camera : Behaviour
	{
		const float width = 1280, height = 720;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				return Player.objects.Where(g => g.inScene && g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		/// <summary>
		/// Both conversions ignore the camera's rotation, which Unity's apply.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * width / height;
			return transform.position + new Vector3((position.x / width * 2 - 1) * w, (position.y / height * 2 - 1) * h, position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float h = orthographicSize, w = h * width / height;
			return new Vector3(d.x / (2 * w) + 0.5f, d.y / (2 * h) + 0.5f, d.z);
		}
	}
}
