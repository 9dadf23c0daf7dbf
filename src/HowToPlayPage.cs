/*
 * One serializable help page: a title, a multi-line body and an optional image.
 */
using UnityEngine;

[System.Serializable]
public class HowToPlayPage
{
    public string title;

    [TextArea(3,10)]
    public string body;

    public Sprite image;
}
