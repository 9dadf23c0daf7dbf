// The host's part of Unity's scene loading: builds the Persistent, Title, Game and Result scenes
// as the editor's scene files would hold them, with their sample data. Each scene's objects are
// built under an inactive root, their serialized fields set, then activated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code on demand. Install must run first, because every builder reads Data,
/// and the sceneLoaded handler it registers calls Build with the loaded scene's name. Each builder
/// wires components to one another and to Data through Set, and activates its root last.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Created in Install and null before then, so a Build before Install fails on its first Data
    /// read.
    /// </summary>
    public static SampleData Data { get; private set; }

    /// <summary>
    /// Builds the boot scene and answers every later scene load.
    /// </summary>
    public static void Install()
    {
        Data = new SampleData();
        // The handler ignores the load mode, so any load of a given scene name builds the same
        // objects.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        // Install builds only this object itself; every other scene appears through the handler
        // above when it is loaded.
        var boot = new GameObject("Boot");
        boot.AddComponent<BootManager>();
    }

    public static void Build(string scene)
    {
        // Names must match exactly. An unknown name logs an error and builds nothing.
        switch (scene)
        {
            case "Persistent":
                BuildPersistent();
                break;
            case "Title":
                BuildTitle();
                break;
            case "Game":
                BuildGame();
                break;
            case "Result":
                BuildResult();
                break;
            default:
                Debug.LogError("No such scene : " + scene);
                break;
        }
    }

    // ---------------------------------------------------------------- helpers

    /// <summary>
    /// Sets a serialized field, private or not, or the backing field of a [field: SerializeField]
    /// property.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // Walks from the runtime type up through its base types, looking only at fields each level
        // declares itself. A search on a derived type does not return private fields of a base
        // class, so a private base field is found only on a later pass.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            // When no plain field has the name, the hidden field behind an auto-property of that
            // name is tried. This lets Set(persistentRoot, "SceneLoader", loader) work whether
            // SceneLoader is a field or such a property.
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                ?? type.GetField($"<{field}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                // The first match, the one nearest the runtime type, wins, so a derived field
                // hides a base field of the same name.
                info.SetValue(target, value);
                return;
            }
        }

        // A misspelt name throws instead of silently leaving a reference unset. The exception
        // names the runtime type and the field.
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>
    /// The root is created inactive, so components added under it get no Awake or OnEnable until
    /// the builder's final SetActive(true). By then Set has filled their fields.
    /// </summary>
    private static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// worldPositionStays false keeps the child's local position at zero under the parent. Passing
    /// active as false keeps a child off even after its root is activated, as for the Prefabs
    /// holders and the panels that start hidden.
    /// </summary>
    private static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Text defaults to empty, and Host.Screen prints only texts that are not empty, so such labels
    /// stay off the printed screen until something writes to them.
    /// </summary>
    private static TMP_Text Text(string name, GameObject parent, string text = "")
    {
        var label = Child(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Listeners are added in argument order, which is the order in which onClick calls them.
    /// </summary>
    private static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        var button = Child(name, parent).AddComponent<Button>();
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }

        return button;
    }

    /// <summary>
    /// A title button with its UISoundPlayer, which clicks before the button's own action.
    /// </summary>
    private static Button TitleButton(string name, GameObject parent)
    {
        Button button = Button(name, parent);
        button.onClick.AddListener(button.gameObject.AddComponent<UISoundPlayer>().PlayClick);
        return button;
    }

    /// <summary>
    /// The maximum defaults to 1, which the volume sliders use; the gauges pass 100.
    /// </summary>
    private static Slider Slider(string name, GameObject parent, float max = 1f)
    {
        var slider = Child(name, parent).AddComponent<Slider>();
        slider.maxValue = max;
        return slider;
    }

    /// <summary>
    /// playOnAwake is off, so activating the root starts no sound on its own.
    /// </summary>
    private static AudioSource Source(string name, GameObject parent)
    {
        var source = Child(name, parent).AddComponent<AudioSource>();
        source.playOnAwake = false;
        return source;
    }

    // ---------------------------------------------------------------- Persistent

    private static void BuildPersistent()
    {
        GameObject root = Root("PersistentRoot");
        var persistentRoot = root.AddComponent<PersistentRoot>();
        // Inactive holder for templates such as SESource below. It lives under the root but is
        // never active itself.
        GameObject prefabs = Child("Prefabs", root, false);

        var loader = Child("SceneLoader", root).AddComponent<GameSceneLoader>();

        GameObject audioObject = Child("Audio", root);
        var audio = audioObject.AddComponent<AudioManager>();
        Set(audio, "bgmSource", Source("BGM", audioObject));
        Set(audio, "voiceSource", Source("Voice", audioObject));
        var pool = Child("SEPool", audioObject).AddComponent<AudioSourcePool>();
        // The pool gets the inactive SESource as its template, while BGM and Voice are plain
        // children of Audio.
        Set(pool, "sourcePrefab", Source("SESource", prefabs));
        Set(audio, "sePool", pool);
        Set(audio, "cueDatabase", Data.CueDatabase);

        var effect = Child("Effect", root).AddComponent<EffectManager>();
        // The fade starts fully transparent. Host.Click treats every button as blocked while this
        // object's Image has raycastTarget set, and Host.Screen prints its alpha.
        var fade = Child("FadeOverlay", root).AddComponent<Image>();
        fade.color = new Color(0f, 0f, 0f, 0f);
        Set(effect, "fadeImage", fade);

        var provider = Child("EventContext", root).AddComponent<EventContextProvider>();

        GameObject uiAudioObject = Child("UIAudio", root);
        var uiAudio = uiAudioObject.AddComponent<UIAudioManager>();
        Set(uiAudio, "source", Source("UISource", uiAudioObject));
        Set(uiAudio, "cues", Data.UICues);

        var progress = Child("GameProgress", root).AddComponent<GameProgress>();

        GameObject configObject = Child("Config", root);
        var config = configObject.AddComponent<ConfigManager>();
        Set(config, "mixer", Data.Mixer);
        GameObject configPanel = Child("ConfigPanel", configObject, false);
        var configUI = configPanel.AddComponent<ConfigUI>();
        // Each volume name gives both field names and object names. For example, master becomes
        // the fields masterSlider and masterValue on the objects MasterSlider and MasterValue.
        foreach (string volume in new[] { "master", "bgm", "se", "voice", "ui" })
        {
            string title = char.ToUpper(volume[0]) + volume.Substring(1);
            Set(configUI, volume + "Slider", Slider(title + "Slider", configPanel));
            Set(configUI, volume + "Value", Text(title + "Value", configPanel));
        }

        GameObject toggleObject = Child("FullScreenToggle", configPanel);
        Set(toggleObject.AddComponent<FullScreenToggle>(), "toggle", toggleObject.AddComponent<Toggle>());
        // The close button calls ConfigUI.Close and the reset button calls
        // ConfigManager.ResetToDefault.
        Button("ConfigCloseButton", configPanel, configUI.Close);
        Button("ConfigResetButton", configPanel, config.ResetToDefault);
        Set(config, "ui", configUI);

        GameObject recorderObject = Child("GameRecorder", root);
        var recorder = recorderObject.AddComponent<GameRecorder>();
        // Each field name doubles as a type name once capitalised. For example, commandRecorder
        // looks up the type CommandRecorder in GameRecorder's assembly and adds it as a component.
        // The new component gets the progress reference and is stored in the recorder field of the
        // lowercase name.
        foreach (string name in new[] { "commandRecorder", "tagRecorder", "timelineRecorder" })
        {
            Component part = recorderObject.AddComponent(typeof(GameRecorder).Assembly.GetType(char.ToUpper(name[0]) + name.Substring(1)));
            Set(part, "progress", progress);
            Set(recorder, name, part);
        }

        // The manager and the dialog share one object. The yes and no labels are children of their
        // own buttons.
        GameObject dialogObject = Child("ConfirmDialog", root);
        var dialogManager = dialogObject.AddComponent<ConfirmDialogManager>();
        var dialog = dialogObject.AddComponent<ConfirmDialog>();
        GameObject dialogRoot = Child("ConfirmRoot", dialogObject);
        Set(dialog, "root", dialogRoot);
        Set(dialog, "titleText", Text("ConfirmTitle", dialogRoot));
        Set(dialog, "messageText", Text("ConfirmMessage", dialogRoot));
        Button yes = Button("YesButton", dialogRoot);
        Button no = Button("NoButton", dialogRoot);
        Set(dialog, "yesText", Text("YesLabel", yes.gameObject));
        Set(dialog, "noText", Text("NoLabel", no.gameObject));
        Set(dialog, "yesButton", yes);
        Set(dialog, "noButton", no);
        Set(dialogManager, "dialog", dialog);

        var resultStore = Child("ResultStore", root).AddComponent<GameResultStore>();
        var carryOver = Child("CarryOver", root).AddComponent<CarryOverManager>();
        // The only setting is AOV, mapped to ParamAOV, a parameter object that SampleData.Models
        // creates on the standing model.
        var effects = Child("PersistentEffects", root).AddComponent<Live2DPersistentEffectController>();
        Set(effects, "effectSettings", new List<Live2DPersistentEffectSetting>
        {
            new Live2DPersistentEffectSetting { type = Live2DPersistentEffectType.AOV, parameterId = "ParamAOV" }
        });
        Set(carryOver, "persistentEffects", effects);

        // PersistentRoot is filled last, once every part it references exists. The capitalised
        // names reach either fields or auto-properties through Set.
        Set(persistentRoot, "resultStore", resultStore);
        Set(persistentRoot, "RecognitionDatabase", Data.Recognition);
        Set(persistentRoot, "carryOver", carryOver);
        Set(persistentRoot, "persistentEffects", effects);
        Set(persistentRoot, "SceneLoader", loader);
        Set(persistentRoot, "Audio", audio);
        Set(persistentRoot, "Effect", effect);
        Set(persistentRoot, "EventContextProvider", provider);
        Set(persistentRoot, "UIAudio", uiAudio);
        Set(persistentRoot, "GameProgress", progress);
        Set(persistentRoot, "ConfigManager", config);
        Set(persistentRoot, "GameRecorder", recorder);
        Set(persistentRoot, "ConfirmDialogManager", dialogManager);
        // Activating the root here is what runs Awake and OnEnable on the active components built
        // above.
        root.SetActive(true);
    }

    // ---------------------------------------------------------------- Title

    private static void BuildTitle()
    {
        GameObject root = Root("Title");
        // The event manager and the runner sit on the root beside TitleManager, which receives the
        // manager and the title sequence.
        var eventManager = root.AddComponent<EventManager>();
        root.AddComponent<EventRunner>();
        var title = root.AddComponent<TitleManager>();
        Set(title, "eventManager", eventManager);
        Set(title, "titleSequence", Data.TitleSequence);
        Text("TitleLogo", root, "- Title -");

        // TitleButton has already added the click sound, so StartButton.OnClick, added second,
        // runs after it. The CarryOver button follows the same order.
        var start = TitleButton("StartButton", root).gameObject.AddComponent<StartButton>();
        start.GetComponent<Button>().onClick.AddListener(start.OnClick);
        var carryOver = TitleButton("CarryOverButton", root).gameObject.AddComponent<CarryOverButton>();
        carryOver.GetComponent<Button>().onClick.AddListener(carryOver.OnClick);

        // The panel and its root start active. Its previous, next and close buttons call the
        // panel's own methods.
        GameObject panelObject = Child("HowToPlayPanel", root);
        var panel = panelObject.AddComponent<HowToPlayPanel>();
        GameObject panelRoot = Child("HowToPlayRoot", panelObject);
        Set(panel, "pages", Data.HowToPlayPages);
        Set(panel, "root", panelRoot);
        Set(panel, "titleText", Text("PageTitle", panelRoot));
        Set(panel, "bodyText", Text("PageBody", panelRoot));
        Set(panel, "image", Child("PageImage", panelRoot).AddComponent<Image>());
        Set(panel, "prevButton", Button("PrevPageButton", panelRoot, panel.Previous));
        Set(panel, "nextButton", Button("NextPageButton", panelRoot, panel.Next));
        Set(panel, "pageText", Text("PageNumber", panelRoot));
        Button("HowToPlayCloseButton", panelRoot, panel.Hide);

        // The help, config and exit buttons each get their own component, whose method is the
        // button's second listener after the click sound.
        Button howToPlayButton = TitleButton("HowToPlayButton", root);
        var howToPlay = howToPlayButton.gameObject.AddComponent<HowToPlayButton>();
        Set(howToPlay, "panel", panel);
        howToPlayButton.onClick.AddListener(howToPlay.OnClick);
        Button configButton = TitleButton("ConfigButton", root);
        configButton.onClick.AddListener(configButton.gameObject.AddComponent<ConfigButton>().Click);
        Button exitButton = TitleButton("ExitButton", root);
        exitButton.onClick.AddListener(exitButton.gameObject.AddComponent<GameExitController>().RequestExit);

        // Both cues are looked up by id, and an unknown id throws while the scene is being built.
        var audioTest = Child("AudioTest", root).AddComponent<AudioTest>();
        Set(audioTest, "bgm", Data.Cue("bgm_game"));
        Set(audioTest, "se", Data.Cue("se_chime"));
        root.SetActive(true);
    }

    // ---------------------------------------------------------------- Game

    private static void BuildGame()
    {
        GameObject root = Root("Game");
        // All core managers are components of the one root object, so they start together when it
        // is activated.
        var flow = root.AddComponent<GameFlowManager>();
        var gameManager = root.AddComponent<GameManager>();
        var eventManager = root.AddComponent<EventManager>();
        root.AddComponent<EventRunner>();
        var commands = root.AddComponent<CommandManager>();
        var executor = root.AddComponent<CommandExecutor>();
        var stage = root.AddComponent<StageManager>();
        var turn = root.AddComponent<TurnManager>();
        var parameter = root.AddComponent<ParameterManager>();
        var burst = root.AddComponent<BurstManager>();
        var branch = root.AddComponent<BranchResolver>();
        var demo = root.AddComponent<DemoManager>();
        var target = root.AddComponent<TargetStatus>();
        var log = root.AddComponent<CommandLogManager>();
        var stock = root.AddComponent<Live2DMotionStock>();
        var stocker = root.AddComponent<BurstFinishMotionStocker>();
        GameObject prefabs = Child("Prefabs", root, false);

        // Starting gauges: trust 20, hypnosis 10, voltage 0, alert 10.
        target.parameter = new TargetParameter { Trust = 20, Hypnosis = 10, Voltage = 0, Alert = 10 };
        target.state = new TargetState();
        Set(stage, "stageData", Data.Stage);
        Set(parameter, "target", target);
        // Burst is assigned directly, not through Set.
        parameter.Burst = burst;
        Set(burst, "commandManager", commands);
        Set(branch, "database", Data.Branches);
        Set(demo, "demoEndDay", 4);
        Set(demo, "demoEndSequence", Data.DemoEndSequence);
        Set(log, "maxLog", 5);
        Set(stocker, "burstManager", burst);
        Set(stocker, "motionStock", stock);

        // Model and cameras
        GameObject live2DObject = Child("Live2D", root);
        var live2D = live2DObject.AddComponent<Live2DController>();
        var dispatcher = live2DObject.AddComponent<Live2DMotionEventDispatcher>();
        Set(dispatcher, "live2D", live2D);
        // The model template is built under this scene's inactive Prefabs holder, so it stays
        // inactive.
        Set(live2D, "database", Data.Models(prefabs));
        Set(live2D, "root", Child("ModelRoot", live2DObject).transform);
        Set(live2D, "view", Child("ModelView", live2DObject).AddComponent<RawImage>());
        Set(live2D, "motionEventDispatcher", dispatcher);

        GameObject cameraObject = Child("MainCamera", root);
        // Both cameras start at (0, 0, -10), while the MinFace marker sits at local (0, 1.2, -10)
        // on the model.
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        var focus = cameraObject.AddComponent<CameraFocusController>();
        Set(focus, "targetCamera", cameraObject.AddComponent<Camera>());
        GameObject miniObject = Child("MiniCamera", root);
        miniObject.transform.position = new Vector3(0f, 0f, -10f);
        var mini = miniObject.AddComponent<Live2DMiniCameraController>();
        Set(mini, "miniCamera", miniObject.AddComponent<Camera>());
        Set(mini, "live2D", live2D);
        // The mini camera's preset list holds MinFace, then None.
        Set(mini, "presetList", new List<CameraPreset> { CameraPreset.MinFace, CameraPreset.None });

        GameObject sceneObject = Child("SceneController", root);
        var sceneController = sceneObject.AddComponent<SceneController>();
        var background = sceneObject.AddComponent<BackgroundManager>();
        Set(background, "backgroundImage", Child("Background", sceneObject).AddComponent<Image>());
        var backgroundFade = Child("BackgroundFade", sceneObject).AddComponent<Image>();
        // The background fade starts transparent, like the persistent fade overlay.
        backgroundFade.color = new Color(0f, 0f, 0f, 0f);
        Set(background, "fadeImage", backgroundFade);
        Set(sceneController, "background", background);

        // Gameplay UI
        GameObject ui = Child("GameplayUI", root);
        // Host.Click checks this CanvasGroup for every button beneath GameplayUI, and
        // UIVisibilityController receives the same group.
        var group = ui.AddComponent<CanvasGroup>();
        var uiManager = ui.AddComponent<UIManager>();
        // Each gauge name gives a field pair. For example, trust becomes trustSlider on a
        // TrustGauge slider with maximum 100, and trustValueText on a Trust label.
        foreach (string gauge in new[] { "trust", "hypnosis", "voltage", "alert" })
        {
            string title = char.ToUpper(gauge[0]) + gauge.Substring(1);
            Set(uiManager, gauge + "Slider", Slider(title + "Gauge", ui, 100f));
            Set(uiManager, gauge + "ValueText", Text(title, ui));
        }

        Set(uiManager, "dayText", Text("Day", ui));
        Set(uiManager, "turnText", Text("Turn", ui));
        uiManager.categoryInfos = new List<CommandCategoryInfo>
        {
            new CommandCategoryInfo { category = CommandCategory.Special, displayName = "Special", color = new Color(0.9f, 0.4f, 0.6f), icon = Data.Texture("icon_special") }
        };

        GameObject panelObject = Child("CommandPanel", ui);
        var panel = panelObject.AddComponent<CommandPanel>();
        GameObject content = Child("CommandContent", panelObject);
        Text("CommandHint", content, "Choose a command.");
        // Five cards, Command1 to Command5. Each has its own Button wired to CommandButton.OnClick
        // and its own CanvasGroup, which Host.Click checks along with the GameplayUI group above
        // it.
        var buttons = new CommandButton[5];
        for (int i = 0; i < buttons.Length; i++)
        {
            string name = "Command" + (i + 1);
            GameObject card = Child(name, panelObject);
            var button = card.AddComponent<Button>();
            var commandButton = card.AddComponent<CommandButton>();
            button.onClick.AddListener(commandButton.OnClick);
            Set(commandButton, "button", button);
            Set(commandButton, "rect", card.transform);
            Set(commandButton, "canvasGroup", card.AddComponent<CanvasGroup>());
            Set(commandButton, "commandPanel", panel);
            Set(commandButton, "commandNameText", Text(name + "Name", card));
            Set(commandButton, "categoryText", Text(name + "Category", card));
            Set(commandButton, "categoryBackground", Child(name + "CategoryBackground", card).AddComponent<Image>());
            Set(commandButton, "icon", Child(name + "Icon", card).AddComponent<RawImage>());
            Set(commandButton, "successRateText", Text(name + "Rate", card));
            Set(commandButton, "effectSummaryText", Text(name + "Preview", card));
            Set(commandButton, "descriptionText", Text(name + "Description", card));
            Set(commandButton, "highlight", Child(name + "Highlight", card).AddComponent<Image>());
            buttons[i] = commandButton;
        }

        Set(panel, "contentRoot", content.transform);
        Set(panel, "commandManager", commands);
        Set(panel, "buttons", buttons);

        GameObject dialogueObject = Child("Dialogue", ui);
        var dialogue = dialogueObject.AddComponent<DialogueManager>();
        var dialoguePanel = dialogueObject.AddComponent<DialoguePanel>();
        // The dialogue root starts inactive, so its texts and next button are hidden until
        // something activates it.
        GameObject dialogueRoot = Child("DialogueRoot", dialogueObject, false);
        Set(dialoguePanel, "root", dialogueRoot);
        Set(dialoguePanel, "speakerText", Text("Speaker", dialogueRoot));
        Set(dialoguePanel, "messageText", Text("Message", dialogueRoot));
        Set(dialoguePanel, "nextIcon", Text("NextIcon", dialogueRoot, "▼").gameObject);
        // The NextButton component is added before its Button, and the Button's listener calls it.
        // UIManager also receives this Button.
        var next = Child("NextButton", dialogueRoot).AddComponent<NextButton>();
        var nextButton = next.gameObject.AddComponent<Button>();
        nextButton.onClick.AddListener(next.OnClick);
        Set(dialogue, "panel", dialoguePanel);
        Set(uiManager, "nextButton", nextButton);

        GameObject logObject = Child("CommandLog", ui);
        var logUI = logObject.AddComponent<CommandLogUI>();
        // The log item template lives under the inactive Prefabs holder and is passed to the log
        // UI as its prefab.
        GameObject logItem = Child("LogItem", prefabs);
        var item = logItem.AddComponent<CommandLogItem>();
        Set(item, "commandName", Text("LogName", logItem));
        Set(item, "icon", Child("LogIcon", logItem).AddComponent<RawImage>());
        Set(item, "Parameter", Text("LogParameter", logItem));
        Set(logUI, "root", Child("LogContent", logObject).transform);
        Set(logUI, "prefab", item);
        Set(logUI, "SuccessTexture", Data.Texture("log_success"));
        Set(logUI, "FailTexture", Data.Texture("log_fail"));
        Set(logUI, "SuccessColor", new Color(0.3f, 0.8f, 0.4f));
        Set(logUI, "FailColor", new Color(0.8f, 0.3f, 0.3f));

        var counterUI = Child("CommandCounter", ui).AddComponent<CommandCounterUI>();
        // One counter view per command, in Data.Commands order, with labels named Counter_ and
        // CounterBurst_ plus the id, such as Counter_talk.
        Set(counterUI, "views", Data.Commands.Select(c => new CommandCounterView
        {
            command = c,
            title = Text("Counter_" + c.commandId, counterUI.gameObject),
            burstText = Text("CounterBurst_" + c.commandId, counterUI.gameObject)
        }).ToList());
        var tagUI = Child("TagCounter", ui).AddComponent<TagCounterUI>();
        // Tag titles start as ??? while their count labels start empty.
        Set(tagUI, "views", Data.Tags.Select(t => new TagCounterView
        {
            tag = t,
            title = Text("TagTitle_" + t.tagId, tagUI.gameObject, "???"),
            text = Text("TagCount_" + t.tagId, tagUI.gameObject)
        }).ToList());

        GameObject finishObject = Child("FinishMotionButton", ui);
        var finish = finishObject.AddComponent<FinishMotionButton>();
        var finishButton = finishObject.AddComponent<Button>();
        finishButton.onClick.AddListener(finish.OnClick);
        Set(finish, "button", finishButton);
        Set(finish, "icon", Child("FinishIcon", finishObject).AddComponent<Image>());
        Set(finish, "lockedSprite", new Sprite { name = "finish_locked" });
        Set(finish, "activeSprite", new Sprite { name = "finish_active" });
        Set(finish, "motionStock", stock);
        Set(finish, "live2D", live2D);

        var back = Child("BackToTitleButton", ui).AddComponent<BackToTitleButton>();
        back.GetComponent<Button>().onClick.AddListener(back.OnClick);
        // The focus buttons call the mini camera's NextFocus and PreviousFocus.
        Button("NextFocusButton", ui, mini.NextFocus);
        Button("PreviousFocusButton", ui, mini.PreviousFocus);

        var visibility = root.AddComponent<UIVisibilityController>();
        Button("HideUIButton", ui, visibility.HideUI);
        // RestoreUI hangs off the root, not GameplayUI. The GameplayUI CanvasGroup is therefore
        // not among ShowUIButton's parents, and Host.Click is not blocked by it.
        GameObject restore = Child("RestoreUI", root);
        Button("ShowUIButton", restore, visibility.ShowUI);
        Set(visibility, "gameplayUI", group);
        Set(visibility, "restoreUIRoot", restore);

        // Cross references are set after every component exists and before activation.
        Set(flow, "eventManager", eventManager);
        Set(flow, "commandManager", commands);
        Set(flow, "stage", stage);
        Set(flow, "turn", turn);
        Set(flow, "parameter", parameter);
        Set(flow, "dialogue", dialogue);
        Set(flow, "live2D", live2D);
        Set(flow, "target", target);
        Set(flow, "branch", branch);
        Set(flow, "burst", burst);
        Set(flow, "sceneController", sceneController);
        Set(flow, "cameraFocusController", focus);
        Set(flow, "demoManager", demo);
        Set(commands, "eventManager", eventManager);
        Set(commands, "database", Data.CommandDatabase);
        Set(commands, "commandPanel", panel);
        Set(commands, "gameFlow", flow);
        Set(executor, "eventManager", eventManager);
        Set(executor, "gameFlow", flow);
        Set(gameManager, "commandPanel", panel);
        Set(gameManager, "commandManager", commands);
        root.SetActive(true);
    }

    // ---------------------------------------------------------------- Result

    private static void BuildResult()
    {
        GameObject root = Root("Result");
        var manager = root.AddComponent<ResultManager>();
        // Two farewell entries, both using the {You} key.
        Set(manager, "farewellEntries", new List<ResultFarewellEntry>
        {
            new ResultFarewellEntry { text = "See you tomorrow, {You}." },
            new ResultFarewellEntry { text = "Thank you, {You}." }
        });
        var view = root.AddComponent<ResultView>();
        Set(view, "farewellText", Text("Farewell", root));
        Set(view, "resultManager", manager);

        var controller = root.AddComponent<ResultUIController>();
        // Each pair names a controller field and its label object. For example, trust goes to a
        // ResultTrust label, and favoriteBurstCommand goes to ResultFavorite.
        foreach (var (field, name) in new[]
        {
            ("trust", "ResultTrust"), ("hypnosis", "ResultHypnosis"), ("voltage", "ResultVoltage"), ("alert", "ResultAlert"),
            ("totalDay", "ResultDays"), ("burstCount", "ResultBursts"), ("burstTagCount", "ResultTagged"),
            ("specialCount", "ResultSpecial"), ("burstRate", "ResultBurstRate"), ("favoriteBurstCommand", "ResultFavorite")
        })
        {
            Set(controller, field, Text(name, root));
        }

        GameObject prefabs = Child("Prefabs", root, false);
        // The row template sits under the inactive Prefabs holder. The timeline receives it
        // together with a TimelineContent root.
        GameObject row = Child("TimelineRow", prefabs);
        var rowView = row.AddComponent<BurstTimelineItemView>();
        Set(rowView, "commandName", Text("RowCommand", row));
        Set(rowView, "day", Text("RowDay", row));
        Set(rowView, "turn", Text("RowTurn", row));
        GameObject timelineObject = Child("Timeline", root);
        var timeline = timelineObject.AddComponent<BurstTimelineView>();
        Set(timeline, "prefab", rowView);
        Set(timeline, "contentRoot", Child("TimelineContent", timelineObject).transform);
        Set(controller, "timeline", timeline);

        // The result screen has its own back button, wired the same way as the one in the Game
        // scene.
        var back = Child("BackToTitleButton", root).AddComponent<BackToTitleButton>();
        back.GetComponent<Button>().onClick.AddListener(back.OnClick);
        root.SetActive(true);
    }
}
