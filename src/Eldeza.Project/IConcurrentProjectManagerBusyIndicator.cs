using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Project
{
    /// <summary>
    /// Tells whether the project manager is busy opening, creating or closing a project.
    /// </summary>
    public interface IConcurrentProjectManagerBusyIndicator
    {
        /// <summary>
        /// Raised whenever the manager becomes busy or stops being busy.
        /// </summary>
        event EventHandler? IsBusyChanged;

        bool IsProjectManagerBusy();

        /// <summary>
        /// Marks the manager busy unless it already is; the manager stays busy until the returned
        /// scope is disposed.
        /// </summary>
        bool TrySetProjectManagerBusy([MaybeNullWhen(false)] out IDisposable projectManagerBusyScope);
    }
}
