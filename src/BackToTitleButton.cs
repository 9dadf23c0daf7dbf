/*
 * Asks for confirmation through the shared confirm dialog when clicked. Only the yes choice
 * disables the button, saves carry-over data and loads the title scene with a fade through the
 * persistent root's scene loader. The button is the component on the same object, fetched in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BackToTitleButton : MonoBehaviour
{
    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
    }
    
    public void OnClick()
    {
        Debug.Log("click");
        // The onYes callback is the only path to BackToTitle. onNo is left unset, so choosing no
        // runs nothing here.
        ConfirmDialogManager.Instance.Show(new ConfirmDialogRequest
        {

            title = "タイトルへ戻る",

            message =
                "タイトルへ戻りますか？",

            yesLabel = "戻る",
            noLabel = "キャンセル",

            onYes = () =>
            {
                BackToTitle();
            }
        });


    }

    /// <summary>
    /// Save is called before the load is requested, while the current scene is still loaded.
    /// </summary>
    private void BackToTitle()
    {
        //多重押し防止
        button.interactable = false;

        //キャリーオーバー保存
        PersistentRoot
            .Instance.CarryOver.Save();

        //タイトルへ
        PersistentRoot
            .Instance
            .SceneLoader.LoadScene(
                scene: SceneType.Title,
                mode: SceneLoadMode.Single,
                useFade: true
            );
    }
}
