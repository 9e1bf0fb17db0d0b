/*
 * Groups one scene's graphics state: the scene-objects controller, read-only information
 * collectors for CAD viewports and clip-reference viewports, and providers of per-viewport detail
 * controllers and per-instance graphic state controllers.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CommonValueObjects;
using Eldeza.DataStream;
using Eldeza.MeshGeometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
    public interface
        ISceneGraphicsController
    {
        IConcurrentSceneObjectsController SceneObjectsController { get; }

        IConcurrentReadOnlyViewportsInformationCollector<nuint>
            CadViewportsInformationCollector
        { get; }

        IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey>
            ClipReferenceViewportsInformationCollector
        { get; }

        /// <summary>
        /// CAD viewports are keyed by a native-sized integer, while clip-reference viewports use
        /// ClipReferenceViewportKey.
        /// </summary>
        IConcurrentGraphicDetailsController ProvideDetailsController(nuint viewportId);

        IConcurrentObjectGraphicStateController ProvideObjectGraphicStateController(
            InstanceId id);

        void ResetTrackedViews(IReadOnlySet<nuint> actualViewIds);

        IConcurrentGraphicDetailsController ProvideClipReferenceDetailsController(
            ClipReferenceViewportKey key);

        /// <summary>
        /// Takes the same key that ProvideClipReferenceDetailsController accepts.
        /// </summary>
        void RemoveClipReferenceDetailsController(ClipReferenceViewportKey key);
    }
}
