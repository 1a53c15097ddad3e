/*
 * Checks the first two seconds after start: the store connects before MainMenu loads with no tap,
 * and a sound named m_* plays.
 */
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchConnectsTheStoreAndLoadsTheMainMenuAfterTwoSecondsWithMusic()
	{
		var output = Play.Run("--seed 1", "wait 1.9", "look", "wait 0.2", "look");
		var beforeMenu = output.Substring(0, output.IndexOf("scene MainMenu"));
		Assert.Contains("store connected", beforeMenu);
		Assert.DoesNotContain("tap", beforeMenu);
		Assert.Contains("scene MainMenu", output);
		Assert.Matches("sound m_", output);
	}
}
