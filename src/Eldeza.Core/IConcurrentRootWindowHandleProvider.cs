namespace Eldeza.Core
{
    /// <summary>
    /// Gives the handle of the CAD program's main (root) window, for bringing it to the front and
    /// owning the plug-in's windows.
    /// </summary>
    public interface IConcurrentRootWindowHandleProvider
    {
        /// <summary>
        /// The main window's handle; zero while the program has no main window.
        /// </summary>
        nint Ptr { get; }
    }
}
