/*
 * Inspector binding between a tag and the two text fields showing its title and count.
 */
using TMPro;

[System.Serializable]
public class TagCounterView
{
    public CommandTagData tag;

    public TMP_Text title;
    public TMP_Text text;
}
