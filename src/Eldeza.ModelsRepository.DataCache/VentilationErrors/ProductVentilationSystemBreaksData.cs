/*
 * Holds the ventilation system breaks found for one product as an immutable list that must be
 * valid.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public sealed class ProductVentilationSystemBreaksData : IProductVentilationSystemBreaksData
{
  /// <summary>
  /// Shared instance with no breaks, so callers need not build their own empty list.
  /// </summary>
  public static readonly ProductVentilationSystemBreaksData Empty
    = new(systemBreaks: ConstantList<VentilationSystemBreakData>.Empty);

  public ProductVentilationSystemBreaksData(ConstantList<VentilationSystemBreakData> systemBreaks)
  {
    Precondition.Require(systemBreaks.IsValid);

    SystemBreaks = systemBreaks;
  }

  public ConstantList<VentilationSystemBreakData> SystemBreaks { get; }
}
