/*
 * Checks the localization controller: strings loaded for the system language with a fallback to
 * the default file, and the rules the language file's lines follow. It also checks font swaps and
 * the components that translate Text and TextMesh and set scale on start. The system language
 * comes from the UI culture set before Start. A Russian file exists only for the length of one
 * start.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : SceneTest
{
    static readonly string RussianFile = Path.Combine(Application.streamingAssetsPath, "Localization/Localization_Russian.xml");

    void StartInRussian(string file)
    {
        // The file must exist while Start loads the strings, and it is removed afterwards, even on
        // failure, so later tests see only the default file.
        File.WriteAllText(RussianFile, file);
        try
        {
            // The English name of ru-RU begins with "Russian", which the stub maps to
            // SystemLanguage.Russian.
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            Start(0.05f);
        }
        finally
        {
            File.Delete(RussianFile);
        }
    }

    [Fact]
    public void StringsLoadFromTheDefaultFileWhenTheLanguageHasNone()
    {
        Start();
        Assert.Equal("Play", Singleton<LocalizationController>.Instance.GetStr("PLAY_ID"));
        Assert.Equal("NO_SUCH_ID", Singleton<LocalizationController>.Instance.GetStr("NO_SUCH_ID"));
    }

    [Fact]
    public void LanguageFileSkipsCommentsShortLinesLinesWithoutEqualsAndRepeatedKeys()
    {
        // Three lines are kept. PLAY_ID keeps its first value over the repeat, LEVEL_5 has its \n
        // turned into a line break, and /HINT is cut at its first '=' because a single slash is
        // not a comment. //X, the short "a=" and NO_EQUALS are skipped, so looking them up gives
        // back their ids.
        StartInRussian("//X = comment\na=\nPLAY_ID=Играть\nNO_EQUALS\nPLAY_ID = again\nLEVEL_5 = Level\\nfive\n/HINT = 2 = 1 + 1\n");
        LocalizationController strings = Singleton<LocalizationController>.Instance;
        Assert.Equal("Играть", strings.GetStr("PLAY_ID"));
        Assert.Equal("//X", strings.GetStr("//X"));
        Assert.Equal("a", strings.GetStr("a"));
        Assert.Equal("Level\nfive", strings.GetStr("LEVEL_{*}", "5"));
        // The argument replaces {*} before lookup: LEVEL_{*} with 5 finds LEVEL_5, but 5_LEVEL is
        // unknown, so the id comes back unchanged.
        Assert.Equal("{*}_LEVEL", strings.GetStr("{*}_LEVEL", "5"));
        Assert.Equal("2 = 1 + 1", strings.GetStr("/HINT"));
        Assert.Contains("LocalizationController: 3 lines loaded", log.ToString());
    }

    [Fact]
    public void EmptyLanguageFileFallsBackToTheDefault()
    {
        StartInRussian("");
        Assert.Equal("Play", Get<Text>("PlayText").text);
    }

    [Theory]
    [InlineData("ru-RU", "BaseRussian")]
    [InlineData("", "Base")]
    public void FontsGetTheVariantOfTheSystemLanguage(string culture, string font)
    {
        // An empty culture name gives the invariant culture, whose name maps to no language, so
        // the plain Base font stays.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Start();
        Assert.Equal(font, Get<Text>("PlayText").font.name);
        Font unlisted = new Font();
        // A font that is not listed is handed back unchanged.
        Assert.Same(unlisted, Singleton<LocalizationController>.Instance.GetLocalFont(unlisted));
    }

    [Fact]
    public void LocalTextWrapTranslatesTextOrTextMesh()
    {
        Texture texture = new Texture();
        // The texture set on the font's material before Start must reach the TextMesh renderer's
        // material.
        Get<Text>("PlayText").font.material.mainTexture = texture;
        Start();
        Assert.Equal("Play", Get<Text>("PlayText").text);
        TextMesh mesh = Get<FitScaleText>("FreeSoulsLabel").GetComponentInChildren<TextMesh>();
        Assert.Equal("Free\nsouls", mesh.text);
        Assert.Same(texture, mesh.renderer.material.mainTexture);
        new GameObject("Bare").AddComponent<LocalTextWrap>();
        Assert.Contains("Error: LocalTextWrap: Can't find Text or TextMesh Component", log.ToString());
        // Only the bare object's error is logged; starting the scene itself logs none.
        Assert.Equal(1, Count("Error:"));
    }

    [Fact]
    public void LocalTextTranslatesAtAwakeAndEveryAssignment()
    {
        Start();
        LocalText text = Get<LocalText>("ShopText");
        Assert.Equal("Shop", text.text);
        text.text = "PLAY_ID";
        Assert.Equal("Play", text.text);
    }

    [Theory]
    [InlineData("ru-RU", 0.8f)]
    [InlineData("", 1f)]
    public void LocalScaleFixSetsTheScaleListedForTheLanguage(string culture, float scale)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Start(0.05f);
        Assert.Equal(scale, Get<FitScaleText>("FreeSoulsLabel").GetComponentInChildren<LocalScaleFix>().transform.localScale.x);
    }

    [Fact]
    public void FitScaleTextScalesToTheRenderedText()
    {
        Start(0.05f);
        Transform label = Get<FitScaleText>("FreeSoulsLabel").transform;
        // The label's scale matches the text's extent in characters: "Free\nsouls" is 5 wide and 2
        // lines, and "ABC" is 3 by 1.
        Assert.Equal(new Vector3(5f, 2f, 0f), label.localScale);
        label.GetComponentInChildren<TextMesh>().text = "ABC";
        Run(0.05f);
        Assert.Equal(new Vector3(3f, 1f, 0f), label.localScale);
    }
}
