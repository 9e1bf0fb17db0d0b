using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Описывает смещение по оси трассы.
/// </summary>
/// <param name="BeginOffset">Смещений начала.</param>
/// <param name="EndOffset">Смещение конца.</param>
public readonly record struct TraceAxisOffsets(SpaceVector BeginOffset, SpaceVector EndOffset);
