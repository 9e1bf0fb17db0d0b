namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// Handles an exception the pipeline could not handle.
/// </summary>
public delegate void PipelineUnhandledExceptionEventHandler(PipelineUnhandledExceptionEventArgs e);
