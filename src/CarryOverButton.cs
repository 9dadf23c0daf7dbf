/*
 * Continues a game by fading out the BGM over half a second and loading the game scene with a
 * fade. Unlike the start button, it leaves the carry-over data in place.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CarryOverButton : MonoBehaviour
{
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    public void OnClick()
    {
         //二重押し防止
        if (PersistentRoot.Instance.SceneLoader.IsLoading)
        {
            return;
        }

        //以降押せなくする
        button.interactable
            = false;

        //BGM停止
        PersistentRoot.Instance.Audio.FadeOutBGM(0.5f);

        PersistentRoot.Instance.SceneLoader.LoadScene(
            SceneType.Game,
            SceneLoadMode.Single,
            true);

    }
}
