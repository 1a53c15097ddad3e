/*
 * Drives a fresh game through the host with typed commands and checks what the escape key does in
 * each state. The same key does nothing while a scene loads, closes the topmost popup when one is
 * open, acts as Back in a sub-scene and opens the close-app dialog on MainMenu. The second class
 * checks that dialog: only one copy at a time, No lets it come back, and Yes or Dismiss quits.
 */
using UnityEngine;
using Xunit;

public class BackKeyTests
{
	[Fact]
	public void BackKeyClosesThePopupThenTapsBackThenAsksToCloseTheAppButNotWhileLoading()
	{
		Play.Run("--seed 1", "wait 2.5", "tap Play", "wait 0.5");
		// Half a second after Play the next scene is still loading, so escape must not produce the
		// tap sound s_rightInteract1 that a real button press plays.
		Assert.DoesNotContain("s_rightInteract1", PlayOn.Run("key escape"));
		// After the load, tap Unlock opens a popup (BuyShelves, as checked below) and plays that
		// sound, which shows the scene takes input again.
		Assert.Contains("s_rightInteract1", PlayOn.Run("wait 1", "tap Unlock", "wait 0.5"));
		// Escape closes only the popup: the popup is gone and no scene line is printed, so the
		// scene itself stayed.
		var closed = PlayOn.Run("key escape", "wait 0.5", "look");
		Assert.DoesNotContain("BuyShelves", closed);
		Assert.DoesNotContain("scene", closed);
		// With no popup left, escape acts as Back and MainMenu loads within 1.5 s.
		Assert.Contains("scene MainMenu", PlayOn.Run("key escape", "wait 1.5"));
		Assert.Contains("dialog: Attention | Do you want to leave the game?", PlayOn.Run("key escape"));
	}

	[Fact]
	public void BackKeyClosesStackedPopupsTopFirstBeforeTheCloseAppDialog()
	{
		// FullVersion is opened on top of ChooseLanguage; each 0.4 s wait lets a popup finish
		// opening before the next tap.
		Play.Run("--seed 1", "wait 2.5", "tap Language", "wait 0.4", "tap FullVersion", "wait 0.4");
		var first = PlayOn.Run("key escape", "wait 0.3", "look");
		Assert.DoesNotContain("FullVersion(Clone)", first);
		Assert.Contains("ChooseLanguage(Clone)", first);
		var second = PlayOn.Run("key escape", "wait 0.3", "look");
		Assert.DoesNotContain("ChooseLanguage(Clone)", second);
		Assert.DoesNotContain("dialog", second);
		// Only once both popups are closed does escape reach the close-app dialog.
		Assert.Contains("dialog", PlayOn.Run("key escape"));
	}

	[Fact]
	public void BackKeyIsIgnoredByTheOldSceneDuringAFadeAndByTheNewSceneUntilTheScreenHides()
	{
		// Tree then Save starts a fading load into ChooseCharacter, and 0.1 s later the old scene
		// is still fading out.
		Play.Run("--seed 1", "wait 2.5", "tap Tree", "wait 1.5", "tap Save", "wait 0.1");
		Assert.DoesNotContain("s_rightInteract1", PlayOn.Run("key escape"));
		// At 0.7 s the new scene may be loaded, but escape is still ignored while the load screen
		// covers it.
		Assert.DoesNotContain("s_rightInteract1", PlayOn.Run("wait 0.6", "key escape"));
		Assert.Contains("scene MainMenu", PlayOn.Run("wait 1.6", "key escape", "wait 1.5"));
	}
}

public class BackCloseAppTests
{
	[Fact]
	public void CloseAppAsksOnceAtATimeNoLetsItAskAgainYesQuits()
	{
		// The second CloseApp tap lands while the first dialog is open, so only two dialogs print:
		// the first one and the one after No.
		var o = Play.Run("--seed 1", "wait 2.5", "tap CloseApp", "tap CloseApp", "press No", "tap CloseApp", "press Yes");
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(o, @"dialog: Attention \| Do you want to leave the game\? \| \[Yes\] \[No\]").Count);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(o, "quit"));
		Assert.EndsWith("quit", o.TrimEnd());
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void CloseAppDialogSpeaksTheCurrentLanguageAndDismissingItQuits()
	{
		var o = Play.Run("--seed 1", "wait 2.5", "tap Language", "wait 0.4", "tap Russian", "key escape", "wait 0.3", "tap CloseApp");
		Assert.Contains("dialog: Внимание | Вы хотите выйти из игры? | [Да] [Нет]", o);
		Assert.False(EngineHost.QuitRequested);
		// Dismissing the dialog without a button counts as leaving, the same as Yes.
		MobileSystemDialog.Current.Dismiss();
		Assert.True(EngineHost.QuitRequested);
	}
}
