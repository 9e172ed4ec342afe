/*
 * Covers the game-over offers and the unlock notice. Most tests end a run through CrashWithOffer,
 * which seeds the engine's random numbers so that game over picks the wanted offer. Reload counts
 * as one more scene load, which advances the counters that pace the ad and video offers.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OfferTests : GameTest
{
    [Fact]
    public void ContinueCostsTheFirstDigitWithZerosAndKeepsTheScore()
    {
        Start();
        Run("click startButton", "score 347");
        CrashWithOffer(0);
        // 347 points cost 300, which is the first digit followed by zeros.
        Assert.Equal("300", Shown("continueMoneyText"));

        // Without coins the press opens the quick shop and the run stays stopped. After 350 coins
        // are added it takes 300, leaves 50 and resumes at the same score.
        Run("click continueButton");
        Assert.NotNull(Shown("quickShop"));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.MONEY));
        Assert.Equal(GameState.NONE, Game.GetGameState());

        Run("coin 350", "click continueButton");
        Assert.Null(Shown("quickShop"));
        Assert.Equal(50, PlayerPrefs.GetInt(Constants.MONEY));
        Assert.Equal(GameState.INIT, Game.GetGameState());
        Assert.Equal("347", Shown("scoreText"));
    }

    [Fact]
    public void NoContinueUnderARawScoreOfTen()
    {
        PlayerPrefs.SetInt(Constants.FIRST_PLAY, 1);
        PlayerPrefs.SetFloat(Constants.MULTIPLIER, 2f);
        Start();
        Run("click startButton", "score 9");
        // A multiplier of 2 lifts the shown score above 10, yet no continue is offered, because
        // the raw 9 points decide.
        CrashWithOffer(0);
        Assert.Null(Shown("continueButton"));
    }

    [Theory]
    [InlineData(0, 0, true, 1)]
    [InlineData(3, 0, false, 0)]
    [InlineData(0, 1, false, 0)]
    public void InterstitialLoadsOnceInFourLoadsAndNeverWithAdsRemoved(int showAds, int removeAds, bool loads, int next)
    {
        PlayerPrefs.SetInt(Constants.SHOW_ADS, showAds);
        PlayerPrefs.SetInt(Constants.REMOVE_ADS, removeAds);
        Start();
        // At 0 the interstitial loads and the counter becomes 1. At 3 the counter wraps to 0
        // without loading. With ads removed nothing loads and the counter stays 0.
        Assert.Equal(loads, log.ToString().Contains("AdMob: interstitial"));
        Assert.Equal(next, PlayerPrefs.GetInt(Constants.SHOW_ADS));
    }

    [Theory]
    [InlineData(false, "Unity Ads: video rewardedVideo shown")]
    [InlineData(true, "AppLovin: rewarded video shown")]
    public void RewardVideoPaysTenCoinsOnce(bool noUnityVideo, string shown)
    {
        Start();
        if (noUnityVideo)
            Run("noads");
        // Unity Ads plays the video by default; after the noads command AppLovin is used instead.
        CrashWithOffer(3);
        Run("click earnCoinsButton", "wait 1");
        Assert.Contains(shown, log.ToString());
        Assert.Equal("10", Shown("moneyText"));
        Assert.Equal("+10 COINS", Shown("earnCoinsText"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.SHOW_VIDEO_ADS));

        // Invoking the handler directly skips the button lookup, so this second claim must leave
        // the coins at 10.
        Game.earnCoinsButton.onClick.Invoke();
        Run("wait 1");
        Assert.Equal(10, PlayerPrefs.GetInt(Constants.MONEY));
    }

    [Fact]
    public void AfterAClaimTheVideoOfferStaysAwayForElevenLoads()
    {
        PlayerPrefs.SetInt(Constants.SHOW_VIDEO_ADS, 1);
        Start();
        // Start is load 1 and these reloads are loads 2 to 11, all still blocked; load 12 shows
        // the offer again.
        for (var load = 2; load <= 11; load++)
            Reload();
        CrashWithOffer(3);
        Assert.Null(Shown("earnCoinsButton"));

        Reload();
        CrashWithOffer(3);
        Assert.NotNull(Shown("earnCoinsButton"));
    }

    [Fact]
    public void RatingOpensTheStoreAndPaysFiftyOncePerVersion()
    {
        Start();
        CrashWithOffer(4);
        // Two presses with waits open the store and pay 50 in all, not 100.
        Run("click rateUsButton", "wait 1", "click rateUsButton", "wait 3");
        Assert.Contains("OpenURL: market://", log.ToString());
        Assert.Equal(50, PlayerPrefs.GetInt(Constants.MONEY));
        Assert.Equal("THANKS!", Shown("rateUsText"));

        Reload();
        CrashWithOffer(4);
        Assert.Null(Shown("rateUsButton"));
        // Changing the app version brings the offer back, so a claim holds for one version only.
        Application.version = "1.1";
        Reload();
        CrashWithOffer(4);
        Assert.NotNull(Shown("rateUsButton"));
    }

    [Fact]
    public void GiftPaysFiftyAndSetsTheReminderForEightHours()
    {
        Start();
        CrashWithOffer(5);
        Run("click giftButton", "wait 2");
        Assert.Equal("50", Shown("moneyText"));
        Assert.Equal("Your free gift is waiting!", LocalNotification.notifications[1]);
        Assert.Equal("NEXT GIFT IN 8H", Shown("giftText"));
        Assert.False(Game.giftButton.enabled);
        var due = new DateTime(PlayerPrefs.GetInt(Constants.GIFT_YEAR), PlayerPrefs.GetInt(Constants.GIFT_MONTH),
            PlayerPrefs.GetInt(Constants.GIFT_DAY), PlayerPrefs.GetInt(Constants.GIFT_HOUR), PlayerPrefs.GetInt(Constants.GIFT_MINUTES), 0);
        // The due time is stored to the minute without seconds, so it lands between 479 and 480
        // minutes from now.
        Assert.InRange(due - DateTime.Now, TimeSpan.FromMinutes(479), TimeSpan.FromMinutes(480));
    }

    [Theory]
    [InlineData(null, "FREE GIFT", true, true)]
    [InlineData(-60, "FREE GIFT", true, false)]
    [InlineData(7 * 60 + 6, "GIFT IN 7H:5M", false, true)]
    public void GiftIsOfferedWhenDueAndCountsDownOtherwise(int? dueInMinutes, string text, bool enabled, bool reminderKept)
    {
        LocalNotification.notifications[1] = "set at the last claim";
        if (dueInMinutes != null)
        {
            // The seconds are dropped when the time is stored, so a due time 426 minutes ahead
            // leaves just under that and shows 7H:5M. A due time already past enables the gift and
            // clears reminder 1.
            var due = DateTime.Now.AddMinutes(dueInMinutes.Value);
            PlayerPrefs.SetInt(Constants.GIFT_YEAR, due.Year);
            PlayerPrefs.SetInt(Constants.GIFT_MONTH, due.Month);
            PlayerPrefs.SetInt(Constants.GIFT_DAY, due.Day);
            PlayerPrefs.SetInt(Constants.GIFT_HOUR, due.Hour);
            PlayerPrefs.SetInt(Constants.GIFT_MINUTES, due.Minute);
        }
        Start();
        CrashWithOffer(5);
        Assert.Equal(text, Shown("giftText"));
        Assert.Equal(enabled, Game.giftButton.enabled);
        Assert.Equal(reminderKept, LocalNotification.notifications.ContainsKey(1));
    }

    [Theory]
    [InlineData("", 100, 1)]
    [InlineData("1,2", 200, 3)]
    [InlineData("1,2,3", 300, 4)]
    [InlineData("1,2,3,4,5,6,7,8", 400, 9)]
    [InlineData("1,2,3,4,5,6,7,8", 399, 0)]
    public void NewWhaleOffersTheFirstAffordableUnownedWhale(string owned, int money, int whale)
    {
        PlayerPrefs.SetString(Constants.WHALES, owned);
        PlayerPrefs.SetInt(Constants.MONEY, money);
        Start();
        CrashWithOffer(6);
        // Nothing owned with 100 coins offers whale 1, owning 1 and 2 with 200 offers 3, and
        // owning 1 to 3 with 300 offers 4. Owning all eight offers 9 at 400 coins and nothing at
        // 399.
        Assert.Equal(whale != 0, Shown("newWhaleButton") != null);

        if (whale != 0)
        {
            Run("click newWhaleButton");
            Assert.Equal("Whales", SceneManager.GetActiveScene().name);
            // The offered whale is handed to the Whales scene through NEW_WHALE_BUTTON.
            Assert.Equal(whale, PlayerPrefs.GetInt(Constants.NEW_WHALE_BUTTON));
        }
    }

    [Theory]
    [InlineData("unlock 100", false, "YOU GOT 100 COINS! ")]
    [InlineData("unlock 0 noads", false, "NO MORE ADS!")]
    [InlineData("unlock 0", false, null)]
    [InlineData("unlock 100 noads", true, null)]
    public void UnlockNoticeShowsWhatWasUnlockedButNotDuringTheTutorial(string unlock, bool tutorial, string notice)
    {
        PlayerPrefs.SetInt(Constants.TUTORIAL, tutorial ? 1 : 0);
        Start();
        Run(unlock);
        // Coins or ad removal show a notice with a claim button; an empty unlock, or any unlock
        // during the tutorial, shows neither.
        Assert.Equal(notice, Shown("finalScoreText"));
        Assert.Equal(notice != null, Shown("unlockButton") != null);
    }

    [Fact]
    public void UnlockIsClaimedOnce()
    {
        Start();
        Run("unlock 100 noads", "click unlockButton", "wait 3");
        Assert.Equal("100", Shown("moneyText"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.REMOVE_ADS));
        Assert.Equal("THANKS FOR PLAYING!", Shown("finalScoreText"));

        // After the claim, a fresh scene load must not offer the unlock again.
        Reload();
        Assert.Null(Shown("unlockButton"));
    }
}
