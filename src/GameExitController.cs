/*
 * Handles an exit request by quitting at once when there is no confirm dialog manager, and
 * otherwise by asking first and quitting only on yes.
 */
using UnityEngine;

public class GameExitController : MonoBehaviour
{
    public void RequestExit()
    {
        ConfirmDialogManager confirmDialogManager=PersistentRoot.Instance.ConfirmDialogManager;

        if(confirmDialogManager==null){
            Quit();
            return;
        }

        // Answering no does nothing and leaves the game running.
        ConfirmDialogRequest request=new ConfirmDialogRequest
        {
            message="ゲームを終了しますか？",
            onYes=Quit,
            onNo=()=>{}
        };

        confirmDialogManager.Show(request);
    }

    void Quit()
    {
        Application.Quit();
    }
}
