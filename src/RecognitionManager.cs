/*
 * Keeps a per-key state map and uses it to replace {Key} placeholders in text with state-specific
 * text from the database. "Normal" is the implicit default. SetState removes the key for it or a
 * blank state, GetState returns it for missing keys, and restores skip it, so the map holds only
 * non-Normal states. The map can be copied out and back as a snapshot dictionary or as a list of
 * save records; both restores clear the map first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class RecognitionManager
{
    private readonly
        RecognitionDatabase
        database;

    private readonly Dictionary<
        string,
        string>
        states = new();

    public RecognitionManager(
        RecognitionDatabase database)
    {
        this.database = database;
    }

    public void SetState(
        string key,
        string state)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(state) ||
            state == "Normal")
        {
            states.Remove(key);

            return;
        }

        // Overwrites any earlier state for the same key.
        states[key] = state;
    }

    public string GetState(
        string key)
    {
        if (states.TryGetValue(
            key,
            out var state))
        {
            return state;
        }

        return "Normal";
    }

    public string Resolve(
        string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        // Placeholder names are ASCII letters, digits and underscores. For example, "Hi {You}"
        // with You set to "Teacher" becomes "Hi " plus the You/Teacher entry's text. Braces around
        // other characters are left as they are. The database must be set whenever the text
        // contains a placeholder.
        return Regex.Replace(
            text,
            @"\{([A-Za-z0-9_]+)\}",
            match =>
            {
                string key =
                    match.Groups[1].Value;

                string state =
                    GetState(key);

                return database.Resolve(
                    key,
                    state
                );
            }
        );
    }

    /// <summary>
    /// The snapshot gets its own dictionary, so later SetState calls do not change it.
    /// </summary>
    public RecognitionSnapshot CreateSnapshot()
    {
        var snapshot = new RecognitionSnapshot();

        foreach (var pair in states)
        {
            snapshot.states[pair.Key] = pair.Value;
        }

        return snapshot;
    }

    public void RestoreSnapshot(RecognitionSnapshot snapshot)
    {
        // Clearing first means a null snapshot resets every key to Normal.
        states.Clear();

        if (snapshot == null)
        {
            return;
        }

        foreach (var pair in snapshot.states)
        {
            if (string.IsNullOrWhiteSpace(pair.Key)){continue;}

            if (string.IsNullOrWhiteSpace(pair.Value) ||pair.Value=="Normal"){continue;}

            states[pair.Key] = pair.Value;
        }
    }

    public List<RecognitionStateSaveData> CreateSaveData()
{
    var result = new List<RecognitionStateSaveData>();

    foreach (var pair in states)
    {
        result.Add(
            new RecognitionStateSaveData
            {
                key = pair.Key,
                state = pair.Value
            }
        );
    }

    return result;
}

public void RestoreSaveData(
    IEnumerable<RecognitionStateSaveData> data)
{
    states.Clear();

    if (data == null)
    {
        return;
    }

    foreach (var item in data)
    {
        if (item == null)
        {
            continue;
        }

        // Routing through SetState applies the same filtering as live calls: blank keys are
        // skipped, and blank or Normal states remove the key. For a key repeated in the data, the
        // last record wins.
        SetState(
            item.key,
            item.state
        );
    }
}

    public void Clear()
    {
        states.Clear();
    }
}

[Serializable]
public class RecognitionSnapshot
{
    public Dictionary<string, string>
        states
        = new();
}
