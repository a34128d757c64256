// Stand-in for the Unity engine's rendering, animation, physics and device types: plain data classes keeping
// what the scripts set and read back (nothing is drawn, animated or simulated), a camera with a plain projection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		internal Texture2D()
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}

		/// <summary>
		/// ReadPixels and Apply have empty bodies in this stub, unlike Unity, where ReadPixels
		/// copies pixels from the active render target into the texture and Apply uploads them.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}
	}

	public enum TextureFormat
	{
		RGB24 = 3,
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Unity returns null for a shader name it cannot find, but this stub returns a new Shader
		/// for any name.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader)
		{
		}
	}

	public sealed class Font : Object
	{
		public Material material;
	}

	public class Renderer : Component
	{
		Material instance_material;

		public bool enabled = true;
		public Bounds bounds;

		// Unity makes the renderer its own material on first use.
		public Material material
		{
			get { return instance_material ?? (instance_material = new Material(null)); }
			set { instance_material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class TextMesh : Component
	{
		public string text;
		public Font font;
		public int fontSize;
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		Vector3 ToViewport(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			float aspect = (float)Screen.width / Screen.height;
			float z = l.z == 0f ? 1e-5f : l.z;
			return new Vector3(0.5f + l.x / (z * tan * aspect) * 0.5f, 0.5f + l.y / (z * tan) * 0.5f, l.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return ToViewport(position);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = ToViewport(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			float aspect = (float)Screen.width / Screen.height;
			float vx = position.x / Screen.width, vy = position.y / Screen.height;
			Vector3 l = new Vector3((vx - 0.5f) * 2f * position.z * tan * aspect, (vy - 0.5f) * 2f * position.z * tan, position.z);
			return transform.position + transform.rotation * l;
		}
	}

	public sealed class AnimationClip : Object
	{
	}

	public sealed class AnimationState
	{
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public enum WrapMode
	{
		Loop = 2,
	}

	// Legacy animation: keeps a state per clip name; nothing is animated.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Unity's Play returns false when no clip has that name, but this stub makes a state for
		/// any name and returns true.
		/// </summary>
		public bool Play(string animation)
		{
			this[animation].time = 0f;
			return true;
		}

		public void CrossFade(string animation)
		{
		}

		public void Stop()
		{
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public sealed class ParticleSystem : Component
	{
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>
		/// The int is ignored here, so every converted mask is the default LayerMask, unlike Unity,
		/// which keeps the bits.
		/// </summary>
		public static implicit operator LayerMask(int value)
		{
			return new LayerMask();
		}

		// User layers are numbered from 8 in the order their names are first asked for.
		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out int layer))
				layers[layerName] = layer = 8 + layers.Count;
			return layer;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("Vibrate");
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
