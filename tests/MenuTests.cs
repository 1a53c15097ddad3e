/*
 * Runs menu buttons and checks what they print: opened links, analytics, dialogs, popups and
 * relabelled texts. Offline, Feedback and OtherApps show a dialog and open nothing. The language
 * and input tests tap popups and the name field, then read labels and TextMeshProInput change
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void RateFeedbackAndOtherAppsOpenTheirUrls()
	{
		var o = Play.Run("--seed 1", "wait 2.5", "tap Rate", "tap Feedback", "tap OtherApps");
		Assert.Contains("open url " + ServicesIds.VotingURL, o);
		// Tapping Rate turns voting off, so the vote popup is not offered again.
		Assert.False(SingletonMonoBehaviour<RateController>.Instance.IsVotingAvailibale.Value);
		// The Feedback mail has its URL-encoded subject and a body carrying the platform and the
		// current language.
		Assert.Matches(@"open url mailto:support@studio\.example\?subject=Feedback%20%28Android%29&body=\S*Platform%3A%20Android\S*Language%3A%20en", o);
		// The analytics event is logged on the line right before the developer page opens.
		Assert.Matches(@"analytics tap_other_games\r?\nopen url https://play\.google\.com/store/apps/dev\?id=", o);
	}

	[Fact]
	public void WithoutAConnectionFeedbackAndOtherAppsShowTheLostConnectionMessageInstead()
	{
		Play.Run("--seed 1", "wait 2.5");
		// Connectivity is cut after the launch, so only the later taps see it.
		Application.internetReachability = NetworkReachability.NotReachable;
		// Press OK closes the first dialog so the second tap can raise a new one; the button must
		// be found, as checked below.
		var o = PlayOn.Run("tap Feedback", "press OK", "tap OtherApps");
		Assert.Equal(2, Regex.Matches(o, @"dialog: Attention \| No internet connection\. Please connect and try again\. \| \[OK\]").Count);
		Assert.DoesNotContain("no dialog button", o);
		Assert.DoesNotContain("open url", o);
		Assert.DoesNotContain("analytics", o);
	}

	[Fact]
	public void PushRequestIsNeverOfferedSoTheVotePopupComesWhenBothAreDue()
	{
		Play.Run("--seed 1", "wait 2.5", "tap Play", "wait 1.5");
		// Two shopping cycles make the vote due, and CheckFeedbackOrRate is then called directly
		// on the scene's controller.
		GameSettings.CompleteShoppingCycles = 2;
		Host.Find("Controller").GetComponent<ChooseCharacterController>().CheckFeedbackOrRate(true);
		var vote = PlayOn.Run("wait 0.5", "look");
		Assert.Contains("PopupCamera(Clone)/Vote(Clone)", vote);
		Assert.Contains("sound v_d_rateUs1", vote);
		Assert.Equal(2, GameSettings.LastVoteShowShoppingCycle);
		// Escape closes the vote popup, and the Win popup follows instead of any push request.
		var win = PlayOn.Run("key escape", "wait 0.5", "look");
		Assert.Contains("PopupCamera(Clone)/Win(Clone)", win);
		Assert.DoesNotContain("Push(Clone)", vote + win);
	}
}

public class LanguageTests
{
	[Fact]
	public void LanguageTapRelabelsTheMenuAndTheLoadScreenTipAndPlaysAGoodChoiceLine()
	{
		var o = Play.Run("--seed 1", "wait 2.5", "tap Language", "wait 0.4", "tap Russian", "look", "key escape", "wait 0.3", "tap Play", "look");
		Assert.Contains("language ru", o);
		// The good-choice line is one of three names and is followed directly by a newline.
		Assert.Matches(@"sound v_d_(goodChoice1|goodChoice2|wellDone4)\r?\n", o);
		Assert.Contains("MainMenu/Title (0, 4) text \"Супермаркет\"", o);
		Assert.Contains("MainMenu/Play/Label (0, -1) text \"Играть\"", o);
		Assert.Contains("ChooseLanguage(Clone)/Title (0, 3) text \"Язык\"", o);
		Assert.Matches(@"LoadscreenCamera\(Clone\)/Tip .* text ""Совет: ", o);
	}

	[Fact]
	public void GoodChoiceLineNeverRepeatsTwiceInARow()
	{
		var c = new List<string> { "wait 2.5", "tap Language", "wait 0.4" };
		c.AddRange(Enumerable.Repeat("tap Russian", 12));
		// Twelve Russian taps each play a line, and over all twelve exactly three names occur,
		// never the same one twice in a row.
		var lines = Regex.Matches(Play.Run("--seed 1", c.ToArray()), @"sound (v_d_\w+)").Select(m => m.Groups[1].Value).ToList();
		Assert.Equal(12, lines.Count);
		Assert.Equal(3, lines.Distinct().Count());
		for (int i = 1; i < lines.Count; i++)
			Assert.NotEqual(lines[i - 1], lines[i]);
	}
}

public class InputTests
{
	[Fact]
	public void TapOpensTheKeyboardAndTypedTextReplacesThePlaceholder()
	{
		var o = Play.Run("--seed 1", "wait 2.5", "tap Name", "type Anna", "look");
		Assert.Contains("MainMenu/Name/Text (0, 2) text \"Anna\"", o);
		Assert.DoesNotContain("Placeholder", o);
		Assert.DoesNotContain("no keyboard", o);
	}

	[Fact]
	public void TextChangedFiresOncePerChangeFromCodeOrKeyboard()
	{
		Play.Run("--seed 1", "wait 2.5");
		var input = Host.Find("Name").GetComponent<TextMeshProInput>();
		var seen = new List<string>();
		input.OnTextChanged += seen.Add;
		// Setting the same text twice fires one change event; a non-empty text removes the
		// placeholder.
		input.Text = "Bo";
		input.Text = "Bo";
		PlayOn.Run("wait 0.1");
		Assert.Equal(new[] { "Bo" }, seen);
		Assert.Null(Host.Find("Name/Placeholder"));
		// The second "type Bob" changes nothing and fires nothing; typing an empty text fires ""
		// and brings the placeholder back.
		PlayOn.Run("tap Name", "type Bob", "wait 0.1", "type Bob", "tap Name", "type ", "wait 0.1");
		Assert.Equal(new[] { "Bo", "Bob", "" }, seen);
		Assert.NotNull(Host.Find("Name/Placeholder"));
	}
}
