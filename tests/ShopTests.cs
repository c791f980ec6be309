/*
 * Drives the game through the GameTest helpers, which click, wait and send messages by name, find
 * objects and report the current scene. Each test seeds PlayerPrefs, such as the coin balance,
 * before opening a scene, then checks coin text, stored prefs, scene names and Time.timeScale. The
 * tests cover the shop and in-app store, buying locked tools, ads, app rating and the beard
 * authoring helpers.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Reads a non-public instance field declared on the owner's runtime type through reflection,
    /// so the tests can reach ad objects that have no public accessor.
    /// </summary>
    static object Private(object owner, string field)
    {
        return owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void TheShopShowsTheCoinsSellsTheFirstPackAndGoesBackToLevelSelection()
    {
        PlayerPrefs.SetInt(Utility.COIN, 50);
        OpenLevelSelection();
        Run("click Shop", "wait 1");
        Assert.Equal("Shop", Scene);
        Assert.Equal("50", Find<Text>("Coins").text);
        // Only the first coin pack is present in the shop, so these three objects must not exist
        // at all.
        foreach (var hidden in new[] { "WatchVideo", "Coin_pack_2", "Coin_pack_3" }) Assert.Null(Find(hidden));
        Assert.Equal("200金", Find<Text>("Coin_pack_1Coins").text);
        Run("click Buy");
        // Buying the pack adds 200 to the seeded 50, giving 250.
        Assert.Equal("250", Find<Text>("Coins").text);
        Assert.Contains("toast: 恭喜获得200金", screen.ToString());
        Run("click Back", "wait 1");
        Assert.Equal("LevelSelection", Scene);
        // The new balance carries back to level selection, so it is stored and not only shown in
        // the shop.
        Assert.Equal("250", Find<Text>("Coins").text);
    }

    [Fact]
    public void BackFromTheShopShowsTaskCompleteAsItWasWithoutAddingItsCoinsAgainAndMenuLeavesIt()
    {
        StartTask(2);
        Run("click RAZOR_1");
        Cut(1010, 1110);
        Run("click Done", "wait 4");
        int coins = PlayerPrefs.GetInt(Utility.COIN);
        string earned = Find<Text>("CoinEarnedText").text;
        string time = Find<Text>("TimeTaken").text;
        // Makes a full round trip to the shop so the result screen is rebuilt from saved state.
        Run("click Shop", "wait 1", "click Back", "wait 1");
        Assert.Equal("Task Complete", Scene);
        Assert.Equal("100 %", Find<Text>("AccuracyText").text);
        Assert.Equal(earned, Find<Text>("CoinEarnedText").text);
        Assert.Equal(time, Find<Text>("TimeTaken").text);
        // The coin text must match the balance read before the shop trip, so the reward is not
        // shown twice.
        Assert.Equal(coins.ToString(), Find<Text>("Coins").text);
        Assert.True(Find<Button>("Next").interactable);
        // Waits past the result screen's timing to prove that its coin award does not run a second
        // time.
        Run("wait 3");
        Assert.Equal(coins, PlayerPrefs.GetInt(Utility.COIN));
        Run("click Menu", "wait 1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ALockedToolIsBoughtWithEnoughCoinsAndItsButtonUnlocks()
    {
        PlayerPrefs.SetInt(Utility.COIN, 150);
        StartTask(2);
        Assert.True(Find("RAZOR_2").GetComponent<ToolDetails>().lockObj.activeSelf);
        Run("click RAZOR_2");
        Assert.True(Find("RAZOR_2PopUp(Clone)"));
        // The purchase popup pauses gameplay by setting timeScale to 0, and the tool must not be
        // spawned while it is open.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("RAZOR_2Tool"));
        Run("click Buy");
        Assert.Null(Find("RAZOR_2PopUp(Clone)"));
        Assert.Equal(1, Time.timeScale);
        // Starting from 150, the balance falls to 50, so this tool costs 100.
        Assert.Equal(50, GameManager.instance.TotalCoin);
        Assert.Equal("50", Find<Text>("Coins").text);
        // Ownership is kept in a PlayerPrefs key named after the tool, with 1 meaning bought.
        Assert.Equal(1, PlayerPrefs.GetInt("RAZOR_2"));
        Assert.False(Find("RAZOR_2").GetComponent<ToolDetails>().lockObj.activeSelf);
        Run("click RAZOR_2");
        Assert.True(Find("RAZOR_2Tool"));
    }

    [Fact]
    public void WithTooFewCoinsThePopupSaysSoAndItsShopOpensOverThePausedLevel()
    {
        PlayerPrefs.SetInt(Utility.COIN, 50);
        StartTask(2);
        // With only 50 coins the purchase fails in place: a message appears, no shop opens and the
        // ownership key stays 0.
        Run("click RAZOR_3", "click Buy");
        Assert.True(Find("NotEnoughText"));
        Assert.Null(Find("Shop"));
        Assert.Equal(0, PlayerPrefs.GetInt("RAZOR_3"));
        Run("click Close");
        Assert.Null(Find("RAZOR_3PopUp(Clone)"));
        Assert.Equal(1, Time.timeScale);

        Run("click RAZOR_3", "click ShopButton", "wait 1.5");
        // The shop loads additively on top of the level, so two scenes are open and Scene still
        // reports the level, which stays paused.
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.sceneCount);
        Assert.Equal("LongBeardcutWithRazor", Scene);
        Assert.Equal(0, Time.timeScale);
        Run("click Buy", "click Back");
        // Going back unloads the shop scene and resumes time, and the balance shows 50 plus the
        // 200 bought.
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.sceneCount);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("250", Find<Text>("Coins").text);
    }

    [Fact]
    public void InAppPurchasesStorePricesAreAnsweredUnpaidAndPayOnlyWhenATestSaysSo()
    {
        var log = new StringWriter();
        Engine.log = log;
        // The "unset" default would come back only if the key were missing, so the key must
        // already be stored, empty, before the shop opens.
        Assert.Equal("", PlayerPrefs.GetString(Utility.PACK_1_CURRENCY, "unset"));
        OpenLevelSelection();
        Run("click Shop", "wait 1");
        var store = Find("UnityInApp");
        var overlay = ShopController.instance.overlay;
        // While a purchase is pending an overlay covers the shop, and by default the store answers
        // unpaid, so the overlay clears and no coins are added.
        store.SendMessage("BuyProduct", Utility.COIN_PACK_1);
        Assert.True(overlay.activeSelf);
        Run("wait 0.1");
        Assert.False(overlay.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(Utility.COIN));

        // Makes the store answer paid, so the same purchase credits the pack at once and the
        // overlay is already gone when Run returns.
        UnityPurchasing.answerPaid = true;
        Run("send UnityInApp BuyProduct " + Utility.COIN_PACK_1);
        Assert.False(overlay.activeSelf);
        Assert.Equal("200", Find<Text>("Coins").text);

        Run("send UnityInApp RestorePurchases");
        // Restore is not available in this environment, so only a failure line is written to the
        // captured log.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", log.ToString());
    }

    [Fact]
    public void AdsLoadAtStartShowOpenAndCloseAtOnceAndMuteTheSoundWhileOpen()
    {
        Run("wait 1");
        var admob = AdMob.instance;
        Assert.True(((GoogleMobileAds.Api.BannerView)Private(admob, "bannerView")).shown);
        float volumeWhileOpen = -1;
        int closed = 0, finished = 0;
        ((GoogleMobileAds.Api.InterstitialAd)Private(admob, "interstitial")).OnAdOpening += (sender, e) => volumeWhileOpen = AudioListener.volume;
        admob.OnCloseIntestitial += () => closed++;
        admob.OnUnityAdFinished += result => finished++;
        Run("send AdMob ShowInterstitial");
        Assert.Equal(0, volumeWhileOpen);
        // After the ad closes the volume returns to 1, the close event fires once and a new
        // interstitial is loaded.
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, closed);
        Assert.True(((GoogleMobileAds.Api.InterstitialAd)Private(admob, "interstitial")).IsLoaded());
        // A second interstitial closes again, and the rewarded ad reports its result exactly once.
        Run("send AdMob ShowInterstitial", "send AdMob ShowUnityAdd");
        Assert.Equal(2, closed);
        Assert.Equal(1, finished);

        var fan = FacebookAudienceNetwork.instance;
        var banner = (AudienceNetwork.AdView)Private(fan, "adView");
        var interstitial = Private(fan, "interstitialAd");
        Run("send FacebookAudienceNetwork ShowBanner");
        Assert.True(banner.shown);
        Run("send FacebookAudienceNetwork HideBanner", "send FacebookAudienceNetwork ShowInterstitial");
        Assert.False(banner.shown);
        // Hiding the banner and showing an interstitial each replace the held ad object with a new
        // instance.
        Assert.NotSame(banner, Private(fan, "adView"));
        Assert.NotSame(interstitial, Private(fan, "interstitialAd"));
    }

    [Fact]
    public void RatingBelowFourOpensTheMailWhoseSendMailsTheTypedText()
    {
        // Three stars turn stars up to index 2 golden and leave index 3 on its plain sprite.
        Run("wait 1", "send RateApp RateStarOnclick 3");
        var stars = Find<RateApp>("RateApp").ratebuttons;
        Assert.Equal("GoldenStar", stars[2].image.sprite.name);
        Assert.Equal("Star4", stars[3].image.sprite.name);
        Run("wait 0.5");
        // The text is set directly, and the mail link encodes the space as %20.
        Find<Text>("MailText").text = "Nice game";
        Run("click Send", "wait 1");
        Assert.Contains("OpenURL mailto:feedback@barbergame.example?subject=FeedBack_Of_BarberShop&body=Nice%20game", screen.ToString());
        Assert.Null(Find("MailPanel"));
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void RatingFourOrMoreOpensTheStorePage()
    {
        var menu = Find("MainMenuCanvas");
        Run("wait 1", "send RateApp RateStarOnclick 4", "wait 0.6");
        Assert.Contains("OpenURL market://details?id=co.elsalio.barber.shop.simulator3d", screen.ToString());
        Assert.Null(Find("MailPanel"));
        Assert.Equal("MainMenu", Scene);
        // Unity's overloaded bool turns false once the menu canvas has been destroyed by the scene
        // reload.
        Assert.False(menu);
    }

    [Fact]
    public void TheAuthoringHelpersWriteTheTaskFileOnceAndRestyleAndRenameTheBeard()
    {
        string file = "Small_Beard.txt";
        // Deleting the file first makes sure the first dump writes it from scratch.
        File.Delete(file);
        try
        {
            StartTask(3);
            Run("click RAZOR_1");
            Cut(1110);
            Run("send Small_Beard ReadAllBeard");
            string written = File.ReadAllText(file);
            // One "n-1" line is written for each of hairs 1 to 9.
            Assert.Equal("1-1\n2-1\n3-1\n4-1\n5-1\n6-1\n7-1\n8-1\n9-1\n", written);
            Cut(1010);
            Run("send Small_Beard ReadAllBeard");
            // A dump after further cuts leaves the file unchanged, so it is written only once.
            Assert.Equal(written, File.ReadAllText(file));
        }
        finally { File.Delete(file); }

        var beard = GameManager.instance.beardParent;
        // Child "12" is switched on with the short material and the Small type, while child "1"
        // keeps the Large type.
        Run("send Small_Beard ActivateAndChangeMaterial");
        Assert.True(beard.Find("12").gameObject.activeSelf);
        Assert.Equal("ShortBeard", beard.Find("12").GetComponent<MeshRenderer>().material.name);
        Assert.Equal(BeardType.Small, beard.Find("12").GetComponent<Hair>().type);
        Assert.Equal(BeardType.Large, beard.Find("1").GetComponent<Hair>().type);
        Run("send Small_Beard FlipObjectState");
        Assert.False(beard.Find("1").gameObject.activeSelf);
        // Renaming sets each child's name to its index, so child 11 is named "11".
        Run("send Small_Beard RenameAllChild");
        Assert.Equal("0", beard.GetChild(0).name);
        Assert.Equal("11", beard.GetChild(11).name);
    }
}
