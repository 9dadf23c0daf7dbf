/*
 * Plays UI sounds through PersistentRoot's UIAudio: the hover cue on pointer enter, and the click
 * cue when PlayClick is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISoundPlayer : MonoBehaviour, IPointerEnterHandler, ISelectHandler
{
    [SerializeField]
    private UISE click = UISE.Click;

    [SerializeField]
    private UISE hover = UISE.Hover;

    public void PlayClick()
    {
        PersistentRoot.Instance.UIAudio.Play(click);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        PersistentRoot.Instance.UIAudio.Play(hover);
    }

    public void OnSelect(BaseEventData eventData)
    {
        // Selection plays UISE.Hover, not the hover field.
        PersistentRoot.Instance.UIAudio.Play(UISE.Hover);
    }
}
