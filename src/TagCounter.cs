/*
 * Counts how often each command tag is used and raises OnChanged with the tag and its new count
 * after every increment. Unlike CommandCounter.Get, reading an unseen or null tag returns 0
 * without adding an entry.
 */
using System;
using System.Collections.Generic;

public class TagCounter
{
    private readonly Dictionary<CommandTagData, int> counts =
        new Dictionary<CommandTagData, int>();

    /// <summary>
    /// タグ使用数変更時に通知
    /// </summary>
    public event Action<CommandTagData, int> OnChanged;

    /// <summary>
    /// タグ回数を加算
    /// </summary>
    public void Add(CommandTagData tag)
    {
        // A null tag throws here, because Dictionary rejects null keys.
        if (!counts.ContainsKey(tag))
        {
            counts[tag] = 0;
        }

        counts[tag]++;

        OnChanged?.Invoke(
            tag,
            counts[tag]
        );
    }

    /// <summary>
    /// 指定タグの回数取得
    /// </summary>
    public int Get(CommandTagData tag)
    {
        if (tag == null)
        {
            return 0;
        }

        if (!counts.TryGetValue(tag, out int value))
        {
            return 0;
        }

        return value;
    }

    /// <summary>
    /// 全データ取得
    /// </summary>
    public Dictionary<CommandTagData, int> GetAll()
    {
        // Returns a copy, so callers cannot change the counts through it.
        return new Dictionary<CommandTagData, int>(counts);
    }
}
