namespace Eldeza.ModelsRepository.DataProviderAccess;

/// <summary>
/// Read access to the repository's data provider.
/// </summary>
public interface IDataProviderReadAccess
{
    /// <summary>
    /// Whether there is a transaction to undo.
    /// </summary>
    bool CanUndo { get; }

    /// <summary>
    /// Whether there is an undone transaction to redo.
    /// </summary>
    bool CanRedo { get; }
}
