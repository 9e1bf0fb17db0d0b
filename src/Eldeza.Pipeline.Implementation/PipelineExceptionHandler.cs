/*
 * Reports pipeline exceptions through a static event: OnPipelineUnhandledExceptionThrown rejects
 * null and raises UnhandledException, doing nothing when no handler is attached.
 */
namespace Eldeza.Pipeline.Implementation;

public static class PipelineExceptionHandler
{
    public static event PipelineUnhandledExceptionEventHandler? UnhandledException;

    public static void OnPipelineUnhandledExceptionThrown(Exception exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        UnhandledException?.Invoke(new PipelineUnhandledExceptionEventArgs(exception));
    }
}
