namespace Eldeza.Core
{
    /// <summary>
    /// Switches the UI dispatcher manager off at shutdown, before the UI it reaches goes away.
    /// </summary>
    public interface IConcurrentUIDispatcherManagerController
    {
        /// <summary>
        /// From now on work handed to the manager is dropped instead of run.
        /// </summary>
        void Disable();
    }
}
