/*
 * Event data that carries one non-null exception for the pipeline's unhandled-exception event.
 */
namespace Eldeza.Pipeline.Implementation;

public sealed class PipelineUnhandledExceptionEventArgs : EventArgs
{
    public PipelineUnhandledExceptionEventArgs(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);
        Exception = exception;
    }

    public Exception Exception { get; }
}
