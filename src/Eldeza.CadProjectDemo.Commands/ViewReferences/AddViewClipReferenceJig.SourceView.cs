using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

internal sealed partial class AddViewClipReferenceJig
{
    /// <summary>
    /// Whether the source view shows an orthogonal projection; a view with no cached data counts as none.
    /// </summary>
    private bool IsSourceProjectionView() =>
        _viewDataCache.TryGetCachedData(_sourceViewId.AsUntyped(), out var viewData) && viewData.ShowProjection;
}
