/*
 * Persists the recognition states and the persistent Live2D effect states as one JSON string in
 * PlayerPrefs and restores them from it. HasCarryOver reports whether such data is currently
 * present. Initialize must come first, because it supplies the RecognitionManager and immediately
 * runs Load. Save and Delete keep HasCarryOver in step with what they write or remove.
 */
using UnityEngine;

public class CarryOverManager : MonoBehaviour
{
    private const string SaveKey = "CarryOverData";

    public bool HasCarryOver { get; private set; }

    [SerializeField]
    private Live2DPersistentEffectController persistentEffects;

    private RecognitionManager recognition;

    public void Initialize(RecognitionManager recognition)
    {
        this.recognition = recognition;
        Load();
    }

    public void Save()
    {
        if (recognition == null) {
            Debug.LogError("CarryOverManager : RecognitionManager is null.");
            return;
        }

        CarryOverSaveData data = new CarryOverSaveData
        {
            hasCarryOver = true,

            // 認知状態
            recognitionStates = recognition.CreateSaveData(),

            // 常時演出
            persistentEffects = persistentEffects.CreateSaveData()
        };

        string json = JsonUtility.ToJson(data);

        PlayerPrefs.SetString(SaveKey, json);
        PlayerPrefs.Save();

        HasCarryOver = true;
    }

    public void Load()
    {
        // A missing key, blank text, a failed parse or a stored false flag all count as no
        // carry-over and leave the current recognition and effect states untouched.
        if (!PlayerPrefs.HasKey(SaveKey))
        {
            HasCarryOver = false;
            return;
        }

        string json = PlayerPrefs.GetString(SaveKey);

        if (string.IsNullOrWhiteSpace(json))
        {
            HasCarryOver = false;
            return;
        }

        CarryOverSaveData data =
            JsonUtility.FromJson<CarryOverSaveData>(json);

        if (data == null || !data.hasCarryOver)
        {
            HasCarryOver = false;
            return;
        }

        recognition.RestoreSaveData(
            data.recognitionStates
        );

        persistentEffects.RestoreSaveData(
            data.persistentEffects
        );

        HasCarryOver = true;
    }

    /// <summary>
    /// Removing the key alone would leave the in-memory states in place, so both are cleared here
    /// as well; the null checks let this run even when Initialize has not supplied a
    /// RecognitionManager.
    /// </summary>
    public void Delete()
    {
        PlayerPrefs.DeleteKey(SaveKey);
        PlayerPrefs.Save();

        HasCarryOver = false;
        recognition?.Clear();
        persistentEffects?.ClearAll();
    }
}
