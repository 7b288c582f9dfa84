/*
 * Exercises the in-app purchase controller on the menu scene. It covers the 72-hour special-deal
 * timer kept in prefs, how the store's product list is filtered and sorted, and lookups by value.
 * It also covers purchases that fail by answer or by timeout, grants for received and restored
 * transactions, and the connection check that starts billing. Some tests call the controller on
 * the scene as built, without Start. The rest start it, step frames, and read gems and souls from
 * the SceneControl stats and outcomes from the captured log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Status = InternetReachabilityVerifier.Status;

public class InAppTests : SceneTest
{
    /// <summary>
    /// Read again on each use, so it always gives the stats component of the current test's scene.
    /// </summary>
    Core_SesStatControlSc Stats
    {
        get { return Get<Core_SesStatControlSc>("SceneControl"); }
    }

    [Fact]
    public void SpecialDealEndsSeventyTwoHoursAfterTheFirstStartAcrossRuns()
    {
        InApp.LoadSpecialTimer();
        // The first load with empty prefs puts the end 72 hours ahead, so moments later a little
        // under 72 hours remain.
        Assert.InRange((InApp.endDate - DateTime.Now).TotalHours, 71.9, 72);
        Assert.True(InApp.IsSpecialInApp());
        // GetSpecialTime returns a string while the deal runs (here 71:59:ss) and false when it is
        // off, hence the cast.
        Assert.Matches(@"^71:59:\d\d$", (string)InApp.GetSpecialTime());
        Core_InAppControlSc nextRun = new GameObject("NextRun").AddComponent<Core_InAppControlSc>();
        // A fresh component, as on the next run, must load the same end date from the prefs rather
        // than start a new 72 hours. The dates are compared as strings because EndTimeSU holds the
        // end time as a string.
        nextRun.LoadSpecialTimer();
        Assert.Equal(InApp.endDate.ToString(), nextRun.endDate.ToString());
    }

    [Theory]
    [InlineData(71.0, 1, 0)]
    [InlineData(-1.0, 0, 0)]
    [InlineData(71.5, 0, 1)]
    public void SpecialDealIsOffWhenBoughtExpiredOrNotYetDue(double hoursLeft, int bought, int delay)
    {
        // The three cases are: 71 hours left but already bought, one hour past the end, and 71.5
        // hours left with a delay of 1, so the deal is not yet due.
        SPlayerPrefs.SetInt("EndDateSetted", 1);
        SPlayerPrefs.SetString("EndTimeSU", DateTime.Now.AddHours(hoursLeft).ToString());
        SPlayerPrefs.SetInt("IsSpecBuy", bought);
        InApp.specialDealDelay = delay;
        Assert.False(InApp.IsSpecialInApp());
        // Only the bought case makes GetSpecialTime return false; in the other two it returns
        // something else.
        Assert.Equal(bought == 1, InApp.GetSpecialTime() is false);
    }

    [Fact]
    public void StoreListFillsTheEntriesSortedByValue()
    {
        InApp.ReciveList_Android(new[] { "soul_5000", "gems_500", "gems_100", "char_ghost", "gems_999" }
            .Select(sku => new GoogleProductTemplate { SKU = sku, title = sku + " title", description = sku + " text", price = "1 EUR" }).ToList());
        // gems_999 is dropped and char_ghost goes to the separate character list, leaving the
        // three value entries ordered 100, 500, 5000.
        Assert.Equal(new[] { "gems_100", "gems_500", "soul_5000" }, InApp.LoadedInAppList.Select(e => e.AndroidReferenceId));
        // An entry's Description, SubDescription and DisplayPrice come from the product's title,
        // description and price.
        Assert.Equal("gems_100 title|gems_100 text|1 EUR", string.Join("|", InApp.LoadedInAppList[0].Description, InApp.LoadedInAppList[0].SubDescription, InApp.LoadedInAppList[0].DisplayPrice));
        Assert.Equal("char_ghost", Assert.Single(InApp.CharactersInApp).AndroidReferenceId);
        Assert.True(InApp.InAppReady);
    }

    [Fact]
    public void FindersGiveTheSmallestFittingEntryOfAType()
    {
        // The scene's loaded list, unsorted: gems 500, gems 100, souls 5000, start-up pack.
        Assert.Equal(1, InApp.GetClosestToValue(100, InAppType.Gems));
        // For 100 gems the 100 entry at index 1 fits exactly, while 101 needs the 500 entry at
        // index 0.
        Assert.Equal(0, InApp.GetClosestToValue(101, InAppType.Gems));
        // GetMoreThenValue wants a strictly larger amount, so 100 also yields the 500 entry.
        Assert.Equal(0, InApp.GetMoreThenValue(100, InAppType.Gems));
        Assert.Equal(2, InApp.GetClosestToValue(1, InAppType.Souls));
        // With no souls entry above 5000, the expected answer is -100.
        Assert.Equal(-100, InApp.GetMoreThenValue(5000, InAppType.Souls));
    }

    [Fact]
    public void UnpaidPurchaseFailsOnTheStoresAnswer()
    {
        Start(0.05f);
        InApp.StartCoroutine(InApp.BuyInApp(0, false));
        // The lock and the wait popup are in place as soon as the coroutine begins, before any
        // frame runs.
        Assert.True(InApp.InAppLock);
        Assert.NotNull(GameObject.Find("PopUpMesh_Wait(Clone)"));
        Run(0.1f);
        Assert.Equal(1, Count("Transaction Failed"));
        Assert.False(InApp.InAppLock);
        Assert.Null(GameObject.Find("PopUpMesh_Wait(Clone)"));
    }

    [Fact]
    public void PurchaseWithNoAnswerFailsAfterSixSeconds()
    {
        Start(0.05f);
        // Without the AndroidNative child no store answers, so only the six-second timeout ends
        // the purchase: there is no failure 5.9 s after buying and one at 6.1 s.
        UnityEngine.Object.Destroy(scene["InAppControl"].transform.FindChild("AndroidNative").gameObject);
        InApp.StartCoroutine(InApp.BuyInApp(0, true));
        Run(5.9f);
        Assert.Equal(0, Count("Transaction Failed"));
        Run(0.2f);
        Assert.Equal(1, Count("Transaction Failed"));
    }

    [Theory]
    [InlineData("gems_100", 100, 0, "")]
    [InlineData("soul_5000", 0, 5000, "")]
    [InlineData("startup_pack", 20, 7000, "Char_Knight")]
    [InlineData("char_ghost", 0, 0, "Char_Ghost")]
    public void ReceivedTransactionGrantsItsProduct(string sku, int gems, int souls, string character)
    {
        Start(0.05f);
        InApp.ResivedTransaction(new GooglePurchaseTemplate { SKU = sku });
        Assert.Equal(gems, Stats.Gems);
        Assert.Equal(souls, Stats.Souls);
        // When no character is expected the key is empty, whose int is 0, so both sides are false.
        Assert.Equal(character != "", PlayerPrefs.GetInt(character) == 1);
    }

    [Fact]
    public void GrantedGemsFlyToThePlayer()
    {
        Start(0.05f);
        InApp.ResivedTransaction(new GooglePurchaseTemplate { SKU = "gems_100" });
        Run(0.05f);
        Assert.NotNull(GameObject.Find("GemParticle(Clone)"));
        Run(1.5f);
        Assert.Null(GameObject.Find("GemParticle(Clone)"));
    }

    [Fact]
    public void RestoredTransactionsGrantOnlyAStartUpPackNotYetGranted()
    {
        Start(0.05f);
        List<GooglePurchaseTemplate> restored = new List<GooglePurchaseTemplate> { new GooglePurchaseTemplate { SKU = "startup_pack" }, new GooglePurchaseTemplate { SKU = "gems_100" } };
        // The same list is received twice: the start-up pack is granted once and gems_100 not at
        // all, leaving 20 gems and 7000 souls.
        InApp.CunsumeRecivedTransactions(restored);
        InApp.CunsumeRecivedTransactions(restored);
        Assert.Equal(20, Stats.Gems);
        Assert.Equal(7000, Stats.Souls);
    }

    [Fact]
    public void UnknownSkuLogsTheError()
    {
        Start(0.05f);
        InApp.ResivedTransaction(new GooglePurchaseTemplate { SKU = "gems_999" });
        Assert.Contains("Error: Transaction Error: Unable to find productIdentifier", log.ToString());
    }

    [Fact]
    public void SupersonicGemsAreGrantedOnlyAboveThoseGranted()
    {
        Start(0.05f);
        // Only the amount above the highest total seen so far is granted: 10, then 5 more for 15,
        // then nothing for 12.
        InApp.UpdateSSGems(10);
        InApp.UpdateSSGems(15);
        InApp.UpdateSSGems(12);
        Assert.Equal(15, Stats.Gems);
    }

    [Fact]
    public void ConnectionIsCheckedEveryFourSecondsAndALossLogged()
    {
        Start(1f);
        int lost = Count("Internet Connecion: Lost.");
        InternetReachabilityVerifier verifier = Get<InternetReachabilityVerifier>("InAppControl");
        verifier.enabled = false;
        verifier.status = Status.NetAvailable;
        // Started at 1 s, the status is untouched at 3.8 s and set to Checking by 4.2 s; a Failed
        // status is then logged as a lost connection within one frame.
        Run(2.8f);
        Assert.Equal(Status.NetAvailable, verifier.status);
        Run(0.4f);
        Assert.Equal(Status.Checking, verifier.status);
        verifier.status = Status.Failed;
        Run(0.05f);
        Assert.Equal(lost + 1, Count("Internet Connecion: Lost."));
    }

    [Fact]
    public void NewConnectionStartsBillingAndTheStoreListsTheProducts()
    {
        Start(1f);
        InternetReachabilityVerifier verifier = Get<InternetReachabilityVerifier>("InAppControl");
        // The chained assignment turns off the controller, the verifier and the established flag,
        // and the test then runs ConnectionUpdate itself.
        InApp.enabled = verifier.enabled = InApp.connectionEstablished = false;
        InApp.StartCoroutine(InApp.ConnectionUpdate());
        verifier.status = Status.NetAvailable;
        Run(1.1f);
        Assert.Contains("Internet Connecion: Established.", log.ToString());
        Assert.Contains("billing list of 6 SKUs", log.ToString());
        Assert.Contains("SFManager: no split-testing service", log.ToString());
        // Of the six SKUs billed, four land in the loaded list and two in the character list.
        Assert.Equal(4, InApp.LoadedInAppList.Count);
        Assert.Equal(2, InApp.CharactersInApp.Count);
    }

    [Fact]
    public void NotificationHooksDoNothingAndAppsCountAsInstalled()
    {
        Start();
        Notification notification = Singleton<Notification>.Instance;
        // Making a notification has no visible effect, and both installed checks answer true.
        notification.MakeNotification("name", "title", "label", 1000, 1);
        Assert.True(notification.IsPromoAppInstaled("promo") && notification.IsAppInstaled("app"));
    }
}
