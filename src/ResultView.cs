/*
 * Shows one farewell text on Start, chosen by the serialized Index and resolved through
 * ResultManager. An index outside the manager's list shows an empty text.
 */
using UnityEngine;

public class ResultView : MonoBehaviour
{
    //--------------------------------
    // Farewell
    //--------------------------------
    [SerializeField]
    private TMPro.TMP_Text farewellText;
    [SerializeField]
    private int Index;
    [SerializeField]
    private ResultManager resultManager;

    private void Start()
    {
        ShowFarewell();
    }

    private void ShowFarewell()
    {
        farewellText.text =
            resultManager
                .GetFarewellText(Index);
    }
}
