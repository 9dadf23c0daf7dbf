/*
 * Plays a dialogue line by line. Show copies the asset's lines into a queue and displays the
 * first, and each Next dequeues another. For every line the effects start first, and when the line
 * names a scene, the text waits for that scene change to complete. When the queue runs dry, the
 * panel hides and the stored finished callback fires.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager Instance { get; private set; }

    [SerializeField]
    private DialoguePanel panel;
    private readonly Queue<DialogueLine> queue=new Queue<DialogueLine>();

    private Action onFinished;

    void Awake()
    {
        Instance=this;
    }

    public void Show(DialogueData dialogue,Action finished=null)
    {
        // Clearing first makes a new Show discard any unfinished dialogue, and the old callback is
        // replaced without being called.
        queue.Clear();

        foreach(DialogueLine line in dialogue.lines)
        {
            queue.Enqueue(line);
        }

        onFinished=finished;
        ShowNext();
    }

    void ShowNext()
    {
        if(queue.Count==0)
        {
            panel.Hide();
            // Cleared before the callback, so a later Next does not fire it again.
            Action temp=onFinished;
            onFinished=null;
            temp?.Invoke();
            return;
        }

        EventContext context=PersistentRoot.Instance.EventContextProvider.Context;
        DialogueLine line=queue.Dequeue();

        PlayEffects(line);

        // The effects have already started by now, and only the text waits for the scene change's
        // completion callback.
        if(line.scene!=null)
        {
            context.sceneController.Change(
                line.scene,
                ()=>
                {
                    ShowDialogue(line);
                }
            );
            return;
        }

        ShowDialogue(line);
    }

    void PlayEffects(DialogueLine line)
    {
        EventContext context=PersistentRoot.Instance.EventContextProvider.Context;

        if(line.changePose)
        {
            context.live2D.ChangePose(line.pose);
        }
        if(!string.IsNullOrEmpty(line.expression))
        {
            context.live2D.ChangeExpression(line.expression);
        }
        if(!string.IsNullOrEmpty(line.motion))
        {
            context.live2D.PlayMotion(line.motion,Live2DMotionPlayMode.Force);
        }
        if(line.voice!=null)
        {
            context.audio.PlayVoice(line.voice);
        }
        if(line.se!=null)
        {
            context.audio.PlaySE(line.se);
        }
        if(line.bgm!=null)
        {
            context.audio.PlayBGM(line.bgm);
        }

        // Focus runs for every line, even with no camera set, and is told whether the pose
        // changed.
        context.camera.Focus(line.camera,line.changePose);
    }

    void ShowDialogue(DialogueLine line)
    {
        // The raw text passes through the recognition resolver before it is displayed.
        string resolvedText =
        PersistentRoot.Instance.Recognition.Resolve(line.text);

    panel.Show(
        line,
        resolvedText);
    }

    /// <summary>
    /// Next on an empty queue with no pending callback just hides the panel again.
    /// </summary>
    public void Next()
    {
        ShowNext();
    }
}
