/*
 * Declares the factory that manages entities for view representations in a CAD database. It adds
 * entities for a list of representations and returns a constant list of view entity info. It
 * removes entities by the given ids and clears objects unknown to the object id map during a full
 * refresh. It also clears the entity representations for a database id.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

public interface IViewEntityFactory {
  ConstantList<ViewEntityInfo> AddObjectViews(
    CadEnvironment cadEnvironment,
    CadDatabaseCookie database,
    ReadOnlyList<IViewRepresentation> representations,
    ISpaceDwgViewData spaceDwgViewData,
    ISceneGraphicsController sceneGraphicsController,
    IAssociativityCadObjectService objectService);

  void RemoveObjectViews(
    OpenCadObjectService openService,
    CadDatabaseCookie database,
    IEnumerable<RemoveViewInfo> idsToDelete);

  void ClearUnknownObjects(
    OpenCadObjectService openService,
    CadDatabaseCookie database,
    IConcurrentDwgViewDocumentObjectIdMap objectIdMap,
    FullRefreshDrawingData fullRefreshDrawingData);

  void ClearEntityRepresentations(
    CadDatabaseId databaseId);
}
