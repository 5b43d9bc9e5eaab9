/*
 * Drives the AR scene after the tutorial's AR button has loaded it. It feeds marker status,
 * fingers and toolbar drags through Program's commands, then reads the content, canvas, audio,
 * printed video calls and text. After "track", forty frames are given before checking.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RaTests : JobTest
{
	/// <summary>
	/// Every test here begins in the AR scene, with the tutorial's first frames already run.
	/// </summary>
	public RaTests() => GoToRa();

	static Transform Content => Find("Content").transform;
	static AudioSource Audio => Find("Audio").GetComponent<AudioSource>();
	static float Alpha => Find("Canvas").GetComponent<CanvasGroup>().alpha;
	static RaState Ra => Find("RaState").GetComponent<RaState>();
	static string Text => Find("Text").GetComponent<Text>().text;

	[Theory]
	[InlineData("DETECTED")]
	[InlineData("TRACKED")]
	[InlineData("EXTENDED_TRACKED")]
	public void EachFoundStatusEntersAndNotFoundExits(string status)
	{
		Run("track " + status, "frames 40");
		Assert.True(Find("Content").activeSelf);
		Run("track NOT_FOUND", "frames 40");
		Assert.False(Find("Content").activeSelf);
	}

	[Fact]
	public void FoundShowsTheContentPlaysAndFadesTheCanvasIn()
	{
		// Paused first, so playing afterwards shows that entering starts the audio again.
		Audio.Pause();
		Run("track TRACKED", "frames 40");
		Assert.True(Find("Content").activeSelf);
		Assert.True(Find("Canvas").activeSelf);
		Assert.Equal(1f, Alpha);
		Assert.True(Audio.isPlaying);
		Assert.Equal(new[] { "video play" }, Printed("video"));
		Assert.Equal("enter ra\n", Text);
	}

	[Fact]
	public void LostHidesTheContentAndFadesTheCanvasOutOnce()
	{
		// Five frames into the exit the content is hidden, but the canvas fade is still part way.
		Run("track TRACKED", "frames 40", "track NOT_FOUND", "frames 5");
		Assert.False(Find("Content").activeSelf);
		Assert.False(Audio.isPlaying);
		Assert.True(Find("Canvas").activeSelf && Alpha > 0 && Alpha < 1);
		// A second NOT_FOUND repeats the state and changes nothing, so the video stops only once.
		Run("frames 40", "track NOT_FOUND", "frames 40");
		Assert.False(Find("Canvas").activeSelf);
		Assert.Equal(0f, Alpha);
		Assert.Equal(new[] { "video play", "video stop" }, Printed("video"));
		Assert.Equal("enter ra\nexit ra\n", Text);
	}

	[Fact]
	public void ALostDuringTheFadeInWaitsForIt()
	{
		// Lost comes five frames into the entry, so the exit waits: no stop yet and the content
		// still shown.
		Run("track TRACKED", "frames 5", "track NOT_FOUND", "frames 5");
		Assert.Equal(new[] { "video play" }, Printed("video"));
		Assert.True(Find("Content").activeSelf);
		Run("frames 60");
		Assert.Equal(new[] { "video play", "video stop" }, Printed("video"));
		Assert.False(Find("Canvas").activeSelf);
		Assert.Equal(0f, Alpha);
	}

	[Fact]
	public void ZoomToolbarScalesTheModelWithinMinAndMax()
	{
		var pointer = new PointerEventData();
		Run("track TRACKED", "frames 40");
		Ra.OnBeginDragZoom(pointer);
		Assert.True(Find("ZoomHighlight").activeSelf);
		Assert.False(SocialButtonManager.Instance.CanInteract);
		// Tapping the phone button while the zoom toolbar is held opens nothing.
		Run("tap 100 100", "frames 50");
		Assert.Empty(Printed("OpenURL"));
		Ra.OnEndDragZoom(pointer);
		Assert.False(Find("ZoomHighlight").activeSelf);
		Assert.True(SocialButtonManager.Instance.CanInteract);
		// Two upward drags of 10 grow the model part way; drags of 1000 reach the top of 1, and
		// -1000 the bottom of 0.02.
		Run("zoom 10 10", "frames 40");
		Assert.InRange(Content.localScale.x, 0.55f, 0.99f);
		Run("zoom 1000 1000", "frames 200");
		Assert.Equal(1f, Content.localScale.x, 3);
		Run("zoom -1000", "frames 200");
		Assert.Equal(0.02f, Content.localScale.y, 3);
	}

	[Fact]
	public void RotateToolbarTurnsTheModel()
	{
		var pointer = new PointerEventData();
		Run("track TRACKED", "frames 40");
		Ra.OnBeginDragRotation(pointer);
		Assert.True(Find("RotateHighlight").activeSelf);
		Ra.OnEndDragRotation(pointer);
		Assert.False(Find("RotateHighlight").activeSelf);
		// Drags of 20 and 40 add up to 60 degrees about the up axis, which itself stays put.
		Run("rotate 20 40", "frames 200");
		Assert.Equal(60f, Vector3.Angle(Vector3.right, Content.right), 1);
		Assert.Equal(0f, Vector3.Angle(Vector3.up, Content.up), 1);
	}

	[Fact]
	public void OneFingerDragTurnsTheModelOnBothAxesAtMostFiveDegreesAMove()
	{
		// Expected: the 1000 pixel sideways move turns only 5 degrees about y, and the -8 vertical
		// move turns -2 about x.
		Run("track TRACKED", "frames 40", "drag 1000 -8", "frames 200");
		var expected = Quaternion.Euler(-2, 5, 0);
		Assert.Equal(0f, Vector3.Angle(expected * Vector3.right, Content.right), 1);
		Assert.Equal(0f, Vector3.Angle(expected * Vector3.up, Content.up), 1);
	}

	[Fact]
	public void SpreadingGrowsAndPinchingShrinksTheModel()
	{
		// The second finger moves out from 100 to 300 pixels from the first, then back from 200 to
		// 100.
		Run("track TRACKED", "frames 40", "pinch 100 200 300", "frames 40");
		var grown = Content.localScale.x;
		Assert.True(grown > 0.55f);
		Run("pinch 200 100", "frames 40");
		var shrunk = Content.localScale.x;
		Assert.True(shrunk < grown - 0.03f);
		// Only the first finger moves, spreading from 100 to 300.
		Program.Touches(new Touch { position = new Vector2(-200, 0), phase = TouchPhase.Moved },
			new Touch { fingerId = 1, position = new Vector2(100, 0), phase = TouchPhase.Stationary });
		Run("frames 40");
		Assert.True(Content.localScale.x > shrunk + 0.01f);
	}

	[Fact]
	public void SoundButtonFlipsMuteAndStartsStoppedPlayback()
	{
		var image = Find("SoundButton").GetComponent<Image>();
		Assert.Equal("SoundActive", image.sprite.name);
		Run("click sound");
		Assert.True(Audio.mute);
		Assert.Equal("SoundInactif", image.sprite.name);
		Audio.Pause();
		Run("click sound");
		Assert.False(Audio.mute);
		Assert.True(Audio.isPlaying);
		Assert.Equal("SoundActive", image.sprite.name);
	}
}
