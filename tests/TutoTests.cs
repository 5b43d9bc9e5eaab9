/*
 * Checks the tutorial scene: its start, the print and AR buttons, and that a missing serialized
 * reference or value makes the first frame throw.
 */
using System;
using UnityEngine;
using Xunit;

public class TutoTests : JobTest
{
	[Fact]
	public void StartShowsTheTutorialAndHidesLoading()
	{
		Run("frames 1");
		Assert.True(Find("TutoCanvas").activeSelf);
		Assert.False(Find("LoadRaCanvas").activeSelf);
	}

	[Theory]
	[InlineData("TutoController", "tutoView", null, "TutoModel and TutoView must be")]
	[InlineData("TutoView", "LoadRaCanvas", null, "Il manque")]
	[InlineData("TutoModel", "_urlTag", "", "UrlTag and indexRaScene")]
	[InlineData("TutoModel", "_indexRaScene", -1, "UrlTag and indexRaScene")]
	public void AMissingReferenceOrValueStopsTheStart(string component, string field, object value, string message)
	{
		var tuto = Find("Tuto");
		object target = component == "TutoController" ? tuto.GetComponent<TutoController>()
			: component == "TutoView" ? tuto.GetComponent<TutoView>() : tuto.GetComponent<TutoModel>();
		Scenes.Set(target, field, value);
		// Start throws on the first frame; Send's DoNotWrapExceptions keeps the Exception
		// unwrapped, so its message can be matched.
		Assert.StartsWith(message, Assert.Throws<Exception>(World.Frame).Message);
	}

	[Fact]
	public void PrintButtonOpensTheMarkerUrl()
	{
		Run("frames 1", "click print");
		Assert.Equal(new[] { "OpenURL http://www.company.example/marker.pdf" }, Printed("OpenURL"));
	}

	[Fact]
	public void RaButtonShowsLoadingThenLoadsTheArScene()
	{
		// One frame after the click, the loading canvas shows and the load is asked for; the next
		// frame replaces the scene.
		Run("frames 1", "click ra", "frames 1");
		Assert.False(Find("TutoCanvas").activeSelf);
		Assert.True(Find("LoadRaCanvas").activeSelf);
		Assert.Equal(new[] { "LoadLevelAsync 1" }, Printed("LoadLevelAsync"));
		Run("frames 1");
		Assert.Null(Find("Tuto"));
		Assert.NotNull(Find("RaState"));
	}
}
