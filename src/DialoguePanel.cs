/*
 * View for one dialogue line that sets the speaker label, the message text and the next icon, and
 * shows its root object.
 */
using UnityEngine;
using TMPro;

public class DialoguePanel : MonoBehaviour
{
    [SerializeField]
    private GameObject root;
    [SerializeField]
    private TMP_Text speakerText;
    [SerializeField]
    private TMP_Text messageText;
    [SerializeField]
    private GameObject nextIcon;

    public void Show(DialogueLine line,string displayText)
    {
        // The name is blanked when there is no speaker or the speaker hides its name, so a
        // previous speaker's name never lingers.
        if(line.speaker!=null && line.speaker.showName)
        {
            speakerText.text=line.speaker.displayName;
        }
        else
        {
            speakerText.text="";
        }

        messageText.text=displayText;

        root.SetActive(true);
        // The next icon appears only for lines that wait for a click.
        nextIcon.SetActive(line.waitForClick);
    }

    public void Hide()
    {
        root.SetActive(false);
    }
}
