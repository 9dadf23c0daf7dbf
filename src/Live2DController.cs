/*
 * Owns the single Live2D character model on screen. ChangePose swaps in the prefab the database
 * lists for a pose, and the expression, motion, marker and effect calls act on whichever model is
 * loaded. Loading a model collects its controllers, model data, camera markers and event receiver,
 * binds the shared persistent-effect controller and then raises OnModelChanged. The current pose
 * is read from and written to the shared event context rather than kept here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Framework.Motion;
using UnityEngine;
using UnityEngine.UI;

public class Live2DController : MonoBehaviour
{
    [Header("Database")]
    [SerializeField]
    private CharacterModelDatabase database;

    [Header("View")]
    [SerializeField]
    private Transform root;

    [SerializeField]
    private RawImage view;

    [SerializeField]
    private Live2DMotionEventDispatcher motionEventDispatcher;

    private Live2DMotionEventReceiver motionEventReceiver;
    private CubismExpressionController expressionController;
    private GameObject currentModel;
    private Live2DModelData currentModelData;
    private CubismMotionController motionController;

    /// <summary>
    /// Camera markers found anywhere in the loaded model, inactive ones included; emptied whenever
    /// the model is cleared.
    /// </summary>
    private readonly List<CameraMarker> markers = new List<CameraMarker>();
    private TargetState currentState => PersistentRoot.Instance.EventContextProvider.Context.target.state;

    public static Live2DController Instance { get; private set; }

    public event Action OnModelChanged;

    private void Awake()
    {
        Instance = this;

        if (database == null) {
            Debug.LogError("CharacterModelDatabase is not assigned.");
        }
    }

    public string GetCurrentModelName()
    {
        if (currentModel == null) {
            return null;
        }

        return currentModel.name;
    }

    public void ChangePose(PoseType pose)
    {
        // A matching pose only skips the work while a model is loaded; with no model, the same
        // pose is loaded again.
        if (currentState.pose == pose && currentModel != null) {
            return;
        }

        if (pose == PoseType.None) {
            ClearModel();
            currentState.pose = PoseType.None;
            return;
        }

        // Takes the first database entry for the pose; if there is none, the old model and the
        // recorded pose stay as they were.
        PoseModelData data = database.poseModels.FirstOrDefault(x => x.pose == pose);
        if (data == null) {
            Debug.LogWarning($"PoseModelData not found : {pose}");
            return;
        }

        LoadModel(data);
        currentState.pose = pose;
    }

    public void ChangeExpression(string id)
    {
        if (currentModelData == null) {
            Debug.LogWarning("Cannot change expression. Model is not loaded : " + id);
            return;
        }

        if (expressionController == null) {
            Debug.LogWarning("CubismExpressionController is not available : " + id);
            return;
        }

        Live2DExpressionEntry entry = currentModelData.FindExpression(id);
        if (entry == null) {
            Debug.LogWarning("Expression not found : " + id);
            return;
        }

        // The entry maps the string id to a position in the Cubism expression controller's list,
        // which is what the controller switches on.
        expressionController.CurrentExpressionIndex = entry.index;
    }

    public void PlayMotion(string id, Live2DMotionPlayMode playMode = Live2DMotionPlayMode.Force)
    {
        if (currentModelData == null) {
            Debug.LogWarning("Cannot play motion. Model is not loaded : " + id);
            return;
        }

        if (motionController == null) {
            Debug.LogWarning("CubismMotionController is not available : " + id);
            return;
        }

        Live2DMotionEntry entry = currentModelData.FindMotion(id);
        if (entry == null || entry.clip == null) {
            Debug.LogWarning("Motion not found : " + id + ", name : " + currentModel.name);
            return;
        }

        // Only Force maps to PriorityForce; every other mode plays at PriorityNormal.
        int priority = playMode == Live2DMotionPlayMode.Force
            ? CubismMotionPriority.PriorityForce
            : CubismMotionPriority.PriorityNormal;

        Debug.Log(
            $"[PlayMotion] ID={id} / Clip={entry.clip.name} / Mode={playMode} / " +
            $"Priority={priority} / Model={currentModel.name} / Frame={Time.frameCount}"
        );

        motionController.PlayAnimation(entry.clip, 0, priority, entry.loop, 1f);
    }

    public void SetPersistentEffect(Live2DPersistentEffectType type, bool value)
    {
        Debug.Log("effect:" + type.ToString());

        // With no persistent-effect controller, Set is skipped and Get reports false.
        if (PersistentRoot.Instance.persistentEffects == null) {
            return;
        }

        PersistentRoot.Instance.persistentEffects.Set(type, value);
    }

    public bool GetPersistentEffect(Live2DPersistentEffectType type)
    {
        if (PersistentRoot.Instance.persistentEffects == null) {
            return false;
        }

        return PersistentRoot.Instance.persistentEffects.Get(type);
    }

    public void ClearPersistentEffects()
    {
        PersistentRoot.Instance.persistentEffects?.ClearAll();
    }

    private void LoadModel(PoseModelData data)
    {
        // The previous model is scheduled for destruction and its references are dropped before
        // the new instance is created.
        ClearModel();

        currentModel = Instantiate(data.prefab, root);

        // Passing true includes inactive children. Components that are missing stay null, and the
        // expression and motion calls then only log a warning.
        motionController = currentModel.GetComponentInChildren<CubismMotionController>(true);
        expressionController = currentModel.GetComponentInChildren<CubismExpressionController>(true);
        currentModelData = currentModel.GetComponentInChildren<Live2DModelData>(true);

        markers.Clear();
        markers.AddRange(currentModel.GetComponentsInChildren<CameraMarker>(true));

        motionEventReceiver = currentModel.GetComponentInChildren<Live2DMotionEventReceiver>(true);
        if (motionEventReceiver != null) {
            // Connects the model's event receiver to this scene's dispatcher; without this, the
            // model's user-data events are only logged.
            motionEventReceiver.Initialize(motionEventDispatcher);
        } else {
            Debug.LogWarning($"Live2DMotionEventReceiver not found : {data.pose}");
        }

        // Binding before raising OnModelChanged means listeners already see the effect parameters
        // written to the new model.
        PersistentRoot.Instance.persistentEffects?.BindModel(currentModel);
        OnModelChanged?.Invoke();
    }

    private void ClearModel()
    {
        // Unbinding first stops the effect controller from writing parameters to a model that is
        // about to be destroyed.
        PersistentRoot.Instance.persistentEffects?.UnbindModel();
        motionEventReceiver = null;

        if (currentModel != null) {
            Destroy(currentModel);
            currentModel = null;
        }

        motionController = null;
        expressionController = null;
        currentModelData = null;
        markers.Clear();
    }

    public CameraMarker GetMarker(CameraPreset preset)
    {
        // Returns the first marker with the preset, or null when no model is loaded or no marker
        // matches.
        foreach (CameraMarker marker in markers)
        {
            if (marker.preset == preset) {
                return marker;
            }
        }

        return null;
    }

    public void SetVisible(bool value)
    {
        if (view == null) {
            return;
        }

        view.enabled = value;
    }
}
