/*
 * Internal write-only target for a viewport's precision range and its frustum-culling result.
 */
using Eldeza.MeshDecimation;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    internal interface IViewportInformationSink
    {
        void Write(
            PrecisionRange precision,
            IFrustumCullingResult frustumCullingResult);
    }
}
