/*
 * Gathers the project's ventilation errors as two lists of cache entries, one for connection bad
 * roots and one for system breaks. InnerCacheEntries returns the entries of both lists as a single
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public sealed class ProjectVentilationErrorsData : IProjectVentilationErrorsData, IDataWithInnerEntries
{
  public ProjectVentilationErrorsData(
    IReadOnlyList<IDataCacheEntry<IProductVentilationConnectionBadRootData>> projectBadRoots,
    IReadOnlyList<IDataCacheEntry<IProductVentilationSystemBreaksData>> systemBreaks)
  {
    Precondition.Require(systemBreaks);
    Precondition.Require(projectBadRoots);

    ProjectBadRoots = projectBadRoots;
    SystemBreaks = systemBreaks;
  }

  public IReadOnlyList<IDataCacheEntry<IProductVentilationConnectionBadRootData>> ProjectBadRoots { get; }

  public IReadOnlyList<IDataCacheEntry<IProductVentilationSystemBreaksData>> SystemBreaks { get; }

  /// <summary>
  /// Cast fixes the element type as IDataCacheEntry&lt;object&gt;, and Concat then takes
  /// SystemBreaks through covariance. The result lists bad roots first, then breaks, and is lazy,
  /// so the lists are read only when it is enumerated.
  /// </summary>
  public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => ProjectBadRoots.Cast<IDataCacheEntry<object>>()
                                                                  .Concat(SystemBreaks);
}
