/*
 * Sits on the model and forwards each user-data string to the dispatcher set by Initialize; until
 * that call is made, it warns and drops the string.
 */
using UnityEngine;

public class Live2DMotionEventReceiver : MonoBehaviour
{
    private Live2DMotionEventDispatcher dispatcher;

    public void Initialize(Live2DMotionEventDispatcher dispatcher)
    {
        this.dispatcher = dispatcher;
    }

    public void UserDataEventListener(string value)
    {
        if (dispatcher == null) {
            Debug.LogWarning("Live2D MotionEventDispatcher is not initialized : " + value);
            return;
        }

        dispatcher.Receive(value);
    }
}
