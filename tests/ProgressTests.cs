/*
 * Checks game progress: the end of a cycle and what follows, when the vote popup is due, and how a
 * new random cycle is drawn. The first test saves a cycle, plays it through the walk-out, unlock,
 * vote and win popups, then reads the new cycle from prefs. The others build their objects
 * directly: a VotePopupRequestChecker after a host reset, or the cycle holder from the Zenject
 * container.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Zenject;
using static CharacterID;
using S = CycleCharacterConfigState;

public class ProgressTests
{
	[Fact]
	public void LastShopperOfACycleUnlocksAShelfThenVoteThenWinThenNextCycle()
	{
		Play.Run("--seed 1");
		// Cycle 1 owes an unlock, its first shopper has just finished and the last one paid and
		// left, so this walk-out ends the cycle.
		ChooseRun.Save(1, true, (Pirozhok, S.JustCompleted), (Pryanik, S.Completed), (Vafelka, S.Completed), (Kompot, S.PaidMoveOutFromStore));
		GameSettings.CompleteGameplayCycles = 1;
		// Two shopping cycles with no vote shown yet make the vote due, as in the theory below.
		GameSettings.CompleteShoppingCycles = 2;
		var o = PlayOn.Run("wait 2.5", "tap Play", "wait 13", "look");
		Assert.Contains("sound s_doorOpen1", o);
		Assert.Contains("UnlockNewShelf(Clone)", o);
		// The new shelf still shows its lock while the unlock popup is open; closing the popup
		// removes it.
		Assert.Contains("CannedFood/Lock", o);
		o = PlayOn.Run("tap Close", "wait 2", "look");
		Assert.DoesNotContain("CannedFood/Lock", o);
		Assert.Contains("PopupCamera(Clone)/Vote(Clone)", o);
		Assert.DoesNotContain("Win(Clone)", o);
		o = PlayOn.Run("tap Close", "wait 4", "look");
		Assert.Contains("PopupCamera(Clone)/Win(Clone)", o);
		Assert.Contains("animation Miu plays miumiumiu", o);
		o = PlayOn.Run("tap Close", "wait 3");
		Assert.Contains("scene ChooseCharacter", o);
		Assert.Equal(2, GameSettings.CompleteGameplayCycles);
		Assert.Equal(2, GameSettings.LastVoteShowShoppingCycle);
		// The next cycle is number 2 and holds Bublik alone.
		Assert.Equal(2, ChooseRun.Saved.CycleNumber);
		Assert.Equal(Bublik, ChooseRun.Saved.CycleCharactersConfig.Single().Character);
	}

	[Theory]
	[InlineData(1, 0, false, false)]
	[InlineData(2, 0, false, true)]
	[InlineData(2, 2, false, false)]
	[InlineData(3, 2, false, false)]
	[InlineData(6, 2, false, true)]
	[InlineData(6, 6, false, false)]
	[InlineData(2, 0, true, false)]
	public void VoteIsOfferedAtTwoAndSixShoppingCyclesOnceEach(int cycles, int shownAt, bool done, bool offered)
	{
		// Only settings are set; no game runs, and the checker reads them when RequestAvailable is
		// asked.
		EngineHost.Reset();
		GameSettings.CompleteShoppingCycles = cycles;
		// Rows trace the rule: at 2 cycles with none shown it is offered; at 3 with the vote last
		// shown at 2 it is not; at 6 with it last shown at 2 it is again; a successful vote stops
		// it for good.
		GameSettings.LastVoteShowShoppingCycle = shownAt;
		var v = new VotePopupRequestChecker();
		if (done) v.VoteRequestSuccess = true;
		Assert.Equal(offered, v.RequestAvailable);
	}

	[Theory]
	[InlineData("Shurup Bublik Korzik", 3)]
	[InlineData("Pirozhok Pryanik Vafelka Zefirka Kompot", 2)]
	public void RandomCycleHasOneFreeUpToThreeAdsOneInAppNoneFromTheLast(string current, int ads)
	{
		var cur = current.Split(' ').Select(Enum.Parse<CharacterID>).ToList();
		for (int seed = 1; seed <= 5; seed++)
		{
			// Each seed starts a new host, so five different draws are checked.
			Play.Run("--seed " + seed);
			ChooseRun.Save(3, false, cur.Select(c => (c, S.Completed)).ToArray());
			GameSettings.CompleteGameplayCycles = 4;
			var h = ProjectContext.Container.Resolve<CycleCharacterConfigHolder>();
			// RefreshCycle turns the finished cycle 3 into a new cycle without a tap.
			h.RefreshCycle();
			var next = h.CurrentGameplayCycle.CycleCharactersConfig.Select(c => c.Character).ToList();
			var configs = ProjectContext.Container.Resolve<CharacterConfigHolder>().CharactersConfigs;
			var st = next.Select(c => configs.Find(x => x.Character == c).BaseStatus).ToList();
			Assert.Equal(CharacterStatus.Free, st[0]);
			Assert.Equal(CharacterStatus.InApp, st.Last());
			Assert.Equal(ads, st.Count(s => s == CharacterStatus.Ads));
			// All shoppers differ, Free first, InApp last and the Ads between: three Ads make five
			// after a three-shopper cycle, two make four after a five-shopper cycle.
			Assert.Equal(ads + 2, next.Distinct().Count());
			Assert.Empty(next.Intersect(cur));
		}
	}
}
