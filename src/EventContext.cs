using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コマンド実行時に共通で受け渡すコンテキスト
/// </summary>
public class EventContext
{
    /// <summary>
    /// 現在実行中コマンド
    /// </summary>
    public CommandData command;

    /// <summary>
    /// 対象状態
    /// </summary>
    public TargetStatus target;

    public StageManager stage;

    public DialogueManager dialogue;

    /// <summary>
    /// ターン管理
    /// </summary>
    public TurnManager turn;

    /// <summary>
    /// パラメータ管理
    /// </summary>
    public ParameterManager parameter;

    /// <summary>
    /// Live2Dなどの表示制御
    /// </summary>
    public Live2DController live2D;
    public CameraFocusController camera;


    /// <summary>
    /// 任意の拡張オブジェクト
    /// </summary>
    public object userData;

    /// <summary>
    /// プレイヤーがタップしたイベント
    /// </summary>
    public EventData CurrentEvent;

    /// <summary>
    /// 次に進むイベント
    /// </summary>
    public EventData nextEvent;

    public EffectManager effect;

    public AudioManager audio;


    public GameSceneLoader sceneLoader;


    //  SceneController
    public SceneController sceneController;

    public GameProgress progress;

    public BranchResolver reaction;

    
    public BurstManager burst;

    public JudgeResult judgeResult;

    /// <summary>
    /// 強制ターン終了
    /// </summary>
    public bool finishTurn;

 /// <summary>
 /// Starts empty for every new context.
 /// </summary>
 public List<CommandTagData> tags = new List<CommandTagData>();

 public bool rareTriggered;

}
