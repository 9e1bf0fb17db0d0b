using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.CadViewDocuments
{
    internal sealed partial class ConcurrentSceneUpdateController
    {
        /// <summary>
        /// Whether the controller's view shows the projection, by the view's cached data; a view whose data is not
        /// cached (yet) shows none.
        /// </summary>
        private bool ShowProjection()
        {
            return _dwgViewDataCache.TryGetCachedData(_viewId.AsUntyped(), out var dwgViewData) && dwgViewData.ShowProjection;
        }
    }
}
