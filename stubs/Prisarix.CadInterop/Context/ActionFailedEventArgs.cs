// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the report of one executed action.
using System;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// An action threw; the exception is kept.
    /// </summary>
    public sealed class ActionFailedEventArgs : EventArgs
    {
        public ActionFailedEventArgs(CadEnvironmentAction action, Exception exception)
        {
            Action = action;
            Exception = exception;
        }

        public CadEnvironmentAction Action { get; }

        public Exception Exception { get; }
    }
}
