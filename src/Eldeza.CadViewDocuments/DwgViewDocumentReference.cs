/*
 * Wraps an IDwgViewDocument in a ref struct, so the wrapper can exist only on the stack and cannot
 * be stored in fields or captured by lambdas. Every member forwards to the document, whose
 * properties throw once it is disposed. The constructor is internal, so only this assembly can
 * hand out references.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments;

public readonly ref struct DwgViewDocumentReference
{
    private readonly IDwgViewDocument _document;

    internal DwgViewDocumentReference(IDwgViewDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        _document = document;
    }

    public CadDatabaseId DwgDatabaseId => _document.DwgDatabaseId;
    public ViewId ViewId => _document.ViewId;

    public ISceneGraphicsController SceneGraphicsController => _document.SceneGraphicsController;

    public IAssociativityCadObjectService AssociativityCadObjectService => _document.AssociativityCadObjectService;

    public IConcurrentDwgViewDocumentObjectIdMap DwgViewDocumentObjectIdMap => _document.DwgViewDocumentObjectIdMap;

    public IConcurrentSceneUpdateController SceneUpdateController => _document.SceneUpdateController;
        

    public void UpdateEntities()
    {
        _document.UpdateEntities();
    }

    public void FullRefresh(CadEnvironment cadEnvironment, FullRefreshDrawingData fullRefreshDrawingData)
    {
        // Checks the environment before forwarding. The document checks it again.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

        _document
            .FullRefresh(cadEnvironment, fullRefreshDrawingData);
    }
}
