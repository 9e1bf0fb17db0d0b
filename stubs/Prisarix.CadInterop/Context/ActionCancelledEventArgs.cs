// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the report of one executed action.
using System;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// An action was cancelled before it ran.
    /// </summary>
    public sealed class ActionCancelledEventArgs : EventArgs
    {
        public ActionCancelledEventArgs(CadEnvironmentAction action)
        {
            Action = action;
        }

        public CadEnvironmentAction Action { get; }
    }
}
