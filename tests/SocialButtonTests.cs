/*
 * Taps the six social buttons in the AR scene through Program's tap command, then checks the URLs
 * printed and the buttons' press animation on localScale.z.
 */
using UnityEngine;
using Xunit;

public class SocialButtonTests : JobTest
{
	public SocialButtonTests() => GoToRa();

	static readonly string[] Buttons = { "PhoneButton", "EmailButton", "LinkedinButton", "WebsiteButton", "GmapButton", "ViadeoButton" };

	[Fact]
	public void ATapPressesTheButtonThenOpensItsUrl()
	{
		for (int i = 0; i < Buttons.Length; i++) {
			// Tap i lands on button i; twenty frames in, it is pressed flat, and thirty more let
			// it finish.
			Run("tap " + (100 * (i + 1)) + " 100", "frames 20");
			Assert.True(Find(Buttons[i]).transform.localScale.z < 0.3f);
			Run("frames 30");
		}
		Run("tap 100 100", "frames 50");
		Assert.Equal(new[] {
			"OpenURL tel://0102030405",
			"OpenURL mailto:contact@company.example",
			"OpenURL https://fr.linkedin.com/pub/jean-dupont/00/000/000",
			"OpenURL http://www.company.example",
			"OpenURL https://goo.gl/maps/ExampleMapLink",
			"OpenURL http://fr.viadeo.com/fr/profile/jean.dupont",
			"OpenURL tel://0102030405" }, Printed("OpenURL"));
		foreach (var button in Buttons)
			Assert.Equal(1f, Find(button).transform.localScale.z);
	}

	[Fact]
	public void ATapDuringAnAnimationIsIgnored()
	{
		// The email tap comes five frames into the phone animation.
		Run("tap 100 100", "frames 5", "tap 200 100", "frames 60");
		Assert.Equal(new[] { "OpenURL tel://0102030405" }, Printed("OpenURL"));
		Assert.Equal(1f, Find("PhoneButton").transform.localScale.z);
		Assert.Equal(1f, Find("EmailButton").transform.localScale.z);
	}

	[Fact]
	public void ATapOnNothingOnAnUntaggedObjectOrWithTwoFingersOpensNothing()
	{
		// The first tap misses every box, and the second hits the untagged logo.
		Run("tap 900 900", "tap 350 200", "frames 50");
		var ended = new Touch { position = new Vector2(100, 100), phase = TouchPhase.Ended };
		Program.Touches(ended, ended);
		Run("frames 50");
		Assert.Empty(Printed("OpenURL"));
	}
}
