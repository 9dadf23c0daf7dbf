/*
 * Drives the title screen through the GameTest helpers: boot, title music, new game and continue,
 * returning to the title with carry-over saving, the exit and how-to-play dialogs, the settings
 * panel, the debug music keys and interface sounds. Restart and Engine.Reset check what survives a
 * fresh start and what a start needs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TitleTests : GameTest
{
    [Fact]
    public void BootShowsTheTitleAndNeedsThePersistentRoot()
    {
        Assert.Equal("- Title -", Text("TitleLogo"));

        // After the engine is reset, a lone BootManager has no PersistentRoot and logs that the
        // root was not initialized.
        Engine.Reset();
        new GameObject("Boot").AddComponent<BootManager>();
        Host.Settle();

        Assert.Contains("PersistentRoot was not initialized.", Log.ToString());
    }

    [Fact]
    public void TitlePlaysItsSequence()
    {
        Assert.True(Playing("bgm_title"));
    }

    [Fact]
    public void NewGameFadesTheMusicDeletesTheCarryOverAndLoadsTheGameOnce()
    {
        PlayerPrefs.SetString("CarryOverData", "{\"hasCarryOver\":true}");
        var start = Find<StartButton>();

        // Start is pressed twice, once through the button and once directly. The log check at the
        // end shows the second press does not begin a second scene load.
        start.GetComponent<Button>().onClick.Invoke();
        start.OnClick();
        // A quarter second in, the music is mid-fade, with its volume strictly between full and
        // silent.
        Host.Wait(0.25f);

        Assert.InRange(GameObject.Find("BGM").GetComponent<AudioSource>().volume, 0.01f, 0.99f);
        // Once everything settles, a new game has deleted the stored carry-over, and there is
        // exactly one root Game object.
        Host.Settle();
        Assert.Null(Prefs("CarryOverData"));
        Assert.Equal("Day 1", Text("Day"));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.parent == null && t.name == "Game");
        Assert.DoesNotContain("Scene load already running", Log.ToString());
    }

    [Fact]
    public void ContinueKeepsTheCarryOver()
    {
        // Unlike a new game, continuing leaves the stored carry-over record in place.
        PlayerPrefs.SetString("CarryOverData", "{\"hasCarryOver\":true}");

        Input("click CarryOverButton");

        Assert.Equal("Day 1", Text("Day"));
        Assert.NotNull(Prefs("CarryOverData"));
    }

    [Fact]
    public void BackToTitleAsksThenSavesTheCarryOverForTheNextStart()
    {
        NewGame();
        // Sets a recognition state and turns on a persistent effect, so that both can be checked
        // after the restart.
        Run(Command<RecognitionSetCommand>(c => c.Initialize("Rec", "Teaching")),
            Command<Live2DPersistentEffectCommand>(c => { c.type = Live2DPersistentEffectType.AOV; c.enabled = true; }));

        Input("click BackToTitleButton");
        Assert.Equal("タイトルへ戻りますか？", Text("ConfirmMessage"));
        // Answering No keeps the game running, so the button is pressed again and Yes confirms.
        Input("click NoButton", "click BackToTitleButton", "click YesButton");

        Assert.Equal("- Title -", Text("TitleLogo"));
        // The saved record stores the recognition state as key and state fields. After Restart it
        // is loaded back, restoring both the state and the AOV effect.
        Assert.Contains("\"key\":\"Rec\",\"state\":\"Teaching\"", Prefs("CarryOverData"));
        Restart();
        Assert.True(PersistentRoot.Instance.CarryOver.HasCarryOver);
        Assert.Equal("Teaching", PersistentRoot.Instance.Recognition.GetState("Rec"));
        Assert.True(PersistentRoot.Instance.persistentEffects.Get(Live2DPersistentEffectType.AOV));
    }

    [Fact]
    public void ExitQuitsOnlyOnYes()
    {
        Input("click ExitButton");
        Assert.Equal("ゲームを終了しますか？", Text("ConfirmMessage"));
        Input("click NoButton");
        // No closes the dialog without asking the engine to quit.
        Assert.False(Engine.QuitAsked);
        Assert.Null(GameObject.Find("ConfirmRoot"));

        Input("click ExitButton", "click YesButton");
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void HowToPlayPagesThroughAndStaysHiddenWithoutPages()
    {
        Input("click HowToPlayButton");
        Assert.Equal("Cards", Text("PageTitle"));
        Assert.Equal("1 / 3", Text("PageNumber"));
        // Prev is disabled on the first page. The third page has no image, and Next is not handled
        // there.
        Assert.False(GameObject.Find("PrevPageButton").GetComponent<Button>().interactable);

        Input("click NextPageButton", "click NextPageButton");
        Assert.Equal("Bursts", Text("PageTitle"));
        Assert.Equal("3 / 3", Text("PageNumber"));
        Assert.Null(GameObject.Find("PageImage"));
        Assert.False(Host.Handle("click NextPageButton"));
        Input("click PrevPageButton");
        Assert.Equal("2 / 3", Text("PageNumber"));
        Input("click HowToPlayCloseButton");
        Assert.Null(GameObject.Find("PageTitle"));

        // With no pages, the button opens no panel at all.
        Data.HowToPlayPages.Clear();
        Input("click HowToPlayButton");
        Assert.Null(GameObject.Find("HowToPlayRoot"));
    }

    [Fact]
    public void SettingsShowAndApplyVolumesAndKeepThemForTheNextStart()
    {
        Input("click ConfigButton", "slider MasterSlider 0.456");
        // 0.456 is shown rounded to 46% and sets the mixer to about -6.82 dB, which matches
        // 20·log10(0.456).
        Assert.Equal("46%", Text("MasterValue"));
        Data.Mixer.GetFloat("MasterVolume", out float db);
        Assert.Equal(-6.82f, db, 2);
        // Moving the slider stores nothing yet. The value is still present after the panel closes
        // and the game restarts.
        Assert.Null(Prefs("Config"));

        Input("click ConfigCloseButton");
        Assert.Null(GameObject.Find("ConfigPanel"));
        Restart();
        Assert.Equal(0.456f, ConfigManager.Instance.Data.masterVolume);

        // Out-of-range volumes are clamped to 0 to 1, and a volume of zero maps to a floor of -80
        // dB.
        ConfigManager.Instance.SetBGMVolume(2f);
        ConfigManager.Instance.SetSEVolume(-1f);
        Data.Mixer.GetFloat("SEVolume", out db);
        Assert.Equal((1f, 0f, -80f), (ConfigManager.Instance.Data.bgmVolume, ConfigManager.Instance.Data.seVolume, db));
        ConfigManager.Instance.ResetToDefault();
        Assert.Equal(1f, ConfigManager.Instance.Data.masterVolume);
    }

    [Fact]
    public void FullScreenFollowsTheToggleAndTheReset()
    {
        // Turning the toggle off switches to windowed mode and writes fullscreen false to Config
        // at once. Reset restores FullScreenWindow and turns the toggle back on.
        Input("click ConfigButton", "toggle FullScreenToggle off");
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Contains("\"fullscreen\":false", Prefs("Config"));

        Input("click ConfigResetButton");
        Assert.Equal(FullScreenMode.FullScreenWindow, Screen.fullScreenMode);
        Assert.True(GameObject.Find("FullScreenToggle").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void DebugKeysPlayStopAndFadeTheMusic()
    {
        // Keys 1 and 2 start the game music and either of two chimes. Key 3 stops the music, and
        // key 4 after key 1 also leaves it stopped.
        Input("key Alpha1", "key Alpha2");
        Assert.True(Playing("bgm_game"));
        Assert.True(Playing("chime_a") || Playing("chime_b"));
        Input("key Alpha3");
        Assert.False(Playing("bgm_game"));
        Input("key Alpha1", "key Alpha4");
        Assert.False(Playing("bgm_game"));
    }

    [Fact]
    public void InterfaceSoundsPlayTheirCues()
    {
        var source = GameObject.Find("UISource").GetComponent<AudioSource>();
        Input("hover StartButton");
        // A hover plays ui_hover once at half volume. After a one-second wait, selecting plays it
        // again, and a click plays at pitch 1.1.
        Assert.Equal(("ui_hover", 0.5f), source.Playing.Select(p => (p.clip.name, p.volume)).Single());

        Host.Wait(1f);
        Input("select StartButton");
        Assert.True(Playing("ui_hover"));
        Find<UISoundPlayer>().PlayClick();
        Assert.True(Playing("ui_click"));
        Assert.Equal(1.1f, source.pitch);
    }
}
