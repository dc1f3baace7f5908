// Stand-in for the Unity engine's 2D physics types: bodies and colliders keep their values, nothing is simulated; contacts are delivered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		// The engine's fixed physics step, over which a continuous force acts.
		private const float FixedStep = 0.02f;

		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public RigidbodyType2D bodyType;
		public bool simulated = true;

		public Rigidbody2D()
		{
		}

		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			// Unity moves the body and the Transform follows after the physics step. Here the
			// Transform is written at once and keeps its z, so MovePosition below also jumps
			// straight to the target instead of moving during the next step.
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void MovePosition(Vector2 position) { this.position = position; }

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		// Only a dynamic body takes forces: an impulse changes velocity by force / mass, a force by that over one physics step.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (bodyType != RigidbodyType2D.Dynamic || !simulated)
			{
				return;
			}
			// Unity adds the force to the body and applies it in the next physics step. Here
			// velocity changes at once: a Force of (10, 0) on mass 2 adds (0.1, 0) immediately.
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : FixedStep);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Collider2D()
		{
		}

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		// World bounds: the shape at the object's position and scale (rotation ignored).
		public virtual Bounds bounds
		{
			get { return new Bounds(Center(), Vector3.zero); }
		}

		protected Vector3 Center()
		{
			Vector3 scale = StandInScale.Lossy(transform);
			return transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public BoxCollider2D()
		{
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = StandInScale.Lossy(transform);
				return new Bounds(Center(), new Vector3(size.x * scale.x, size.y * scale.y, 0f));
			}
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		public CircleCollider2D()
		{
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = StandInScale.Lossy(transform);
				float d = 2f * radius * Math.Max(scale.x, scale.y);
				return new Bounds(Center(), new Vector3(d, d, 0f));
			}
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public Collider2D collider { get; set; }
		public Collider2D otherCollider { get; set; }
	}

	// Built by the host when it delivers a contact: collider is the other object's collider.
	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public Collider2D otherCollider { get; set; }
		public Rigidbody2D rigidbody { get; set; }
		public Rigidbody2D otherRigidbody { get; set; }
		public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
		public Vector2 relativeVelocity { get; set; }

		public GameObject gameObject
		{
			get { return rigidbody != null ? rigidbody.gameObject : (collider != null ? collider.gameObject : null); }
		}

		public Transform transform
		{
			get { return gameObject != null ? gameObject.transform : null; }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 centroid { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		// No physics world: a cast hits nothing.
		public static RaycastHit2D CapsuleCast(Vector2 origin, Vector2 size, CapsuleDirection2D capsuleDirection, float angle, Vector2 direction)
		{
			return new RaycastHit2D();
		}
	}

	public struct LayerMask
	{
		private int m_Mask;

		private static string settingsPath;
		private static DateTime settingsTime;
		private static Dictionary<string, int> layers = new Dictionary<string, int>();

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		// Layer names come from the project settings file Resources/ProjectSettings.json ({"layers": {name: index}}).
		public static int NameToLayer(string layerName)
		{
			int layer;
			// Unity always knows its built-in layers, such as Default (0) and UI (5). Here any
			// name, those included, gives -1 unless ProjectSettings.json lists it.
			return Layers().TryGetValue(layerName ?? string.Empty, out layer) ? layer : -1;
		}

		public static string LayerToName(int layer)
		{
			foreach (KeyValuePair<string, int> pair in Layers())
			{
				if (pair.Value == layer)
				{
					return pair.Key;
				}
			}
			return string.Empty;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}

		private static Dictionary<string, int> Layers()
		{
			string path = Path.Combine(UnityEngine.StandIn.Engine.ResourcesPath ?? string.Empty, "ProjectSettings.json");
			DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
			if (path != settingsPath || time != settingsTime)
			{
				Dictionary<string, int> read = new Dictionary<string, int>();
				if (time != DateTime.MinValue)
				{
					JObject settings = JObject.Parse(File.ReadAllText(path));
					JObject names = settings["layers"] as JObject;
					if (names != null)
					{
						foreach (JProperty p in names.Properties())
						{
							read[p.Name] = (int)p.Value;
						}
					}
				}
				layers = read;
				settingsPath = path;
				settingsTime = time;
			}
			return layers;
		}
	}
}
