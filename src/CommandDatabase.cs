/*
 * Asset listing every command, with a category filter that is evaluated lazily each time the
 * result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Command Database")]
public class CommandDatabase : ScriptableObject
{
    public List<CommandData> commands;

    public IEnumerable<CommandData> GetByCategory(CommandCategory category)
    {
        return commands.Where(c => c.category == category);
    }
}
