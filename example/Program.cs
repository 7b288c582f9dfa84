using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the menu scene's objects inactive, sets their fields as the scene would,
/// activates them and steps frames, as the engine would after loading the scene.
/// </summary>
public static class MenuScene
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 5f;
        OrderedDictionary<string, GameObject> scene = Build();
        Activate(scene);
        Transform canvas = scene["Canvas"].transform;
        GameObject splash = canvas.FindChild("SplashScreen").gameObject;
        for (int frame = 1; frame <= seconds * 30; frame++)
        {
            Host.Step(1f / 30f);
            if (frame % 15 == 0) Debug.Log(string.Format("{0:0.0} s: splash _Blend {1:0.0}{2}, cross-promo {3}, like {4}, free souls x {5}, reachability {6}",
                frame / 30f, splash.GetComponent<Image>().material.GetFloat("_Blend"), splash.activeSelf ? "" : " (hidden)",
                canvas.FindChild("CrossPromoBtn").GetComponent<Image>().enabled ? "shown" : "hidden",
                canvas.FindChild("FacebookLikeBtn").GetComponent<Image>().enabled ? "shown" : "hidden",
                canvas.FindChild("FreeSoulsBtn").localPosition.x, scene["InAppControl"].GetComponent<InternetReachabilityVerifier>().status));
        }
        // The shop, another part of the game, shows the special deal's time left.
        Debug.Log("Special deal: " + scene["InAppControl"].GetComponent<Core_InAppControlSc>().GetSpecialTime());
        PlayerPrefs.Save();
    }

    public static void Activate(OrderedDictionary<string, GameObject> scene)
    {
        foreach (GameObject root in scene.Values)
            root.SetActive(true);
    }

    // The roots in the order the engine wakes them; prefabs sit under the inactive "Prefabs".
    public static OrderedDictionary<string, GameObject> Build()
    {
        OrderedDictionary<string, GameObject> scene = new OrderedDictionary<string, GameObject>();
        Func<string, GameObject, GameObject> make = (name, parent) =>
        {
            GameObject go = new GameObject(name);
            if (parent) go.transform.parent = parent.transform;
            else scene[name] = go;
            go.SetActive(parent != null);
            return go;
        };
        Font baseFont = new Font { name = "Base" }, russianFont = new Font { name = "BaseRussian" };
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        Host.Set(make("LocalizationController", null).AddComponent<LocalizationController>(), "fonts", new[] { new LocalizationController.FontLocal
        {
            font = baseFont,
            lFont = new[] { new LocalizationController.FontLocal.LFont { language = "Russian", font = russianFont } }
        } });
        make("ChallengeController", null).AddComponent<ChallengeController>().challenge = new Challenge { difficulty = 3 };
        CommercialController commercial = make("CommercialController", null).AddComponent<CommercialController>();
        commercial.isInternetConnectionValid = commercial.isRewardedVideoAdvertisementLoaded = true;

        GameObject canvas = make("Canvas", null);
        GameObject playText = make("PlayText", canvas);
        playText.AddComponent<RectTransform>();
        Text text = playText.AddComponent<Text>();
        text.text = "PLAY_ID";
        text.font = baseFont;
        playText.AddComponent<LocalTextWrap>();
        GameObject shopText = make("ShopText", canvas);
        shopText.AddComponent<RectTransform>();
        LocalText localText = shopText.AddComponent<LocalText>();
        localText.font = baseFont;
        Host.Set(localText, "content", "SHOP_ID");
        GameObject label = make("FreeSoulsLabel", canvas);
        label.AddComponent<FitScaleText>();
        Type scaleType = typeof(LocalScaleFix).GetNestedType("ScaleForLanguage", System.Reflection.BindingFlags.NonPublic);
        Array scales = Array.CreateInstance(scaleType, 1);
        scales.SetValue(Host.Set(Host.Set(Activator.CreateInstance(scaleType), "language", "Russian"), "localScale", new Vector3(0.8f, 0.8f, 1f)), 0);
        GameObject labelText = make("FreeSoulsText", label);
        Host.Set(labelText.AddComponent<LocalScaleFix>(), "localization", scales);
        labelText.AddComponent<MeshRenderer>();
        TextMesh mesh = labelText.AddComponent<TextMesh>();
        mesh.text = "FREE_SOULS_ID";
        mesh.font = baseFont;
        labelText.AddComponent<LocalTextWrap>();

        GameObject inApp = make("InAppControl", null);
        GameObject splash = make("SplashScreen", canvas);
        splash.AddComponent<RectTransform>().sizeDelta = new Vector2(640f, 960f);
        splash.AddComponent<Image>();
        MenuSplashScreen splashScreen = splash.AddComponent<MenuSplashScreen>();
        splashScreen.inAppControll = inApp;
        Host.Set(splashScreen, "iphoneSplash", new Sprite());

        GameObject crossPromo = make("CrossPromoBtn", canvas);
        crossPromo.AddComponent<Image>();
        crossPromo.AddComponent<Button>();
        crossPromo.AddComponent<Animation>();
        make("CrossPromoParticles", crossPromo).AddComponent<ParticleSystem>();
        GameObject offerwall = make("Offerwall", canvas);
        offerwall.transform.localPosition = new Vector3(0.1f, 0.2f, 0f);
        CrossPromoBtn crossPromoBtn = crossPromo.AddComponent<CrossPromoBtn>();
        crossPromoBtn.countryTest = crossPromo.AddComponent<CountryTest>();
        crossPromoBtn.countryTest.isCountryAwailable = true;
        crossPromoBtn.offerwallMeshRenderer = offerwall.AddComponent<MeshRenderer>();
        crossPromoBtn.offerwallBoxCollider = offerwall.AddComponent<BoxCollider>();
        GameObject facebook = make("FacebookLikeBtn", canvas);
        facebook.AddComponent<Image>();
        facebook.AddComponent<Button>();
        facebook.AddComponent<Animation>();
        facebook.AddComponent<FacebookLikeBtn>();
        make("FreeSoulsBtn", canvas).AddComponent<FreeSoulsBtn>();
        make("HashTagScore", canvas).AddComponent<HashTagScore>();

        Core_InAppControlSc inAppControl = inApp.AddComponent<Core_InAppControlSc>();
        inAppControl.PredefinedInAppList.AddRange(new[]
        {
            new InAppEntry { AndroidReferenceId = "gems_500", ReferenceId = "gems_500", Type = InAppType.Gems, Value = 500 },
            new InAppEntry { AndroidReferenceId = "gems_100", ReferenceId = "gems_100", Type = InAppType.Gems, Value = 100 },
            new InAppEntry { AndroidReferenceId = "soul_5000", ReferenceId = "soul_5000", Type = InAppType.Souls, Value = 5000 },
            new InAppEntry { AndroidReferenceId = "startup_pack", ReferenceId = "startup_pack", Type = InAppType.StartUp, Value = 1 }
        });
        inAppControl.LoadedInAppList.AddRange(inAppControl.PredefinedInAppList);
        inAppControl.CharactersInApp.Add(new InAppEntry { AndroidReferenceId = "char_ghost", ReferenceId = "char_ghost", Type = InAppType.Character });
        inAppControl.soulParticle = ParticlePrefab("SoulParticle", prefabs, make);
        inAppControl.gemsParticle = ParticlePrefab("GemParticle", prefabs, make);
        inAppControl.SceneControlObj = make("SceneControl", null);
        inAppControl.SceneControlObj.AddComponent<Core_SesStatControlSc>();
        inApp.AddComponent<InternetReachabilityVerifier>();
        make("AndroidNative", inApp).AddComponent<AndroidNative>();
        make("CharacterReader", null).AddComponent<Core_CharacteReaderSc>().CharacterData = new[]
        {
            new Character { Name = "Wisp", IOSName = "Wisp" },
            new Character { Name = "Ghost", IOSName = "GhostIOS", AndroidInAppRefrence = "char_ghost", InAppRefrence = "char_ghost" },
            new Character { Name = "Knight", IOSName = "KnightIOS", AndroidInAppRefrence = "char_knight", InAppRefrence = "char_knight" }
        };

        GameObject wait = make("PopUpMesh_Wait", prefabs);
        GameObject gift = make("PopUpMesh_RecivedGiftGem", prefabs);
        gift.AddComponent<PopUpBackBtnClose>();
        GameObject giftText = make("Pop_Text2", gift);
        giftText.AddComponent<MeshRenderer>();
        giftText.AddComponent<TextMesh>();
        GameObject[] popUps = new GameObject[12];
        popUps[4] = wait;
        popUps[11] = gift;
        make("PopupControl", null).AddComponent<PopUpControlSc>().PopUps = popUps;

        make("Main Camera", null).AddComponent<Camera>().transform.localPosition = new Vector3(0f, 1f, -10f);
        GameInfo.PlayerT = make("Player", null).transform;
        GameObject mainMenu = make("MainMenu", null);
        mainMenu.AddComponent<Animation>();
        GameInfo.MainMenu = mainMenu.AddComponent<Menu_MainMenuSc>();
        GameInfo.MainMenu.splashScreen = splashScreen;
        make("AdPayCallback", null).AddComponent<AdPayCallback>();
        make("AdVedioCallBack", null).AddComponent<AdVedioCallBack>();
        make("Notification", null).AddComponent<Notification>();
        return scene;
    }

    static Transform ParticlePrefab(string name, GameObject prefabs, Func<string, GameObject, GameObject> make)
    {
        GameObject particle = make(name, prefabs);
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<MenuSoulParticleFx>();
        return particle.transform;
    }
}
