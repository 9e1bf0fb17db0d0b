using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Projection
{
    /// <summary>
    /// Args for ViewProjection events
    /// </summary>
    public sealed class ViewProjectionEventArgs : EventArgs
    {
        /// <summary>
        /// View identifier
        /// </summary>
        public ViewId ViewId { get; }

        /// <summary>
        /// <see langword="true"/> if view projection is updating <see langword="false"/> if view projection is updated
        /// </summary>
        public bool IsProjectionBuilding { get; }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="viewId"></param>
        /// <param name="isProjectionBuilding"></param>
        public ViewProjectionEventArgs(
            ViewId viewId,
            bool isProjectionBuilding)
        {
            // The flag is true while the view projection is being built and false once it is done.
            ViewId = viewId;
            IsProjectionBuilding = isProjectionBuilding;
        }
    }
}
