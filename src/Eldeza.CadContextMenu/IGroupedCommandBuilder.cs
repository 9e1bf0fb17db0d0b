/*
 * Extends the command builder contract with a group string.
 */
namespace Eldeza.CadContextMenu;

public interface IGroupedCommandBuilder : ICommandBuilder
{
    string Group { get; }
}
