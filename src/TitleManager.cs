/*
 * On title start, stops the voice and all sound effects through the static AudioManager instance,
 * then plays the title event sequence with the persistent root's shared event context. BGM is not
 * stopped here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{
    [SerializeField]private EventManager eventManager;
    [SerializeField] private EventSequence titleSequence;

    private void Start()
    {
        //SE,Voice停止
        AudioManager.Instance.StopVoice();
        AudioManager.Instance.StopAllSE();
        //タイトルシーケンス再生
        eventManager.Play(titleSequence,PersistentRoot.Instance.EventContextProvider.Context);
    }
}
