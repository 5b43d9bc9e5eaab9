// The host's part that Unity's scene files play: builds scene 0 (the tutorial) and scene 1 (the AR scene)
// on the stand-ins, setting the serialized fields as a scene file does.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
	public static void Start()
	{
		// Empties the world and hooks Build up as the scene loader, so a later LoadLevelAsync(1)
		// is built by BuildRa at the start of the next frame.
		World.Clear();
		World.sceneLoader = Build;
		Build(0);
	}

	/// <summary>
	/// First object with that name, active or not, or null when there is none.
	/// </summary>
	public static GameObject Find(string name) => World.objects.Find(o => o.name == name);

	static void Build(int index)
	{
		// Every index other than 0 builds the AR scene.
		if (index == 0) BuildTuto();
		else BuildRa();
	}

	static void BuildTuto()
	{
		var tuto = new GameObject("Tuto");
		Set(tuto.AddComponent<TutoModel>(), "_urlTag", "http://www.company.example/marker.pdf", "_indexRaScene", 1);
		var view = tuto.AddComponent<TutoView>();
		Set(view, "PrintButton", New("PrintButton").AddComponent<Button>(), "RaButton", New("RaButton").AddComponent<Button>(),
			"TutoCanvas", New("TutoCanvas"), "LoadRaCanvas", New("LoadRaCanvas"));
		Set(tuto.AddComponent<TutoController>(), "tutoModel", tuto.GetComponent<TutoModel>(), "tutoView", view);
	}

	static void BuildRa()
	{
		var target = New("ImageTarget");
		target.AddComponent<TrackableBehaviour>();
		var handler = target.AddComponent<CustomDefaultTrackableEventHandler>();

		// Content and the canvas start inactive, so OnEnable is not sent when their components are
		// added; the canvas also starts fully transparent.
		var content = New("Content", 3.5f, 3f, false);
		content.AddComponent<RaViewerObject>().distance = 0.5f;
		var canvas = New("Canvas", 0, 0, false);
		canvas.AddComponent<CanvasGroup>().alpha = 0;
		var audio = New("Audio").AddComponent<AudioSource>();
		audio.Play();
		var soundButton = New("SoundButton");
		var raState = New("RaState").AddComponent<RaState>();
		Set(raState, "zoomToolbarBackground", New("ZoomHighlight", 0, 0, false).AddComponent<Image>(),
			"rotateToolbarBackground", New("RotateHighlight", 0, 0, false).AddComponent<Image>(),
			"_raScene", content, "RAScene", content, "CanvasGameObject", canvas, "Canvas", canvas.GetComponent<CanvasGroup>(),
			"text", New("Text").AddComponent<Text>(), "_audioSource", audio, "durationFade", 0.5f,
			"mediaPlayerCtrl", New("Video").AddComponent<MediaPlayerCtrl>(),
			"SoundActive", new Sprite { name = "SoundActive" }, "SoundInactif", new Sprite { name = "SoundInactif" },
			"ImageButton", soundButton.AddComponent<Image>(), "SoundButton", soundButton.AddComponent<Button>());
		Set(New("AppStateManager").AddComponent<AppStateManager>(), "trackableEventHandler", handler, "appState", raState);

		var camera = New("Camera");
		// Rays start at z -10, in front of the buttons at z 0, since the raycast only hits objects
		// whose z is at least the ray's.
		camera.transform.position = new Vector3(0, 0, -10);
		Set(New("SocialButtonManager").AddComponent<SocialButtonManager>(), "_camera", camera.AddComponent<Camera>(),
			"phone", "0102030405", "email", "contact@company.example");
		var tags = new[] { "Phone", "Email", "Linkedin", "Website", "Gmap", "Viadeo" };
		for (int i = 0; i < tags.Length; i++) {
			// Button i sits at world (i + 1, 1), which the camera maps from screen point (100(i +
			// 1), 100); its 0.158 scale makes a hit box about 16 pixels wide.
			var button = New(tags[i] + "Button", i + 1, 1);
			button.tag = tags[i];
			button.transform.localScale = new Vector3(0.158f, 0.158f, 1);
			button.AddComponent<BoxCollider>();
		}
		// The logo has a collider but keeps the Untagged tag; screen point (350, 200) hits it.
		New("Logo", 3.5f, 2).AddComponent<BoxCollider>();
	}

	static GameObject New(string name, float x = 0, float y = 0, bool active = true)
	{
		var gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>Sets serialized fields, public or private, from name and value pairs.</summary>
	public static void Set(object target, params object[] namesAndValues)
	{
		// Reads the array as name and value pairs; an unknown name makes GetField return null and
		// SetValue throw, and an odd count throws on the missing value.
		for (int i = 0; i < namesAndValues.Length; i += 2)
			target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.SetValue(target, namesAndValues[i + 1]);
	}
}
