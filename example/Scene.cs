// Plays the engine's part: builds the scene, then sends it the taps.
using System;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Each command-line argument is taken as one tap, so a run replays a whole sequence of taps.
	/// </summary>
	static void Main(string[] args) => Play(args);

	public static GameManager Play(params string[] taps)
	{
		GameObject root = new("GameManager");
		root.AddComponent<AudioSource>();
		root.AddComponent<AudioPlayerScript>();
		GameManager manager = root.AddComponent<GameManager>();
		manager.levels = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject level = manager.levels[i] = new("Level" + i);
			UIWidget picture = level.AddComponent<UIWidget>();
			picture.width = picture.height = 400;
			// The drag item starts disabled, and its OnDrag moves only while enabled, so "move"
			// cannot shift a level until dragging is switched on.
			level.AddComponent<UIDragDropItem>().enabled = false;
			// No target is set here, and OnDrag does nothing while target is null.
			level.AddComponent<UIDragResize>();
			level.SetActive(false);
		}
		manager.captureSound = new() { name = "shutter" };
		manager.toastPrefab = new("Toast");
		manager.toastPrefab.AddComponent<UILabel>();
		manager.toastPrefab.AddComponent<Toast>();
		GameObject dragButton = new("DragButton"), resizeButton = new("ResizeButton");
		manager.dragButtonSprite = dragButton.AddComponent<UI2DSprite>();
		manager.resizeButtonSprite = resizeButton.AddComponent<UI2DSprite>();
		manager.switchoffObjects = new[] { dragButton, resizeButton };
		manager.productName = "Gallery";

		// Taps that take values read them from the entries that follow through ++i. "open 1" opens
		// index 1, and "move 30 -20" reads two floats. A missing value throws
		// IndexOutOfRangeException, and a value that is not a number throws FormatException.
		for (int i = 0; i < taps.Length; i++)
		{
			string tap = taps[i];
			switch (tap)
			{
				case "open": manager.Open(int.Parse(taps[++i])); break;
				case "drag": manager.ToggleDrag(); break;
				case "resize": manager.ToggleResize(); break;
				case "move":
					Vector2 delta = new(float.Parse(taps[++i]), float.Parse(taps[++i]));
					// Both handlers get the same delta, and each one's own state decides which of
					// them changes the level. A "move" sent before any "open" fails here, because
					// activeLevel is null.
					manager.activeLevel.GetComponent<UIDragDropItem>().OnDrag(delta);
					manager.activeLevel.GetComponent<UIDragResize>().OnDrag(delta);
					break;
				case "capture": manager.CapturePicture(); break;
				case "close": manager.Close(); break;
			}
			// Unknown taps still reach this line, so every tap prints one state line.
			Console.WriteLine(tap + ": " + Seen(manager));
		}
		return manager;
	}

	public static string Seen(GameManager manager)
	{
		GameObject level = manager.activeLevel;
		UIWidget picture = level?.GetComponent<UIWidget>();
		// Gives, for example, "Level0 shown at (30, -20) size 400x400".
		string shown = level == null ? "no level open" : $"{level.name} {(level.activeSelf ? "shown" : "hidden")} at ({picture.transform.localPosition.x}, {picture.transform.localPosition.y}) size {picture.width}x{picture.height}";
		return $"{shown}, buttons {Tint(manager.dragButtonSprite)} {Tint(manager.resizeButtonSprite)}";
	}

	/// <summary>
	/// Only an exact match with green reads as "green"; any other color reads as "white".
	/// </summary>
	static string Tint(UI2DSprite button) => button.color == Color.green ? "green" : "white";
}
