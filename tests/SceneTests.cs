/*
 * Drives Scene.Play with tap sequences and checks the resulting state through Scene.Seen or the
 * returned manager. The tests cover which level is shown, drag and resize switching off each
 * other, close undoing both, and capture writing PNG files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void OpenShowsOnlyTheChosenLevel()
	{
		Assert.Equal(new[] { false, true, false }, Scene.Play("open", "1").levels.Select(level => level.activeSelf));
	}

	[Fact]
	public void DragMovesTheLevelAndEndsResize()
	{
		// Resize is switched on and then replaced by drag, so the move shifts the level by (30,
		// -20) and leaves its size at 400x400.
		Assert.Equal("Level0 shown at (30, -20) size 400x400, buttons green white", Scene.Seen(Scene.Play("open", "0", "resize", "drag", "move", "30", "-20")));
	}

	[Fact]
	public void ResizeSizesTheLevelAndEndsDrag()
	{
		Assert.Equal("Level0 shown at (0, 0) size 450x410, buttons white green", Scene.Seen(Scene.Play("open", "0", "drag", "resize", "move", "50", "10")));
	}

	[Fact]
	public void CloseRestoresAndHidesTheLevel()
	{
		// After close, the earlier moves and resize are undone, and the last move changes nothing.
		Assert.Equal("Level2 hidden at (0, 0) size 400x400, buttons white white", Scene.Seen(Scene.Play("open", "2", "drag", "move", "30", "-20", "resize", "move", "50", "10", "close", "move", "5", "5")));
	}

	[Fact]
	public void CaptureSavesAPngAndShowsTheButtons()
	{
		StringWriter console = new();
		Console.SetOut(console);
		GameManager manager = Scene.Play("open", "0", "capture", "capture");
		// Picks the saved path from each console line that follows a shutter sound, giving one
		// path per capture.
		string[] pngs = Regex.Matches(console.ToString(), "Sound: shutter\nCapture image at (/mnt/sdcard/Pictures/Gallery_.+)").Select(toast => toast.Groups[1].Value).ToArray();
		// Each PNG's width must match Screen.width, which is 800 in this stub, and the files are
		// deleted before the asserts.
		int[] widths = pngs.Select(png => SixLabors.ImageSharp.Image.Identify(png).Width).ToArray();
		Array.ForEach(pngs, File.Delete);
		Assert.Equal(new[] { Screen.width, Screen.width }, widths);
		Assert.All(manager.switchoffObjects, button => Assert.True(button.activeSelf));
	}
}
