/*
 * Supplies a shared, empty, read-only dictionary of family facades keyed by family id.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Pipeline.BimBlocks
{
  /// <summary>
  /// Defaults for Family Facades Block.
  /// </summary>
  internal static class FamilyFacadesByIdsBlockDefaults
  {
    public static readonly IReadOnlyDictionary<FamilyId, IFamilyFacadeBase> NoFacades 
      = ImmutableDictionary<FamilyId, IFamilyFacadeBase>.Empty;
  }
}
