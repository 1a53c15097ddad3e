/*
 * Checks screen changes and screen fitting from the host's printout. A tap plays its sound and the
 * load screen shows a character picture and a tip; a fading load shows the picture's alpha rising,
 * the scene loading behind it, then the alpha falling. The fitting tests pick backgrounds and tree
 * sizes by resolution and check DeviceAspectRatio and the pulsing scale of menu buttons.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreenChangeTests
{
	[Fact]
	public void TapPlaysItsSoundShowsTheLoadScreenWithANewCharacterAndATipThenLoadsTheScene()
	{
		var o = Play.Run("--seed 1", "wait 2.5", "tap Play", "look", "wait 1.2", "look");
		// Any number of stop sound lines may come between the tap sound and the scene load.
		Assert.Matches(@"sound s_rightInteract1\r?\n(stop sound \w+\r?\n)*scene ChooseCharacter", o);
		var character = Regex.Match(o, @"LoadScreen/Character .*? sprite (\w+)").Groups[1].Value;
		Assert.StartsWith("load_", character);
		Assert.NotEqual("load_Kompot", character);
		Assert.Matches(@"LoadscreenCamera\(Clone\)/Tip .* text ""Tip: ", o);
		// The load screen printed once shows that the Play tap used no fade.
		Assert.Single(Regex.Matches(o, "LoadScreen/Character"));
	}

	[Fact]
	public void FadeLoadFadesTheScreenInLoadsBehindItThenFadesOut()
	{
		// Looks come 0.2, 0.6, 1.8 and 2.2 s after Save, so the first ones fall before the scene
		// loads.
		var o = Play.Run("--seed 1", "wait 2.5", "tap Tree", "wait 1.5", "tap Save", "wait 0.2", "look", "wait 0.4", "look", "wait 1.2", "look", "wait 0.4", "look");
		var early = o.Substring(0, o.IndexOf("scene ChooseCharacter"));
		// Parsed with the invariant culture so the dot decimal reads the same on any machine.
		var alpha = float.Parse(Regex.Match(early, @"LoadScreen/Character .* alpha ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(alpha, 0.05f, 0.95f);
		var shown = o.Substring(o.IndexOf("scene ChooseCharacter"));
		// After the load the picture prints once with no alpha and once with an alpha of at least
		// 0.1 as it fades out.
		Assert.Matches(@"LoadScreen/Character \(.*?\) sprite \w+\r?\n", shown);
		Assert.Matches(@"LoadScreen/Character .* alpha 0\.[1-9]", shown);
		Assert.Equal(2, Regex.Matches(shown, "LoadScreen/Character").Count);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void LoadScreenNeverShowsTheSameCharacterTwiceInARowAndPicksRandomTips(int seed)
	{
		var c = new List<string> { "wait 2.5" };
		for (int i = 0; i < 4; i++)
			c.AddRange(new[] { "tap Play", "look", "wait 1.5", "tap Back", "look", "wait 1.5" });
		var o = Play.Run("--seed " + seed, c.ToArray());
		// load_Kompot is prepended as the picture before the first load, so the first one shown
		// must differ from it; four rounds of two looks plus it make 9.
		var shown = Regex.Matches(o, @"LoadScreen/Character .*? sprite (\w+)").Select(m => m.Groups[1].Value).Prepend("load_Kompot").ToList();
		Assert.Equal(9, shown.Count);
		// More than one distinct tip across all the loads shows that tips are not fixed.
		Assert.True(Regex.Matches(o, @"/Tip .*? text ""(.*)""").Select(m => m.Groups[1].Value).Distinct().Count() > 1);
		for (int i = 1; i < shown.Count; i++)
			Assert.NotEqual(shown[i - 1], shown[i]);
	}
}

public class ScreenFitTests
{
	[Theory]
	[InlineData("1024x768", "Background4x3", "TreeSmall")]
	[InlineData("1440x960", "BackgroundWide", "TreeSmall")]
	[InlineData("1920x1080", "BackgroundWide", "TreeBig")]
	public void ScreenRatioPicksTheMenuBackgroundAndTheTreeSize(string screen, string background, string tree)
	{
		// The screen option sets the resolution, e.g. 1024x768 (about 1.33) gets Background4x3,
		// 1440x960 (1.5) a wide one but the small tree, and 1920x1080 (about 1.78) the big tree.
		var o = Play.Run("--seed 1 --screen " + screen, "wait 2.5", "look", "tap Tree", "wait 1.5", "look");
		Assert.Equal("MainMenu/" + background, Regex.Match(o, @"MainMenu/Background\w+").Value);
		Assert.Single(Regex.Matches(o, @"MainMenu/Background\w+"));
		Assert.Equal("CustomTree/" + tree, Regex.Match(o, @"CustomTree/Tree\w+").Value);
		Assert.Single(Regex.Matches(o, @"CustomTree/Tree\w+/Tree "));
	}

	[Theory]
	[InlineData(1120, 800, DeviceAspectRatio.ratio_4x3)]
	[InlineData(768, 1024, DeviceAspectRatio.ratio_4x3)]
	[InlineData(1130, 800, DeviceAspectRatio.ratio_3x2)]
	[InlineData(1550, 1000, DeviceAspectRatio.ratio_3x2)]
	[InlineData(1560, 1000, DeviceAspectRatio.ratio_other)]
	public void AspectRatioIsFourThirdsUpTo1_4ThreeHalvesUpTo1_55WhicheverWayTheScreenTurns(int w, int h, DeviceAspectRatio expected)
	{
		EngineHost.Reset();
		// The ratio is long side over short side: 1120x800 gives 1.4, still 4x3; 1130x800 gives
		// 1.41, 3x2; 1550x1000 gives 1.55, 3x2; 1560x1000 gives 1.56, other; portrait 768x1024
		// counts as 1.33.
		Screen.SetResolution(w, h, false);
		Assert.Equal(expected, DeviceInfo.DeviceAspectRatio);
	}

	[Fact]
	public void MenuButtonsKeepPulsingBetweenOneAndOnePointOne()
	{
		var o = Play.Run("--seed 1", "wait 2.5", "look", "wait 0.35", "look", "wait 0.35", "look", "wait 0.35", "look");
		foreach (var button in new[] { "Play", "Rate" })
		{
			// A line with no scale means scale 1; four looks 0.35 s apart must all lie in 1 to 1.1
			// and spread more than 0.03.
			var scales = Regex.Matches(o, "MainMenu/" + button + @" .*?btn_\w+( scale ([\d.]+))?\r?\n")
				.Select(m => m.Groups[2].Success ? float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) : 1f).ToList();
			Assert.Equal(4, scales.Count);
			Assert.All(scales, s => Assert.InRange(s, 1f, 1.1f));
			Assert.True(scales.Max() - scales.Min() > 0.03f, button + " does not pulse");
		}
	}
}
