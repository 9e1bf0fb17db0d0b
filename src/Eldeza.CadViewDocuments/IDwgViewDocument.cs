/*
 * Declares a view document bound to one DWG database id and one view id. It exposes the scene
 * graphics controller, the scene update controller, the associativity object service and the
 * object id map. It also offers a full refresh with drawing data and an entity update.
 */
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IDwgViewDocument
{
  CadDatabaseId DwgDatabaseId { get; }

  ISceneGraphicsController SceneGraphicsController { get; }

  IConcurrentSceneUpdateController SceneUpdateController { get; }

  ViewId ViewId { get; }

  IAssociativityCadObjectService AssociativityCadObjectService { get; }

  IConcurrentDwgViewDocumentObjectIdMap DwgViewDocumentObjectIdMap { get; }

  void FullRefresh(Eldeza.CadPlatform.CadEnvironment cadEnvironment, FullRefreshDrawingData fullRefreshDrawingData);

  void UpdateEntities();
}
