namespace Eldeza.Project
{
    /// <summary>
    /// Readies the open project for closing before its lifetime ends.
    /// </summary>
    public interface IProjectClosingPreparer
    {
        /// <summary>
        /// Fails when the project cannot be closed now.
        /// </summary>
        Task<ProjectManipulationResult> TryPrepareProjectForClosingAsync();
    }
}
