/*
 * Keeps an on/off state for each effect type and writes that state, as a configured value, into
 * one parameter of the bound Cubism model. Awake builds the type-to-setting table from the
 * inspector list and seeds every configured type as off. BindModel attaches a model and writes all
 * states at once, and LateUpdate rewrites them every frame while a model is bound. States survive
 * model swaps, so Set and the snapshot or save restores may run with no model and take effect on
 * the next bind.
 */
using System.Collections.Generic;
using Live2D.Cubism.Core;
using UnityEngine;

/// <summary>
/// Live2Dに対して、UIではなく
/// 常時効果のON/OFFを適用する。
/// 
/// CubismParameter.Value を直接書き換える方式。
/// 毎フレーム値を設定することで、
/// 通常モーションとの共存問題を回避する。
/// </summary>
public class Live2DPersistentEffectController : MonoBehaviour
{
    [SerializeField]
    private List<Live2DPersistentEffectSetting> effectSettings = new List<Live2DPersistentEffectSetting>();

    /// <summary>
    /// Lookup built from effectSettings; for each type, only the first setting with a non-blank
    /// parameter id is kept.
    /// </summary>
    private readonly Dictionary<Live2DPersistentEffectType, Live2DPersistentEffectSetting> settings
        = new Dictionary<Live2DPersistentEffectType, Live2DPersistentEffectSetting>();

    /// <summary>
    /// Current state per type. It may also hold types with no setting, which are stored and
    /// reported by Get but never written to the model.
    /// </summary>
    private readonly Dictionary<Live2DPersistentEffectType, bool> states
        = new Dictionary<Live2DPersistentEffectType, bool>();

    private CubismModel model;
    private bool initialized;

    public void Initialize()
    {
        if (initialized) {
            return;
        }

        BuildSettings();
        initialized = true;
    }

    private void Awake()
    {
        BuildSettings();
    }

    public void BindModel(GameObject modelObject)
    {
        if (modelObject == null) {
            Debug.LogWarning("Live2D PersistentEffect : modelObject is null.");
            model = null;
            return;
        }

        model = modelObject.GetComponentInChildren<CubismModel>(true);
        if (model == null) {
            Debug.LogWarning("CubismModel not found.");
            return;
        }

        ApplyAll();
    }

    public void UnbindModel()
    {
        model = null;
    }

    public void Set(Live2DPersistentEffectType type, bool value)
    {
        // The state is recorded even when no model is bound, so BindModel writes it later.
        states[type] = value;
        Apply(type);
    }

    public bool Get(Live2DPersistentEffectType type)
    {
        // Unknown types read as off.
        return states.TryGetValue(type, out bool value) && value;
    }

    public void Clear(Live2DPersistentEffectType type)
    {
        Set(type, false);
    }

    public void ClearAll()
    {
        // Iterating a copy of the keys lets the loop write values without changing the collection
        // it is enumerating.
        foreach (Live2DPersistentEffectType type in new List<Live2DPersistentEffectType>(states.Keys))
        {
            states[type] = false;
        }

        ApplyAll();
    }

    private void LateUpdate()
    {
        if (model == null) {
            return;
        }

        ApplyAll();
    }

    public void ApplyAll()
    {
        if (model == null) {
            return;
        }

        foreach (Live2DPersistentEffectType type in states.Keys)
        {
            Apply(type);
        }
    }

    private void Apply(Live2DPersistentEffectType type)
    {
        if (model == null) {
            return;
        }

        if (!settings.TryGetValue(type, out Live2DPersistentEffectSetting setting)) {
            return;
        }

        CubismParameter parameter = FindParameter(setting.parameterId);
        if (parameter == null) {
            return;
        }

        // For example, a setting with offValue 0 and onValue 1 writes 1 while the effect is
        // enabled and 0 otherwise.
        parameter.Value = Get(type) ? setting.onValue : setting.offValue;
    }

    private void BuildSettings()
    {
        settings.Clear();

        foreach (Live2DPersistentEffectSetting setting in effectSettings)
        {
            if (setting == null || string.IsNullOrWhiteSpace(setting.parameterId)) {
                continue;
            }

            if (settings.ContainsKey(setting.type)) {
                Debug.LogWarning($"Duplicate Persistent Effect : {setting.type}");
                continue;
            }

            settings.Add(setting.type, setting);

            // Existing states are kept, so rebuilding the settings does not switch effects off.
            if (!states.ContainsKey(setting.type)) {
                states.Add(setting.type, false);
            }
        }
    }

    private CubismParameter FindParameter(string id)
    {
        if (model == null) {
            return null;
        }

        foreach (CubismParameter parameter in model.Parameters)
        {
            // Linear scan for the exact parameter id; it returns null when the model lacks that
            // parameter, and the effect is then left unapplied.
            if (parameter.Id == id) {
                return parameter;
            }
        }

        return null;
    }

    public PersistentEffectSnapshot CreateSnapshot()
    {
        PersistentEffectSnapshot snapshot = new PersistentEffectSnapshot();

        foreach (KeyValuePair<Live2DPersistentEffectType, bool> pair in states)
        {
            // The values are bools, so the snapshot is unaffected by later state changes.
            snapshot.states[pair.Key] = pair.Value;
        }

        return snapshot;
    }

    public void RestoreSnapshot(PersistentEffectSnapshot snapshot)
    {
        if (snapshot == null) {
            return;
        }

        // Every known type is reset first, so a type absent from the snapshot ends up off instead
        // of keeping its current value.
        foreach (Live2DPersistentEffectType type in new List<Live2DPersistentEffectType>(states.Keys))
        {
            states[type] = false;
        }

        foreach (KeyValuePair<Live2DPersistentEffectType, bool> pair in snapshot.states)
        {
            states[pair.Key] = pair.Value;
        }

        ApplyAll();
    }

    public List<PersistentEffectSaveData> CreateSaveData()
    {
        List<PersistentEffectSaveData> result = new List<PersistentEffectSaveData>();

        foreach (KeyValuePair<Live2DPersistentEffectType, bool> pair in states)
        {
            result.Add(new PersistentEffectSaveData
            {
                type = pair.Key,
                enabled = pair.Value
            });
        }

        return result;
    }

    public void RestoreSaveData(IEnumerable<PersistentEffectSaveData> data)
    {
        foreach (Live2DPersistentEffectType type in new List<Live2DPersistentEffectType>(states.Keys))
        {
            states[type] = false;
        }

        if (data != null)
        {
            foreach (PersistentEffectSaveData entry in data)
            {
                if (entry == null) {
                    continue;
                }

                // Entries may add types that have no setting; when a type repeats, the last
                // entry's value wins.
                states[entry.type] = entry.enabled;
            }
        }

        ApplyAll();
    }
}
