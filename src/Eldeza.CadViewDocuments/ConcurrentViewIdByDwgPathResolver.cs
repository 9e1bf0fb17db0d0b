/*
 * Maps a DWG file path back to the view that owns it. It scans every product in the client
 * repository and every view of each product. For each DWG view it builds the project file path and
 * compares it with the given name, ignoring case. The search is linear, and the first match wins.
 * Names without the DWG extension, and names that match no view, give false with a default view id
 * and null data.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewIdByDwgPathResolver : IConcurrentViewIdByDwgPathResolver
{
    private const string DwgExtension = ".dwg";
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentProjectDwgFilePathCreator _projectDwgFilePathCreator;

    public ConcurrentViewIdByDwgPathResolver(IConcurrentClientRepository clientRepository, IConcurrentProjectDwgFilePathCreator projectDwgFilePathCreator)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(projectDwgFilePathCreator, nameof(projectDwgFilePathCreator));
        _clientRepository = clientRepository;
        _projectDwgFilePathCreator = projectDwgFilePathCreator;
    }

    public bool TryResolve(string fileName, out ViewId viewId, [MaybeNullWhen(false)]out IDwgViewData dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
        // Rejects names not ending in .dwg, in any letter case, before the repository scan. For
        // example, "a.DWG" passes this check, but "a.dxf" returns false immediately.
        if (!fileName.EndsWith(DwgExtension, StringComparison.OrdinalIgnoreCase))
        {
            viewId = default;
            dwgViewData = null;
            return false;
        }

        foreach (var productCacheEntry in _clientRepository.GetProductsData().Products.ToReadOnly())
        {
            // Products whose data cannot be obtained are skipped, as are views whose data is not
            // DWG view data.
            if (productCacheEntry.TryGetData(out var productData))
            {
                foreach (var viewCacheEntry in productData.Views.ToReadOnly())
                {
                    if (viewCacheEntry.GetData() is IDwgViewData dwgView)
                    {
                        var candidateViewId = new ViewId(viewCacheEntry.Id);
                        var dwgFileName = dwgView.DwgFileName;
                        // The given name must equal the full path built from the view id and the
                        // view's DWG file name, so a bare file name will not match.
                        if (string.Equals(_projectDwgFilePathCreator.GetDwgDocumentFilePath(candidateViewId, dwgFileName),
                                fileName, StringComparison.OrdinalIgnoreCase))
                        {
                            viewId = candidateViewId;
                            dwgViewData = dwgView;
                            return true;
                        }
                    }
                }
            }
        }
        viewId = default;
        dwgViewData = null;
        return false;
    }
}
