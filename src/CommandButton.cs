/*
 * Displays one command choice in the command panel. Initialize fills the name, category label,
 * icon, colour, success rate, description and effect summary from a CommandData and the shared
 * event context, then returns the card to its normal look. Select, Dim and Normal switch between
 * highlighted, faded and clickable states through the canvas group and highlight image. OnClick
 * hands the command to CommandManager. PlayAppear slides the card up into the layout position
 * captured in Awake.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CommandButton : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI commandNameText;

    [SerializeField]
    private TextMeshProUGUI categoryText;
    [SerializeField]
    private Image categoryBackground;

    [SerializeField]
    private CommandPanel commandPanel;
    [SerializeField]
    private RawImage icon;

    [SerializeField]
    private TextMeshProUGUI successRateText;

    [SerializeField]
    private TextMeshProUGUI effectSummaryText;

    private CommandData commandData;

    [SerializeField]
    private TextMeshProUGUI descriptionText;

    [SerializeField]
    private Button button;
    
    [SerializeField]
    private RectTransform rect;

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Image highlight;


    private Vector2 defaultPosition;

    public CommandData Command
    {
        get
        {
            return commandData;
        }
    }

    private void Awake()
    {
        // Store initial position
        defaultPosition = rect.anchoredPosition;
    }

    public void Initialize(CommandData command)
    {
        commandData = command;
        commandNameText.text=PersistentRoot.Instance.Recognition.Resolve(command.displayName);
        var info = UIManager.Instance.categoryInfos.Find(cs => cs.category == command.category);

        categoryText.text = info.displayName;

        icon.texture = info.icon;

        categoryBackground.color = info.color;

        // The success rate is computed from the shared context, so the command is written into it
        // first. The context still points at this command after the call, until something else
        // sets it.
        var context=PersistentRoot.Instance.EventContextProvider.Context;
        context.command = command;

        successRateText.text = JudgeCalculator.CalculateSuccessRate(context).ToString();

        descriptionText.text=PersistentRoot.Instance.Recognition.Resolve(command.description);
        
        effectSummaryText.text=command.previewSuccess.ToSummary();

        // Resets any highlight or dimming left from a previous hand.
        Normal();
    }
    
    public void SetInteractable(bool value)
    {
        button.interactable = value;
    }

    public void OnClick()
    {
        // CommandManager locks the panel on this choice and starts execution.
        CommandManager.Instance.SelectCommand(commandData);
    }
    
    public void Select()
    {
        highlight.enabled = true;

        // The chosen card stays fully visible but takes no more clicks.
        canvasGroup.alpha = 1.0f;

        canvasGroup.interactable = false;
    }

    public void Dim()
    {
        highlight.enabled = false;

        // Other cards fade to 35% opacity and stop taking input while a choice runs.
        canvasGroup.alpha = 0.35f;

        canvasGroup.interactable = false;
    }

    public void Normal()
    {
        highlight.enabled = false;

        canvasGroup.alpha = 1.0f;

        canvasGroup.interactable = true;
    }
    
    public void PlayAppear()
    {
        // Cancels position and scale tweens on rect from an earlier call before resetting the
        // start values.
        rect.DOKill();

        // Start below the default position
        rect.anchoredPosition =
            defaultPosition + Vector2.down * 120f;

        // Initial scale
        rect.localScale = Vector3.one * 0.9f;

        // Initial opacity
        canvasGroup.alpha = 0f;

        Sequence sequence = DOTween.Sequence();

        sequence.Join(
            rect.DOAnchorPos(
                defaultPosition,
                0.35f
            ).SetEase(Ease.OutBack)
        );

        sequence.Join(
            rect.DOScale(
                1f,
                0.35f
            )
        );

        sequence.Join(
            canvasGroup.DOFade(
                1f,
                0.25f
            )
        );
    }
}
