/*
 * Singleton root that holds the cross-scene services and exposes them as properties. Awake keeps
 * the first instance and destroys any later duplicate's whole game object. It then builds the
 * recognition manager and sets starting recognition states. Next it initializes the event context
 * provider with the audio, effect, progress and scene loader references. Finally it marks itself
 * DontDestroyOnLoad and initializes the effect controller and the carry-over manager.
 */
using UnityEngine;

public class PersistentRoot : MonoBehaviour
{
    public static PersistentRoot Instance { get; private set; }

    [SerializeField]
    private GameResultStore resultStore;

    public GameResultStore ResultStore => resultStore;

    [SerializeField]
    private RecognitionDatabase recognitionDatabase;

    /// <summary>
    /// Created in code rather than serialized, so it is null until Awake has run.
    /// </summary>
    public RecognitionManager Recognition { get; private set; }

    [SerializeField]
    private CarryOverManager carryOver;

    public CarryOverManager CarryOver => carryOver;

    [SerializeField]
    public Live2DPersistentEffectController persistentEffects;

    [field: SerializeField]
    public GameSceneLoader SceneLoader { get; private set; }

    [field: SerializeField]
    public AudioManager Audio { get; private set;}

    [field: SerializeField]
    public EffectManager Effect { get; private set; }

    [field: SerializeField]
    public EventContextProvider EventContextProvider { get; private set; }

    [field: SerializeField]
    public UIAudioManager UIAudio { get; private set; }

    [field: SerializeField]
    public GameProgress GameProgress { get; private set; }
    
    [field: SerializeField]
    public ConfigManager ConfigManager { get; private set; }

    [field: SerializeField]
    public GameRecorder GameRecorder { get; private set; }

    [field: SerializeField]
    public RecognitionDatabase RecognitionDatabase { get; private set;}

    [field: SerializeField]
    public ConfirmDialogManager ConfirmDialogManager { get; private set;}

    private void InitializeRecognition()
    {
        // SetState does not store "Normal"; this line only clears any existing Tool entry, and
        // Tool reads back as Normal by default.
        Recognition.SetState("Tool", "Normal");

        Recognition.SetState("Rec", "Teaching");

        Recognition.SetState("You", "Teacher");

        Recognition.SetState("Exercize", "Stretch");
    }

    private void Awake()
    {

        // The duplicate returns before Instance or any setup is touched, so a second root never
        // runs initialization.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // The manager is built from the serialized RecognitionDatabase property, not from the
        // recognitionDatabase field.
        Recognition = new RecognitionManager(RecognitionDatabase);
        InitializeRecognition();
        // Arguments are positional. Only the audio, effect, progress and scene loader slots get
        // references here; the rest are passed null.
        EventContextProvider.Initialize(null, null, null, null, null, Audio, Effect, null, GameProgress, null,null, SceneLoader, null, null);
        DontDestroyOnLoad(gameObject);
        InitializeManagers();
    }

    /// <summary>
    /// The carry-over manager gets the recognition manager made in Awake, with its starting states.
    /// </summary>
    private void InitializeManagers()
    {
        persistentEffects.Initialize();
        carryOver.Initialize(Recognition);
    }
}
