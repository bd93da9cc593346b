// Stand-in for the Unity engine: only the members that the project calls.
using System.Linq;
using System.Reflection;
using SixLabors.ImageSharp;

namespace UnityEngine;

public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z);

public record struct Color(float r, float g, float b, float a)
{
	public static Color white = new(1, 1, 1, 1), green = new(0, 1, 0, 1);
}

public record struct Rect(float x, float y, float width, float height);
public struct Quaternion { public static Quaternion identity; }
public enum TextureFormat { RGB24 }
/// <summary>
/// This stub starts timeScale at 0, while Unity starts it at 1.
/// </summary>
public static class Time { public static float timeScale; }
public static class Screen { public static int width = 800, height = 480; }
public static class Application { public static string persistentDataPath = System.IO.Path.GetTempPath(); }

public class Object
{
	public string name;
	/// <summary>
	/// The copy keeps the original name, while Unity adds "(Clone)".
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		GameObject copy = new(original.name);
		((GameObject)original).components.ForEach(component => copy.Add((Component)component.MemberwiseClone()));
		copy.transform.position = position;
		return copy;
	}

	/// <summary>
	/// This stub does nothing, while Unity destroys the object.
	/// </summary>
	public static void Destroy(Object obj) { }
}

public class GameObject : Object
{
	internal System.Collections.Generic.List<Component> components = new();
	public bool activeSelf = true;
	public Transform transform;

	public GameObject(string name)
	{
		this.name = name;
		transform = new Transform { gameObject = this };
	}

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

	internal Component Add(Component component)
	{
		component.gameObject = this;
		components.Add(component);
		component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		return component;
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public Vector3 localPosition;
	public Vector3 position { get => localPosition; set => localPosition = value; }
}

public class MonoBehaviour : Component
{
	public bool enabled = true;

	// Each yield ends a 16 ms frame.
	public void StartCoroutine(System.Collections.IEnumerator routine)
	{
		// Runs the whole routine before returning, while Unity stops at the first yield and
		// resumes it on later frames.
		while (routine.MoveNext())
		{
			System.Threading.Thread.Sleep(16);
		}
	}
}

public class WaitForEndOfFrame { }
public class AudioClip : Object { }

public class AudioSource : Component
{
	public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("Sound: " + clip.name);
}

// No renderer: the screen read stays blank.
public class Texture2D : Object
{
	Image image;
	public Texture2D(int width, int height, TextureFormat format, bool mipChain) => image = new Image<SixLabors.ImageSharp.PixelFormats.Rgb24>(width, height);

	public void ReadPixels(Rect source, int destX, int destY) { }
	public void Apply() { }
	public byte[] EncodeToPNG()
	{
		System.IO.MemoryStream png = new();
		image.SaveAsPng(png);
		return png.ToArray();
	}
}
