/*
 * Refreshes the cad parts, layers and graphic parts of a view representation so that it can then
 * be drawn into a DWG export. The struct keeps the CAD environment, entity database provider,
 * MText creator, view data, layer name provider and layer drawing data it was given. Each call to
 * InvalidateRepresentationParts builds one controller per part from these values and hands each
 * controller to the representation. ConcurrentViewToDwgExporter.CreateRepresentations calls it
 * once for every representation the factory accepted, before that representation is added to the
 * list that is exported later.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using Eldeza.CadLongOperationProgress;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadGeometryConverters;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewDocuments;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Geometry;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.CadSimplifiedServicesForDrawing;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter
{
    /// <summary>
    /// This is a ref struct, so it lives only on the stack and cannot be stored in fields or
    /// captured. It must be used within the call that created it.
    /// </summary>
    internal readonly ref struct DwgExportViewRepresentationInvalidator
    {
        /// <summary>
        /// These fields are set only in the constructor and are shared by every controller this
        /// instance builds.
        /// </summary>
        private readonly CadEnvironment _cadEnvironment;
        private readonly IEntityDatabaseProvider _entityDatabaseProvider;
        private readonly MTextCreatorBase _mTextCreatorBase;
        private readonly IDataCacheEntry<ISpaceDwgViewData> _viewData;
        private readonly IConcurrentLayerNameProvider _layerNameProvider;
        private readonly LayersDataForRepresentationsDrawing _layersDataForDrawing;

        /// <summary>
        /// The exporter gets this value from a factory that is given the child lifetime, the
        /// environment, a database provider over the destination, the view data and the open model
        /// space.
        /// </summary>
        public DwgExportViewRepresentationInvalidator(CadEnvironment cadEnvironment, IEntityDatabaseProvider entityDatabaseProvider,
            MTextCreatorBase mTextCreatorBase, IDataCacheEntry<ISpaceDwgViewData> viewData, IConcurrentLayerNameProvider layerNameProvider,
            LayersDataForRepresentationsDrawing layersDataForDrawing)
        {
            // The two struct arguments are checked for initialisation instead of null. A default
            // CadEnvironment or LayersDataForRepresentationsDrawing throws here rather than later
            // in a controller.
            Guard.ThrowIf.Argument.IsStructNotInitialized(layersDataForDrawing.IsValid, nameof(layersDataForDrawing));
            Guard.ThrowIf.Argument.IsNull(layerNameProvider, nameof(layerNameProvider));
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(entityDatabaseProvider, nameof(entityDatabaseProvider));
            Guard.ThrowIf.Argument.IsNull(mTextCreatorBase, nameof(mTextCreatorBase));
            Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));

            _cadEnvironment = cadEnvironment;
            _entityDatabaseProvider = entityDatabaseProvider;
            _mTextCreatorBase = mTextCreatorBase;
            _viewData = viewData;
            _layerNameProvider = layerNameProvider;
            _layersDataForDrawing = layersDataForDrawing;
        }

        /// <summary>
        /// The three parts are refreshed in a fixed order: cad parts first, then layers, then
        /// graphic parts. A fresh controller is built for every call, so no state is carried from
        /// one representation to the next.
        /// </summary>
        public void InvalidateRepresentationParts(IViewRepresentation representation)
        {
            // A null representation throws before any controller is built.
            Guard.ThrowIf.Argument.IsNull(representation, nameof(representation));

            // All three controllers are built before any invalidation runs. If building one
            // throws, the representation has not been changed.
            var cadController = CadCadController();
            var layersController = GetLayersController();
            var graphicController = GetGraphicController();

            representation.InvalidateCadParts(cadController);
            representation.InvalidateLayers(layersController);
            representation.InvalidateGraphicParts(graphicController);
        }

        private CadController CadCadController()
        {
            // The cad controller receives only the environment and the entity database provider.
            // Neither the view data nor the layer data reaches it.
            return new CadController(_cadEnvironment, _entityDatabaseProvider);
        }

        private GraphicController GetGraphicController()
        {
            // The graphic controller is created for drawing at maximum precision for this view.
            return GraphicControllerCreator.CreateForDrawingWithMaxPrecision(_cadEnvironment, _mTextCreatorBase, _viewData);
        }

        private LayersController GetLayersController()
        {
            // Layer names come from the provider, and the drawing data is the value checked in the
            // constructor.
            return new LayersController(_layerNameProvider, _layersDataForDrawing);
        }
    }
}
