/*
 * Keeps a bounded history of command logs, oldest first, exposed read-only, and raises OnChanged
 * after each addition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CommandLogManager : MonoBehaviour
{
    /*
    ==================================
        Singleton
    ==================================
    */
    public static CommandLogManager Instance
    {
        get;
        private set;
    }

    public event Action OnChanged;

    [SerializeField]
    private int maxLog = 20;

    private readonly List<CommandLog> history = new List<CommandLog>();

    public IReadOnlyList<CommandLog> History
    {
        get
        {
            return history;
        }
    }

    /*
    ==================================
        Awake
    ==================================
    */

    private void Awake()
    {
        Instance = this;
    }

    /*
    ==================================
        Add
    ==================================
    */

    public void Add(CommandLog log)
    {
        history.Add(log);

        // Trims from the front so only the newest maxLog entries remain. With maxLog 20, adding a
        // 21st log removes the first. A maxLog of 0 leaves the list empty after every Add.
        while (history.Count > maxLog)
        {
            history.RemoveAt(0);
        }

        OnChanged?.Invoke();
    }
}
