/*
 * Drives the ad callbacks on the built menu scene and checks what they grant or show. Bought
 * characters and ad removal are read from PlayerPrefs, and finished videos from the gems and the
 * gift popup. Full-screen ads are checked by counting their log lines. Timing is tested by
 * stepping the scene in 0.05-second frames and counting an ad's line before and after its wait.
 */
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    [Fact]
    public void PayResultGrantsTheCharacterOnce()
    {
        Start(0.05f);
        AdPayCallback.Instance.handleResult("1,0,1");
        Assert.Equal(1, PlayerPrefs.GetInt("Char_Ghost"));
        Assert.True(GameInfo.MainMenu.GetComponent<Animation>().isPlaying);
        // Clearing the pref and then repeating the same result shows that a second "1,0,1" grants
        // nothing.
        PlayerPrefs.SetInt("Char_Ghost", 0);
        AdPayCallback.Instance.handleResult("1,0,1");
        Assert.Equal(0, PlayerPrefs.GetInt("Char_Ghost"));
    }

    [Theory]
    [InlineData("0,0,1")]
    [InlineData("")]
    public void OtherPayResultsGrantNothingAndKeepTheCallback(string result)
    {
        Start(0.05f);
        // Neither a result starting with 0 nor an empty one may grant, and the callback must still
        // accept a later paying result.
        AdPayCallback.Instance.handleResult(result);
        Assert.Equal(0, PlayerPrefs.GetInt("Char_Ghost"));
        AdPayCallback.Instance.handleResult("1,0,1");
        Assert.Equal(1, PlayerPrefs.GetInt("Char_Ghost"));
    }

    [Theory]
    [InlineData(6, 1)]
    [InlineData(7, 1)]
    [InlineData(5, 0)]
    public void OnlyPayIdsSixAndSevenRemoveAds(int payId, int noAds)
    {
        Start();
        AdPayCallback.Instance.CheckADFree(payId);
        Assert.Equal(noAds, PlayerPrefs.GetInt("NoAds"));
    }

    [Fact]
    public void FirstFullScreenAdComesAfterASecond()
    {
        Start(0.95f);
        Assert.Equal(0, Count("full-screen ad 10"));
        // Start(0.95f) runs 19 frames, and one more 0.1-second run takes the time past a second,
        // by which point the first ad must have been logged.
        Run(0.1f);
        Assert.Equal(1, Count("full-screen ad 10"));
    }

    [Fact]
    public void FinishedVideoGivesFiveGemsAndTheGiftPopupOnce()
    {
        Start(0.05f);
        AdVedioCallBack.Instance.handleResult("1");
        // Two finished results in a row must still give 5 gems, not 10.
        AdVedioCallBack.Instance.handleResult("1");
        Run(0.15f);
        Assert.Equal(5, Get<Core_SesStatControlSc>("SceneControl").Gems);
        Assert.Equal("5 gems", GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)").transform.FindChild("Pop_Text2").GetComponent<TextMesh>().text);
    }

    [Theory]
    [InlineData("11", 5f)]
    [InlineData("12", 0.2f)]
    public void DelayedAdShowsOnceAfterItsWait(string ad, float wait)
    {
        Start(1.05f);
        AdVedioCallBack.Instance.ShowDelayFullScreen(ad);
        // Stepping to 0.1 s short of the wait and then 0.15 s further brackets the wait, and the
        // extra 6 s shows the ad is not repeated.
        Run(wait - 0.1f);
        Assert.Equal(0, Count("full-screen ad " + ad));
        Run(0.15f);
        Assert.Equal(1, Count("full-screen ad " + ad));
        Run(6f);
        Assert.Equal(1, Count("full-screen ad " + ad));
    }

    [Fact]
    public void CancelPauseAdStopsTheDelayedAd()
    {
        Start(1.05f);
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
        Run(1f);
        AdVedioCallBack.Instance.CancelPauseAd();
        Run(5f);
        Assert.Equal(0, Count("full-screen ad 11"));
    }
}
