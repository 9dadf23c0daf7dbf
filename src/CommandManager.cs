/*
 * Builds the player's hand each turn and starts the chosen command. GenerateHand unlocks the panel
 * and filters the database through CanUse against the shared event context. It then draws up to
 * five distinct commands by weight and hands them to the panel. SelectCommand locks the panel on
 * the choice, stores it in CurrentCommand and passes it to CommandExecutor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CommandManager : MonoBehaviour
{
    public static CommandManager Instance
    {
        get;
        private set;
    }

    [SerializeField]
    private EventManager eventManager;

    [Header("Database")]
    [SerializeField]
    private CommandDatabase database;

    [Header("UI")]
    [SerializeField]
    private CommandPanel commandPanel;

    [SerializeField]
    private GameFlowManager gameFlow;

    readonly List<CommandData> currentHand = new List<CommandData>();

    public CommandData CurrentCommand;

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
        Hand Generation
    ==================================
    */

    public void GenerateHand()
    {
        commandPanel.Unlock();

        currentHand.Clear();

        var available = GetAvailableCommands();

        // Each drawn command is removed from the pool, so the hand has no repeats. The loop stops
        // at five cards, at an empty pool, or at a null draw.
        while (currentHand.Count < 5 && available.Count > 0)
        {
            var command = DrawCommand(available);

            if (command == null)
            {
                // DrawCommand gave nothing, for example when every remaining weight is 0; retrying
                // would give the same result.
                break;
            }

            currentHand.Add(command);

            available.Remove(command);
        }

        commandPanel.Setup(
            currentHand
        );
    }

    public List<CommandData> GetAvailableCommands()
    {
        // Only logs null entries; the query below filters them out.
        for (int i = 0; i < database.commands.Count; i++)
        {
            if (database.commands[i] == null)
            {
                Debug.LogError($"CommandManager : commands[{i}] is NULL");
            }
        }

        return database.commands
        .Where(command =>
            command != null
        )
        .Where(CanUse)
        .ToList();
    }


    /*
    ==================================
        CanUse
    ==================================
    */

    public bool CanUse(CommandData command)
    {
        if (command == null)
        {
            return false;
        }

        // Costume, pose and focus checks pass when their list is empty; otherwise the target's
        // current state must be in the list.
        if (!CheckCostume(command))
            return false;

        if (!CheckPose(command))
            return false;

        if (!CheckFocus(command))
            return false;

        var context = PersistentRoot.Instance.EventContextProvider.Context;
         var target = context.parameter.Target.parameter;

        if (target.Trust < command.requiredTrust)
        {
            return false;
        }

        // Both bounds are inclusive: with min 10 and max 30, hypnosis values 10 through 30 pass.
        if (target.Hypnosis < command.requiredHypnosis.min)
        {
            return false;
        }

        if (target.Hypnosis > command.requiredHypnosis.max)
        {
            return false;
        }

        if (target.Voltage < command.requiredVoltage)
        {
            return false;
        }

        // Alert is an upper limit here, unlike the minimum checks above.
        if (target.Alert > command.maxAlert)
        {
            return false;
        }

        if (context.turn.CurrentDay < command.unlockDay)
        {
            return false;
        }

        return true;
    }

    private bool CheckCostume(CommandData command)
    {
        if (command.requiredCostumes.Count == 0)
        {
            return true;
        }
        return command.requiredCostumes.Contains(PersistentRoot.Instance.EventContextProvider.Context.target.state.costume);
    }

    private bool CheckPose(CommandData command)
    {
        if (command.requiredPoses.Count == 0)
        {
            return true;
        }

        return command.requiredPoses.Contains(PersistentRoot.Instance.EventContextProvider.Context.target.state.pose);
    }

    private bool CheckFocus(CommandData command)
    {
        if (command.requiredFocus.Count == 0)
        {
            return true;
        }

        return command.requiredFocus.Contains(PersistentRoot.Instance.EventContextProvider.Context.target.state.camera);
    }

    /*
    ==================================
        Weighted Draw
    ==================================
    */

    public CommandData DrawCommand(List<CommandData> commands)
    {
        // With weights 3, 1 and 6, the total is 10. A value of 0–2 picks the first, 3 picks the
        // second, and 4–9 picks the third, so each command's chance is its weight divided by the
        // total.
        int totalWeight = commands.Sum(c => c.weight);

        int value = UnityEngine.Random.Range(0, totalWeight);

        foreach (var command in commands)
        {
            value -= command.weight;

            if (value < 0)
            {
                return command;
            }
        }

        return null;
    }
    

    /*
    ==================================
        Execute
    ==================================
    */

    public void SelectCommand(CommandData command)
    {
        commandPanel.Lock(command);
        // Kept as a public field after the choice; nothing here clears it.
        CurrentCommand = command;
        CommandExecutor.Instance.Execute(command);
    }
}
