namespace Eldeza.Project
{
    /// <summary>
    /// Stops the running commands that lock the project's documents, so that the project can be
    /// closed.
    /// </summary>
    public interface IProjectRelatedDocumentLockingCommandsSuppressor
    {
        /// <summary>
        /// Asks each running command to stop.
        /// </summary>
        Task TrySuppressCommandsAsync();

        /// <summary>
        /// Whether none of the commands is running any more.
        /// </summary>
        bool IsEachCommandSuppressed();
    }
}
