/*
 * Runs the game with a fixed seed, then plays scripted input and checks the printed log: toys
 * dropped near the tree hang at their drop points, far drops stay among the toys, and a saved
 * layout comes back when the tree is reopened.
 */
using Xunit;

public class TreeTests
{
	[Fact]
	public void ToysDragOntoTheTreeOrHomeAndSaveRestoresThemNextVisit()
	{
		Play.Run("--seed 1");
		var o = PlayOn.Run("wait 2.5", "tap Tree", "wait 3", "drag Ball 0 0", "drag Star 1 1", "drag Default -1 2", "drag Bell 20 0", "wait 0.3", "look");
		// Splitting on the sound gives one more piece than matches, so 4 means three
		// right-interaction sounds after CustomTree opened.
		Assert.Equal(4, o.Substring(o.IndexOf("scene CustomTree")).Split("sound s_rightInteract1").Length);
		Assert.Contains("TreeBig/Tree/Ball (0, 0)", o);
		Assert.Contains("TreeBig/Tree/Garland/OnTree (-1, 2)", o);
		Assert.Contains("TreeBig/Toys/Bell", o);
		// Taken off and hung again at once: the earlier fades and the return move don't undo it.
		o = PlayOn.Run("drag OnTree 20 0", "drag Default -1 2", "drag Ball 20 0", "drag Ball 0 0", "wait 1.5", "look");
		Assert.Contains("TreeBig/Tree/Garland/OnTree (-1, 2)", o);
		Assert.Contains("TreeBig/Tree/Ball (0, 0)", o);
		o = PlayOn.Run("drag Star 30 0", "wait 0.2", "tap Save", "drag Ball 3 3", "wait 3", "tap TreeButton", "wait 3", "look");
		// After Save, dragging Ball reports it as not draggable.
		Assert.Contains("no draggable Ball", o);
		Assert.Contains("scene ChooseCharacter", o);
		// Only the last CustomTree scene is checked, so these positions are the ones restored from
		// the save.
		o = o.Substring(o.LastIndexOf("scene CustomTree"));
		Assert.Contains("TreeBig/Tree/Ball (0, 0)", o);
		Assert.Contains("TreeBig/Toys/Star (7, 1.5)", o);
		Assert.Contains("TreeBig/Toys/Bell (7, 0)", o);
		Assert.Contains("TreeBig/Tree/Garland/OnTree (-1, 2)", o);
	}
}
