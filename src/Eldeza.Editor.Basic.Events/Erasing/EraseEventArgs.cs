/*
 * Base for the erase requests collected in EraseObjectsCommand.
 */
namespace Eldeza.Editor.Basic.Events.Erasing;

public abstract class EraseEventArgs : EventArgs
{
    /// <summary>
    /// Protected, so only derived classes create instances.
    /// </summary>
    protected EraseEventArgs()
    {
    }
}
