// Stands in for the Blend SDK's System.Windows.Interactivity (not served): the arguments of a trigger's PreviewInvoke.
using System;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Told before a trigger invokes its actions; setting <see cref="Cancelling"/> stops them.
    /// </summary>
    public class PreviewInvokeEventArgs : EventArgs
    {
        public bool Cancelling { get; set; }
    }
}
