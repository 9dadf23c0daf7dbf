/*
 * Lists key, state and text entries. Resolve scans them in order and returns the text of the first
 * entry matching both key and state. With no match the key comes back wrapped in braces; for
 * example, key "You" gives "{You}".
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(
    menuName =
        "Recognition/RecognitionDatabase")]
public class RecognitionDatabase
    : ScriptableObject
{
    public List<
        RecognitionEntry>
        entries;

    public string Resolve(
        string key,
        string state)
    {
        foreach (var e
            in entries)
        {
            if (e.key == key &&
                e.state == state)
            {
                return e.text;
            }
        }

        return "{" + key + "}";
    }
}
