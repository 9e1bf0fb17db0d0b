// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the report of one executed action.
using System;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// An action ran to the end.
    /// </summary>
    public sealed class ActionDoneEventArgs : EventArgs
    {
        public ActionDoneEventArgs(CadEnvironmentAction action)
        {
            Action = action;
        }

        public CadEnvironmentAction Action { get; }
    }
}
