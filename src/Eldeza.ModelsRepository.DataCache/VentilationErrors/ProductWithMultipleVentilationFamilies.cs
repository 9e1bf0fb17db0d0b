/*
 * Pairs a product name with the list of ventilation family names found for it.
 */
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public sealed record ProductWithMultipleVentilationFamilies(
  string Name,
  IReadOnlyList<string> FamilyNames);
