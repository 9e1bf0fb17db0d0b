using System.Collections.Generic;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Common.Enums;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Registered under its own family identifier, separate from the base graphic symbol, and compared
/// with a trace-specific comparer.
/// </summary>
[PredefinedFamily("{F7B2D926-318E-45B2-9B34-DC83AC5D108C}", "GraphicSymbol")]
[FacadeComparer(typeof(TraceGraphicSymbolEqualityComparer))]
public interface ITraceGraphicSymbol : IGraphicSymbol
{
    /// <summary>
    /// Hidden, so the line type is not edited through the palette; a per-instance value, unlocked at the empty context.
    /// </summary>
    [FamilyProperty(nameof(Properties.GraphicSymbol.LineType), nameof(Properties.GraphicSymbol.LineType), nameof(Properties.GraphicSymbol), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    LineType LineType { get; }
    /// <summary>
    /// Offsets are kept as an ordered list; hidden and per-instance like the line type.
    /// </summary>
    [FamilyProperty(nameof(Properties.GraphicSymbol.OffsetPoints), nameof(Properties.GraphicSymbol.OffsetPoints), nameof(Properties.GraphicSymbol), PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    IReadOnlyList<Position3D> OffsetPoints { get; }
}
