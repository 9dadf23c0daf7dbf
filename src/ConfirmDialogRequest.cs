/*
 * Text and callbacks for one confirm dialog. The title and both labels have defaults; the message
 * and both callbacks start null.
 */
using System;

public class ConfirmDialogRequest
{
    public string title = "確認";

    public string message;

    public string yesLabel = "はい";
    public string noLabel = "いいえ";

    public Action onYes;
    public Action onNo;
}
