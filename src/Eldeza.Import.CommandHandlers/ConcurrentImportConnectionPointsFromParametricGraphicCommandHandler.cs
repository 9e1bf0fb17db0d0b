/*
 * Creates connection-point product instances inside a composite product, one for each sketch named
 * in the command, and binds their placement, width, height and profile to formulas over a
 * parametric graphic instance's state. TryHandle does all of its work inside one repository
 * transaction. It resolves the owner product, the graphic instance and that instance's parametric
 * graphic family. It then fetches or imports each distinct program product the command refers to,
 * keeping only those with a space connection point family. A second pass creates, names and sets
 * up an instance for each usable sketch through SetUpConnectionPoint.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.ProgramRepository;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.Import.CommandHandlers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentImportConnectionPointsFromParametricGraphicCommandHandler :
        IConcurrentRepositoryCommandHandler<EmptyOutput, ImportConnectionPointsFromParametricGraphicCommand>
    {

        public ConcurrentImportConnectionPointsFromParametricGraphicCommandHandler(
            IConcurrentRepository repository,
            IConcurrentProgramRepositoriesImportHelper programRepositoriesImportHelper)
        {
            ThrowIf.Argument.IsNull(programRepositoriesImportHelper, nameof(programRepositoriesImportHelper));
            ThrowIf.Argument.IsNull(repository, nameof(repository));

            _repository = repository;
            _programRepositoriesImportHelper = programRepositoriesImportHelper;
        }

        /// <summary>
        /// The returned bool comes from TryExecuteTransaction alone, and output never carries data.
        /// A missing owner product, graphic instance or parametric graphic family ends the
        /// transaction body early, before any instance is created.
        /// </summary>
        public bool TryHandle(ImportConnectionPointsFromParametricGraphicCommand input, out EmptyOutput output)
        {
            ThrowIf.Argument.IsNull(input, nameof(input));

            output = default;
            return _repository.TryExecuteTransaction(access =>
            {
                if (!access.TryGetProduct(input.OwnerId, out var modifyingCompositeProduct))
                    return;

                if (!access.TryGetProductInstance(input.ParametricGraphicProductInstanceId,
                        out var parametricGraphicProductInstance))
                    return;

                if (!parametricGraphicProductInstance.TryGetPredefinedFamily<IParametricGraphic>(
                        out var parametricGraphic))
                    return;

                var parametricGraphicState = parametricGraphic.Facade().ParametricGraphicState;
                // Unlike the parametric graphic family, the space graphic model is required:
                // GetPredefinedFamilyOrThrow throws instead of returning quietly. Its
                // transformation is the graphic's placement, which every new point's
                // transformation formula builds on.
                var productInstanceSpaceGraphicModel = parametricGraphicProductInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();

                // Cache keyed by program product id, so a product shared by several sketches is
                // fetched or imported once. Ids that fail to import, or whose product lacks
                // ISpaceConnectionPoint, are never added, so the ContainsKey check does not stop
                // them from being tried again when they repeat.
                var programProducts = new Dictionary<ModelId, IProduct>();
                foreach (var programProductModelId in input.SketchToPoint.Values)
                {
                    if (programProducts.ContainsKey(programProductModelId))
                        continue;

                    // The import uses the cloning access obtained from the current transaction's
                    // access.
                    if (_programRepositoriesImportHelper.TryGetOrImportProgramProduct(
                            programProductModelId, access.GetCloningRepositoryAccess(), out var programProduct)
                        && programProduct.ContainsPredefinedFamilies<ISpaceConnectionPoint>())
                        programProducts[programProductModelId] = programProduct;
                }

                // A sketch is skipped when the graphic state has no connection point of that name,
                // or when its product was not kept above. For example, {"A"→P1, "B"→P1, "C"→P2},
                // where P2 lacks a connection point family, gives two instances of P1 named A and
                // B and none for C.
                foreach (var (sketch, programProductModelId) in input.SketchToPoint)
                {
                    if (!parametricGraphicState.ConnectionPoints.ContainsKey(sketch)
                        || !programProducts.TryGetValue(programProductModelId, out var programProduct))
                        continue;

                    var newConnectionPointProductInstance = modifyingCompositeProduct.NewProductInstance(programProduct);
                    var productName = newConnectionPointProductInstance.GetPredefinedFamilyOrThrow<IProductName>();
                     // The result of TrySetProperty is discarded, so a name that cannot be set
                     // does not stop the point from being set up.
                     productName.EditableFacade().TrySetProperty(
                        c => c.Name,
                        sketch,
                        out var _);

                    // The sketch name is the key the formulas use to find this point in the
                    // graphic state.
                    SetUpConnectionPoint(newConnectionPointProductInstance,
                                        parametricGraphic,
                                        productInstanceSpaceGraphicModel,
                                        sketch);

                }
            },
            new TransactionInfo(
                TransactionDescription.ImportConnectionPointsFromParametricGraphic, TransactionMode.Default));
        }

        /// <summary>
        /// Sets formulas instead of fixed values, and each formula's text is built by a lambda from
        /// the parametric graphic's state and, for the transformation, the graphic's placement. The
        /// transformation is always set. Width, height and profile are set only when the new
        /// instance has a space connection point family.
        /// </summary>
        private static void SetUpConnectionPoint(IProductInstance newConnectionPointProductInstance,
            ProductInstancePredefinedFamily<IParametricGraphic> parametricGraphic,
            ProductInstancePredefinedFamily<ISpaceGraphicModel> productInstanceSpaceGraphicModel,
            string sketchName)
        {
            var spaceGraphicModel = newConnectionPointProductInstance
                .GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();

            // Doubled braces survive interpolation as {0}, {1} placeholders for string.Format
            // below. The sketch name is inserted raw between quotes, so a quote inside it would
            // change the formula.
            var getConnectionPointTransformationFormula = $"{{0}} * GetConnectionPointTransformation('{sketchName}', {{1}})";
            // Composition order is the graphic's placement (its space graphic model's transformation; the graphic
            // has none of its own), then the point's local transformation from the graphic state.
            spaceGraphicModel.EditableFacade()
                .SetFormulaValue(
                    c => c.Transformation,
                    parametricGraphic.AsPresence(),
                    productInstanceSpaceGraphicModel.AsPresence(),
                    (graphic, spaceGraphicModel) => string.Format(
                        getConnectionPointTransformationFormula,
                        spaceGraphicModel.Transformation,
                        graphic.ParametricGraphicState));

            // Each keeps {0} as the slot for the graphic state and embeds the sketch name in
            // quotes. For example, sketch In1 gives GetConnectionPointWidth('In1', {0}).
            var getConnectionPointWidthFormula = $"GetConnectionPointWidth('{sketchName}', {{0}})";
            var getConnectionPointHeightFormula = $"GetConnectionPointHeight('{sketchName}', {{0}})";
            var getConnectionPointProfileFormula = $"GetConnectionPointProfile('{sketchName}', {{0}})";

            // The transformation formula is already in place here, so an instance without this
            // family keeps its placement but gets no size or profile formulas.
            if (!newConnectionPointProductInstance.TryGetPredefinedFamily<ISpaceConnectionPoint>(
                            out var connectionPoint))
                return;

            // These three formulas depend only on the parametric graphic, whereas the
            // transformation formula also takes the graphic's space graphic model.
            connectionPoint.EditableFacade()
                .SetFormulaValue(
                    c => c.Width,
                    parametricGraphic.AsPresence(),
                    graphic => string.Format(getConnectionPointWidthFormula, graphic.ParametricGraphicState))
                .SetFormulaValue(
                    c => c.Height,
                    parametricGraphic.AsPresence(),
                    graphic => string.Format(getConnectionPointHeightFormula, graphic.ParametricGraphicState))
                .SetFormulaValue(
                    c => c.Profile,
                    parametricGraphic.AsPresence(),
                    graphic => string.Format(getConnectionPointProfileFormula, graphic.ParametricGraphicState));
        }

        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesImportHelper;
    }
}
