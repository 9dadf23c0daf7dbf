/*
 * Forwards a click to DialogueManager.Instance.Next.
 */
using UnityEngine;

public class NextButton : MonoBehaviour
{
    public void OnClick()
    {
        DialogueManager.Instance.Next();
    }

}
