/*
 * Declares a test of whether a view representation is auxiliary graphics.
 */
using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.Projection;

internal interface IConcurrentAuxiliaryGraphicsFilter
{
  bool IsAuxiliaryGraphicsRepresentation(IViewRepresentation viewRepresentation);
}
