// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the arguments of the host's unhandled-exception event.
using System;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// An error nobody caught; a subscriber sets IsHandled so the host does not treat it as fatal.
    /// </summary>
    public sealed class CadUnhandledExceptionEventArgs : EventArgs
    {
        public CadUnhandledExceptionEventArgs(object exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public object? ExceptionObject { get; }

        public bool IsHandled { get; set; }
    }
}
