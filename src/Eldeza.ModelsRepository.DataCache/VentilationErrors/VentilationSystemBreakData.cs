/*
 * Records one break in a ventilation system: the last element's name, the product name and the
 * position.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.VentilationErrors;

public readonly record struct VentilationSystemBreakData(
  string LastElementName,
  string ProductName,
  Position3D Position);
