// The start: does Unity's part as the host, reading one command a line for what the phone's user or camera does.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

public static class Program
{
	const string Help = "commands: frames N | click print|ra|sound | track STATUS | tap X Y | drag DX DY | pinch D1 D2 ... | zoom DY ... | rotate DX ... | show";

	static void Main()
	{
		Console.WriteLine(Help);
		// Builds the tutorial and runs one frame, so its Start methods have run before the first
		// command.
		Scenes.Start();
		World.Frame();
		string line;
		// Reads until the input ends; a failing command, such as a missing argument or an unknown
		// status name, is printed and the loop goes on.
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Arguments after the command word; one that is not a float becomes 0, so "tap 5 x" taps
		// at (5, 0).
		var values = words.Skip(1).Select(w => float.TryParse(w, out var f) ? f : 0).ToArray();
		// Null in the tutorial, where zoom and rotate then throw and Main prints the error.
		var raState = Scenes.Find("RaState")?.GetComponent<RaState>();
		var pointer = new PointerEventData();
		switch (words[0]) {
		case "frames":
			Frames((int)values[0]);
			break;
		case "click":
			// Any word but ra or print clicks the sound button.
			Scenes.Find(words[1] == "ra" ? "RaButton" : words[1] == "print" ? "PrintButton" : "SoundButton").GetComponent<Button>().onClick.Invoke();
			break;
		case "track":
			Scenes.Find("ImageTarget").GetComponent<TrackableBehaviour>().SetStatus(Enum.Parse<TrackableBehaviour.Status>(words[1]));
			break;
		case "tap":
			// A tap takes two frames at one point: finger down, then lifted.
			Touches(new Touch { position = new Vector2(values[0], values[1]), phase = TouchPhase.Began });
			Touches(new Touch { position = new Vector2(values[0], values[1]), phase = TouchPhase.Ended });
			break;
		case "drag":
			Touches(new Touch { position = new Vector2(350, 300), deltaPosition = new Vector2(values[0], values[1]), phase = TouchPhase.Moved });
			break;
		case "pinch":
			// One frame per value, with the fingers that many pixels apart: "pinch 100 200 300"
			// spreads them from 100 to 300.
			foreach (var d in values)
				Touches(new Touch { position = new Vector2(0, 0), phase = TouchPhase.Moved },
					new Touch { fingerId = 1, position = new Vector2(d, 0), phase = TouchPhase.Moved });
			break;
		case "zoom":
			// Begin, then one drag and one frame per value, then end.
			raState.OnBeginDragZoom(pointer);
			foreach (var dy in values) {
				pointer.delta = new Vector2(0, dy);
				raState.OnDragZoom(pointer);
				Frames(1);
			}
			raState.OnEndDragZoom(pointer);
			break;
		case "rotate":
			raState.OnBeginDragRotation(pointer);
			foreach (var dx in values) {
				pointer.delta = new Vector2(dx, 0);
				raState.OnDragRotation(pointer);
				Frames(1);
			}
			raState.OnEndDragRotation(pointer);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + line + " (" + Help + ")");
			break;
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			World.Frame();
	}

	/// <summary>One frame with these fingers on the screen, then none.</summary>
	public static void Touches(params Touch[] touches)
	{
		Input.touches = touches;
		World.Frame();
		// Cleared so no touch lasts past this one frame.
		Input.touches = new Touch[0];
	}

	static void Show()
	{
		// Lists only the names found in the current scene, with whether each is active.
		var shown = new[] { "TutoCanvas", "LoadRaCanvas", "Canvas", "Content", "ZoomHighlight", "RotateHighlight" }
			.Where(n => Scenes.Find(n) != null).Select(n => n + "=" + Scenes.Find(n).activeSelf).ToList();
		var content = Scenes.Find("Content");
		// Content exists only in the AR scene, which also holds the audio, canvas, sound button
		// and text read below.
		if (content != null) {
			var audio = Scenes.Find("Audio").GetComponent<AudioSource>();
			shown.Add("alpha=" + Scenes.Find("Canvas").GetComponent<CanvasGroup>().alpha.ToString("F3"));
			// Degrees between the content's right and up axes and the world's; 0.0/0.0 means
			// unturned.
			var turned = Vector3.Angle(Vector3.right, content.transform.right).ToString("F1") + "/" + Vector3.Angle(Vector3.up, content.transform.up).ToString("F1");
			shown.Add("scale=" + content.transform.localScale + " turned=" + turned);
			shown.Add("playing=" + audio.isPlaying + " mute=" + audio.mute + " sprite=" + Scenes.Find("SoundButton").GetComponent<Image>().sprite.name);
			shown.Add("text=\"" + Scenes.Find("Text").GetComponent<Text>().text.Replace("\n", "|") + "\"");
		}
		Console.WriteLine(string.Join(" ", shown));
	}
}
