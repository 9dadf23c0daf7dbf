/*
 * Starts a new game. It ignores clicks while a scene is loading, then disables itself, fades out
 * BGM over half a second, deletes the carry-over data and loads the game scene with a fade.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class StartButton : MonoBehaviour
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

        //carryoverデータ削除
        PersistentRoot.Instance.CarryOver.Delete();


        // This is the same load as the carry-over button's; the Delete call above is the only
        // difference in the path.
        PersistentRoot.Instance.SceneLoader.LoadScene(
            SceneType.Game,
            SceneLoadMode.Single,
            true);

    }
}
