// Stand-in for the engine's small types and services: vectors, rects, colours, time, screen, input,
// the application, logging, placeholder art and sound, the camera and the ray test that picks a
// collider under a screen point.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString ()
		{
			return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color red = new Color { r = 1, a = 1 };
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		internal static float time;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// The upper bound is excluded, as with the engine's int overload.
		public static int Range (int min, int max)
		{
			return min < max ? random.Next (min, max) : min;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Output (message == null ? "Null" : message.ToString ());
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The level loads at the end of the frame.
		public static void LoadLevel (int index)
		{
			Host.pendingLevel = index;
		}

		public static void LoadLevel (string name)
		{
			Host.pendingLevel = name;
		}

		public static void Quit ()
		{
			Host.QuitRequested = true;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		// True in the one frame in which the host pressed the key.
		public static bool GetKeyDown (KeyCode key)
		{
			return Host.keys.Contains (key);
		}
	}

	public static class GUI
	{
		public static Color color;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier {
			get { return Environment.MachineName; }
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	// Placeholder art: nothing is drawn.
	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
	}

	// Placeholder sound: nothing is heard.
	public class AudioSource : Behaviour
	{
		public void Play ()
		{
		}

		public void Stop ()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animation : Behaviour
	{
		public void Play ()
		{
		}
	}

	public class Collider2D : Behaviour
	{
	}

	// A plain collider: the screen area that it covers.
	public class Collider : Behaviour
	{
		public Rect screenRect;
	}

	public struct Ray
	{
		public Vector2 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject go = Host.objects.Find (o => o.tag == "MainCamera" && o.activeInHierarchy);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		public Ray ScreenPointToRay (Vector2 position)
		{
			return new Ray { origin = position };
		}
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			foreach (GameObject go in Host.objects) {
				Collider c = go.GetComponent<Collider> ();
				if (c != null && c.enabled && go.activeInHierarchy && c.screenRect.Contains (ray.origin)) {
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}
}
