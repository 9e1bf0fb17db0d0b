using Eldeza.LongOperationProgress;

namespace Eldeza.CadLongOperationProgress;

/// <summary>
/// Tracks the progress of a long operation run inside the CAD program (an export of a view to a drawing, an IFC export).
/// </summary>
public interface IConcurrentCadProgressTracker
{
    /// <summary>
    /// Starts tracking an operation of <paramref name="itemCount"/> items at once, whatever its size; the session
    /// ends when disposed.
    /// </summary>
    IProgressTrackingSession BeginImmediate(int itemCount);
}
