// Stand-in for the Unity engine's rendering components (Camera, Canvas, CanvasGroup, CanvasRenderer, renderers, ParticleSystem): they keep their values, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class StandInScale
	{
		// The object's size factor in the world (lossy scale, sign dropped).
		public static Vector3 Lossy(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public sealed class Camera : Behaviour
	{
		public float depth;
		/// <summary>
		/// A camera added in Unity starts as a perspective camera. This stub starts orthographic.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		private float? m_Aspect;

		public Camera()
		{
		}

		public RenderTexture targetTexture { get; set; }

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (!camera.enabled)
					{
						continue;
					}
					if (camera.CompareTag("MainCamera"))
					{
						return camera;
					}
					// Unity returns null when no enabled camera is tagged MainCamera. This stub
					// falls back to the first enabled camera.
					if (first == null)
					{
						first = camera;
					}
				}
				return first;
			}
		}

		/// <summary>
		/// Unity's pixel size is the camera's viewport, shrunk by rect. Here rect is ignored, so
		/// the full target or screen size is used.
		/// </summary>
		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public float aspect
		{
			get { return m_Aspect ?? (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		// Orthographic mapping around the camera's position (rotation ignored).
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			// The orthographic flag is not read, so a perspective camera gets this same
			// orthographic mapping, unlike in Unity.
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x * 2f - 1f) * orthographicSize * aspect,
				c.y + (position.y * 2f - 1f) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1f) / 2f,
				((position.y - c.y) / orthographicSize + 1f) / 2f, position.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		// Nothing is drawn: the target texture is cleared to the background colour.
		public void Render()
		{
			if (targetTexture != null)
			{
				targetTexture.Clear(backgroundColor);
			}
		}
	}

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Canvas()
		{
		}

		public Camera worldCamera { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;

		public CanvasGroup()
		{
		}
	}

	public sealed class CanvasRenderer : Component
	{
		public CanvasRenderer()
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		private Material m_Material;

		public Renderer()
		{
		}

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		// As in the engine, reading material gives this renderer its own material.
		public Material material
		{
			get
			{
				// Unity copies the shared material on first read. Here a material already set is
				// returned as it is, so material and sharedMaterial are the same object and
				// changes reach every renderer holding it. Only a null material is replaced by a
				// new one.
				if (m_Material == null)
				{
					m_Material = new Material();
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;

		public SpriteRenderer()
		{
		}

		public Sprite sprite { get; set; }

		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
				{
					return base.bounds;
				}
				Bounds local = sprite.bounds;
				Vector3 scale = StandInScale.Lossy(transform);
				return new Bounds(transform.position + Vector3.Scale(local.center, scale), Vector3.Scale(local.size, scale));
			}
		}
	}

	public sealed class LineRenderer : Renderer
	{
		private Vector3[] positions = new Vector3[2];

		public LineRenderer()
		{
		}

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		private bool playing;
		private MinMaxGradient lifetimeColor;

		public ParticleSystem()
		{
		}

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }

		public MainModule main { get { return new MainModule(this); } }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

		// The modules write through to their particle system, as in the engine.
		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public float duration
			{
				get { return system.duration; }
				set { system.duration = value; }
			}
		}

		public struct ColorOverLifetimeModule
		{
			private readonly ParticleSystem system;

			internal ColorOverLifetimeModule(ParticleSystem system)
			{
				this.system = system;
			}

			public MinMaxGradient color
			{
				get { return system.lifetimeColor; }
				set { system.lifetimeColor = value; }
			}
		}

		public struct MinMaxGradient
		{
			public Gradient gradient;
			public Color color;

			public MinMaxGradient(Gradient gradient)
			{
				this.gradient = gradient;
				color = Color.white;
			}

			public MinMaxGradient(Color color)
			{
				gradient = null;
				this.color = color;
			}

			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
	}
}
