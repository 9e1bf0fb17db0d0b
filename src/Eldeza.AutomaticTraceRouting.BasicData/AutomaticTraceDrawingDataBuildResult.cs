using System.Diagnostics.CodeAnalysis;

namespace Eldeza.AutomaticTraceRouting.BasicData;

/// <summary>
/// The outcome of building one route's drawing data: the data, or the error that stopped the build.
/// </summary>
public sealed class AutomaticTraceDrawingDataBuildResult
{
    private readonly AutomaticTraceDrawingData? _drawingData;
    private readonly string? _error;

    private AutomaticTraceDrawingDataBuildResult(AutomaticTraceDrawingData? drawingData, string? error)
    {
        _drawingData = drawingData;
        _error = error;
    }

    /// <summary>
    /// A result that holds the route's drawing data.
    /// </summary>
    public static AutomaticTraceDrawingDataBuildResult Success(AutomaticTraceDrawingData drawingData)
    {
        Guard.ThrowIf.Argument.IsNull(drawingData);

        return new AutomaticTraceDrawingDataBuildResult(drawingData, null);
    }

    /// <summary>
    /// A result that holds the error that stopped the route's build.
    /// </summary>
    public static AutomaticTraceDrawingDataBuildResult Fail(string error)
    {
        Guard.ThrowIf.Argument.IsNull(error);

        return new AutomaticTraceDrawingDataBuildResult(null, error);
    }

    /// <summary>
    /// Gives the drawing data when the build succeeded, else the error.
    /// </summary>
    public bool TryGetDrawingData([NotNullWhen(true)] ref AutomaticTraceDrawingData? drawingData, [NotNullWhen(false)] out string? error)
    {
        drawingData = _drawingData;
        error = _error;

        return drawingData is not null;
    }
}
