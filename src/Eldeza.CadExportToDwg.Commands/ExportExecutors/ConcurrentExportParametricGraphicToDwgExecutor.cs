/*
 * Restores a parametric graphic, stored as a byte array per model id in the client repository,
 * into the model space of a destination CAD database. CanExecute and ExportToDatabase both go
 * through TryGetNotEmptyByteArray, so a missing or empty array makes CanExecute false and
 * ExportToDatabase return without touching the database. Before restoring, the same bytes are
 * written to a file in the user's Downloads folder, named after the product whose model id matches
 * the view's.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Extensions;

namespace Eldeza.CadExportToDwg.Commands.ExportExecutors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentExportParametricGraphicToDwgExecutor : IConcurrentExportParametricGraphicToDwgExecutor
{
    private readonly IConcurrentClientRepository _clientRepository;

    public ConcurrentExportParametricGraphicToDwgExecutor(
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository);

        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Only checks whether the data exists; nothing is opened or written.
    /// </summary>
    public bool CanExecute(ViewId viewId) => TryGetNotEmptyByteArray(viewId.DataObjectId.ModelId, out _);

    public void ExportToDatabase(
        CadEnvironment environment,
        CadDatabaseCookie destinationDatabase,
        ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);

        // An absent or empty array ends the export here, before any file is written or the
        // database is opened.
        if (!TryGetNotEmptyByteArray(viewId.ModelId, out byte[]? byteArray))
        {
            return;
        }

        SaveByteArrayToDownloads(byteArray, viewId);

        // The block table is opened read-only because only the model space record is changed; both
        // cookies close at the end of the method, after the restore.
        var openCadObjectService = environment.OpenCadObjectService;

        using CadObjectCookie<IDbBlockTable> blockTable =
            openCadObjectService.OpenBlockTableOrThrow(destinationDatabase, OpenMode.ForRead);

        using CadObjectCookie<IDbBlockTableRecord> modelSpaceBlockTableRecord =
            openCadObjectService.OpenModelSpaceOrThrow(blockTable.Object, OpenMode.ForWrite);

        IDbBlockTableRecord modelSpace = modelSpaceBlockTableRecord.Object;

        var modelSpaceId = modelSpace.ObjectId;
        Prisarix.CadInterop.ParametricModeling.ParametricModelingImportResult importResult = default;
        // The model space id is passed by ref so the restore targets that record; importResult
        // starts as default and is not read afterwards.
        environment.Mc3DPartsManipulator.Restore3DPartFromBytes(
            byteArray,
            ref modelSpaceId,
            ref importResult);
    }

    private void SaveByteArrayToDownloads(byte[] byteArray, ViewId viewId)
    {
        // The product is matched by the model id of the view's data object; if none matches or it
        // holds no data, no file is written.
        var productDataEntry =
            _clientRepository.GetProductsData().Products.FirstOrDefault(p =>
                p.Id.DataObjectId.ModelId == viewId.DataObjectId.ModelId);

        if (productDataEntry is null ||
            !productDataEntry.TryGetData(out IProductData? productData))
        {
            return;
        }

        string fileName = productData.ProductName.Name;

        // Each character not allowed in file names becomes '_', so a product named "A/B:C" is
        // saved as "A_B_C.txt".
        foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
        {
            fileName = fileName.Replace(invalidFileNameChar, '_');
        }

        File.WriteAllBytes(
            Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                    "Downloads"),
                $"{fileName}.txt"),
            byteArray);
    }

    /// <summary>
    /// True only when the repository holds an entry for the model id and that array has at least
    /// one byte; byteArray is non-null whenever this returns true.
    /// </summary>
    private bool TryGetNotEmptyByteArray(
        ModelId modelId,
        [MaybeNullWhen(false)] out byte[] byteArray) =>
        _clientRepository.GetParametricGraphicProductsData().ParametricGraphicProducts.TryGetValue(modelId, out byteArray)
       && !byteArray.IsEmpty();
}
