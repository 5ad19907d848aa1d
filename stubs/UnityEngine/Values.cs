// Stand-in for the Unity engine: plain values, assets and components that hold data.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3();
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Matrix4x4
	{
		Vector3 translation, scale;
		public static readonly Matrix4x4 identity = TRS(Vector3.zero, Quaternion.identity, new Vector3 { x = 1, y = 1, z = 1 });

		/// <summary>
		/// Rotation is dropped here: the matrix keeps only translation and scale, so Map moves and
		/// scales a rect but never turns it.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { translation = pos, scale = s };
		}

		internal Rect Map(Rect r)
		{
			return new Rect(r.x * scale.x + translation.x, r.y * scale.y + translation.y, r.width * scale.x, r.height * scale.y);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return "(" + x + ", " + y + ", " + width + " x " + height + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		/// <summary>
		/// Plays no sound here; it logs "play " and the clip name.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Debug.Log("play " + clip.name); }
	}

	public enum LightShadows { None, Soft }

	public class Light : Component
	{
		public float intensity;
		public LightShadows shadows;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}

	public class GUITexture : Component
	{
		public Texture texture;
	}

	public class GUIStyle
	{
		public string name = "";
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
