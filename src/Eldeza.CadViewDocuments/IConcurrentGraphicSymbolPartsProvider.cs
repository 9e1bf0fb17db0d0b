/*
 * Declares getting or adding a block table record for a graphic symbol DWG path, document kind and
 * layer, and mapping such a path to a record name.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using System.ComponentModel;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentGraphicSymbolPartsProvider
{
  ObjectId GetOrAddBlockTableRecord(
    CadController cadController,
    string dwgPath,
    bool is2DDocument,
    Layer layer,
    bool applyLayerSettings);

  [Localizable(false)]
  string PathToBlockTableRecordName(
    string dwgPath);
}
