/*
 * Pages through a list of help pages in one panel. Awake hides the root, Show resets to the first
 * page and activates it, and Next and Previous step one page within bounds; each move calls
 * Refresh, which writes the page's text and image and updates the buttons and page counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HowToPlayPanel : MonoBehaviour
{
    [SerializeField]
    private List<HowToPlayPage> pages = new();

    [SerializeField]
    private GameObject root;

    [SerializeField]
    private TMP_Text titleText;

    [SerializeField]
    private TMP_Text bodyText;

    [SerializeField]
    private Image image;

    [SerializeField]
    private Button prevButton;

    [SerializeField]
    private Button nextButton;

    [SerializeField]
    private TMP_Text pageText;

    private int currentPage;

    private void Awake()
    {
        Hide();
    }

    public void Show()
    {
        // With no pages Show leaves the panel hidden, which also keeps Refresh from indexing an
        // empty list.
        if (pages.Count == 0)
        {
            return;
        }

        currentPage = 0;

        root.SetActive(true);

        Refresh();
    }

    public void Hide()
    {
        root.SetActive(false);
    }

    public void Next()
    {
        // On the last page Next does nothing; with 3 pages the last index is 2.
        if (currentPage >= pages.Count - 1)
        {
            return;
        }

        currentPage++;

        Refresh();
    }

    public void Previous()
    {
        if (currentPage <= 0)
        {
            return;
        }

        currentPage--;

        Refresh();
    }

    private void Refresh()
    {
        if (pages.Count == 0)
        {
            return;
        }

        HowToPlayPage page = pages[currentPage];

        titleText.text = page.title;

        bodyText.text = page.body;

        if (image != null)
        {
            image.sprite = page.image;

            // The image object is hidden whenever the page has no sprite.
            image.gameObject.SetActive(
                page.image != null);
        }

        // Buttons are disabled at the ends; e.g. index 0 of 3 pages disables previous and enables
        // next.
        prevButton.interactable =
            currentPage > 0;

        nextButton.interactable =
            currentPage < pages.Count - 1;

        if (pageText != null)
        {
            // Shows a one-based position; e.g. index 1 of 3 pages reads 2 / 3.
            pageText.text =
                $"{currentPage + 1} / {pages.Count}";
        }
    }
}
