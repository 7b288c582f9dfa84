/*
 * Checks how the menu's buttons show and hide as prefs, country, challenge difficulty, ad loading
 * and time change. Most tests start the scene, change a value a button reads, step a second and
 * then look at the Image, Button, Animation and ParticleSystem states. The splash and popup tests
 * instead follow a fade and a timeout frame by frame.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonTests : SceneTest
{
    /// <summary>
    /// A button counts as shown only when its Image and Button are enabled and its Animation is
    /// playing; any one of these alone is not enough.
    /// </summary>
    static bool Shown(Component button)
    {
        return button.GetComponent<Image>().enabled && button.GetComponent<Button>().enabled && button.GetComponent<Animation>().isPlaying;
    }

    static void AssertCrossPromoHidden(CrossPromoBtn button)
    {
        Assert.False(button.GetComponent<Image>().enabled || button.GetComponent<Button>().enabled || button.GetComponentInChildren<ParticleSystem>().isPlaying);
        // Hiding must also leave the offerwall renderer at exactly this local position.
        Assert.Equal(new Vector3(0.1f, 0.2f, -0.2825f), button.offerwallMeshRenderer.transform.localPosition);
    }

    [Fact]
    public void CrossPromoHidesWhileTheCountryIsUnavailableAndReturns()
    {
        Start(1.05f);
        CrossPromoBtn button = Get<CrossPromoBtn>("CrossPromoBtn");
        Assert.True(Shown(button));
        button.countryTest.isCountryAwailable = false;
        Run(1f);
        AssertCrossPromoHidden(button);
        // Stopping the animation before the country comes back proves that the button starts it
        // again rather than keeping its old state.
        button.GetComponent<Animation>().isPlaying = false;
        button.countryTest.isCountryAwailable = true;
        Run(1f);
        Assert.True(Shown(button) && button.GetComponentInChildren<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void CrossPromoIsHiddenAtOnceWhenItsPrefIsSet()
    {
        CrossPromoBtn button = Get<CrossPromoBtn>("CrossPromoBtn");
        // The pref key is "cp" followed by the button's private bundle field, read by reflection.
        // It is set before Start so that the button is already hidden on activation.
        PlayerPrefs.SetInt("cp" + typeof(CrossPromoBtn).GetField("bundle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(button), 1);
        Start();
        AssertCrossPromoHidden(button);
    }

    [Fact]
    public void LikeButtonIsGoneOnceLiked()
    {
        Start(1.05f);
        FacebookLikeBtn like = Get<FacebookLikeBtn>("FacebookLikeBtn");
        Assert.True(Shown(like));
        SPlayerPrefs.SetInt("FaceBookLiked", 1);
        Run(1f);
        Assert.False(like.gameObject.activeSelf);
    }

    [Fact]
    public void LikedButtonIsGoneFromTheStart()
    {
        SPlayerPrefs.SetInt("FaceBookLiked", 1);
        Start();
        Assert.False(Get<FacebookLikeBtn>("FacebookLikeBtn").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LikeButtonAppearsOnceDifficultyReachesThree(bool hasChallenge)
    {
        ChallengeController challenges = scene["ChallengeController"].GetComponent<ChallengeController>();
        // A null challenge and a difficulty of 2 must both keep the button off until difficulty 3
        // appears.
        challenges.challenge = hasChallenge ? new Challenge { difficulty = 2 } : null;
        Start(1.05f);
        FacebookLikeBtn like = Get<FacebookLikeBtn>("FacebookLikeBtn");
        Assert.False(like.GetComponent<Image>().enabled || like.GetComponent<Button>().enabled);
        challenges.challenge = new Challenge { difficulty = 3 };
        Run(1f);
        Assert.True(Shown(like));
    }

    [Theory]
    [InlineData(true, 0.0978f)]
    [InlineData(false, -0.116f)]
    public void FreeSoulsButtonMovesInWithARewardedVideo(bool loaded, float x)
    {
        scene["CommercialController"].GetComponent<CommercialController>().isRewardedVideoAdvertisementLoaded = loaded;
        Start(0.05f);
        Assert.Equal(x, Get<FreeSoulsBtn>("FreeSoulsBtn").transform.localPosition.x);
    }

    [Fact]
    public void HashTagScoreHidesOnItsFirstFrame()
    {
        Start();
        GameObject hashTag = Get<HashTagScore>("HashTagScore").gameObject;
        Assert.True(hashTag.activeSelf);
        Run(0.05f);
        Assert.False(hashTag.activeSelf);
    }

    [Fact]
    public void SplashCoversTheScreenFadesAndHides()
    {
        Start();
        MenuSplashScreen splash = Get<MenuSplashScreen>("SplashScreen");
        Material material = splash.GetComponent<Image>().material;
        // 1280 is the stub's default Screen.height, so the expected x scale is 1280/960.
        Assert.Equal(1280f / 960f, splash.transform.localScale.x);
        Assert.Equal(16f, material.GetFloat("_Blend"));
        Run(0.7f);
        // After 0.7 s, half of the 1.4 s that the splash stays, the blend has dropped to about
        // half of its starting 16.
        Assert.InRange(material.GetFloat("_Blend"), 7.5f, 8.5f);
        Run(0.7f);
        // At 1.4 s the splash is still active; one more frame hides it and restores the blend to
        // 16.
        Assert.True(splash.gameObject.activeSelf);
        Run(0.1f);
        Assert.False(splash.gameObject.activeSelf);
        Assert.Equal(16f, material.GetFloat("_Blend"));
    }

    [Theory]
    [InlineData(3, 1)]
    [InlineData(2, 0)]
    public void HiddenSplashSignsInOnOddSessions(int sessionCount, int signIns)
    {
        // An odd session count (3) gives one "not signed in" line within 1.6 s, and an even one
        // (2) gives none.
        PlayerPrefs.SetInt("SessionCount", sessionCount);
        PlayerPrefs.SetInt("IntroSuperDone", 1);
        PlayerPrefs.SetInt("GC_connected", 1);
        Start(1.6f);
        Assert.Equal(signIns, Count("not signed in"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PopupClosesAfterItsTimeOrAtOnceOnEscape(bool escape)
    {
        Start();
        Get<PopUpControlSc>("PopupControl").CallPopUp(11);
        Run(2.9f);
        Assert.NotNull(GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)"));
        // Escape is pressed in a single 0.01 s step, while without it the popup closes on its own
        // between 2.9 s and 3.05 s.
        if (escape) Host.Step(0.01f, KeyCode.Escape);
        else Run(0.15f);
        Assert.Null(GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)"));
    }
}
