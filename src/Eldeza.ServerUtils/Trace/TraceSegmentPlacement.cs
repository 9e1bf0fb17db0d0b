using Eldeza.ModelsRepository.BasicData;

using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Размещение модели сегмента трассы
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly struct TraceSegmentPlacement
{
    public TraceSegmentPlacement(TraceAxisPlacement axisPlacement, TraceCenterAxisRoll roll)
    {
        // Refuses an uninitialized axis placement, so IsInitialized true also means AxisPlacement
        // is usable.
        Guard.ThrowIf.Argument.IsStructNotInitialized(axisPlacement.IsInitialized, nameof(axisPlacement));
        AxisPlacement = axisPlacement;
        Roll = roll;
        IsInitialized = true;
    }

    /// <summary>
    /// Характеристики размещения оси трассы
    /// </summary>
    public TraceAxisPlacement AxisPlacement { get; }

    /// <summary>
    /// Вращение вдоль центральной оси
    /// </summary>
    public TraceCenterAxisRoll Roll { get; }

    /// <summary>
    /// False only for a default struct; true after the constructor runs. Check it before use.
    /// </summary>
    public bool IsInitialized { get; }
}
