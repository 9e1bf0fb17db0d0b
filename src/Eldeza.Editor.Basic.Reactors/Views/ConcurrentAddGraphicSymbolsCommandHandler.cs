/*
 * Adds element graphic symbols to a product view inside one repository write transaction and
 * returns the family ids of the symbols it created. TryHandle finds the view and skips hidden
 * objects already shown in it or missing from the repository. For each remaining object,
 * AddGraphicSymbol creates an IElementGraphicSymbol family, and
 * GetElementGraphicSymbolInsertionMatrix works out where it goes. That placement combines the
 * product's axis origin, its space transformation and the view's isometric projection.
 */
namespace Eldeza.Editor.Basic.Reactors.Views
{
    using System.Linq;
    using Eldeza.CommonValueObjects;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Editor.Basic.Events.Views;
    using Eldeza.ModelsRepository;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ModelsRepository.Views;
    using Eldeza.RepositoryCommands.Handlers.Base;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Common.ValueObjects.Common;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentAddGraphicSymbolsCommandHandler : IConcurrentRepositoryCommandHandler<ConstantList<FamilyId>, AddGraphicSymbolsCommand>
    {
        /// <summary>
        /// Every read and write goes through a transaction on this repository, so the handler keeps
        /// no state of its own between commands.
        /// </summary>
        private readonly IConcurrentRepository _concurrentRepository;

        public ConcurrentAddGraphicSymbolsCommandHandler(IConcurrentRepository concurrentRepository)
        {
            Guard.ThrowIf.Argument.IsNull(concurrentRepository);

            _concurrentRepository = concurrentRepository;
        }

        public bool TryHandle(AddGraphicSymbolsCommand input, out ConstantList<FamilyId> output)
        {
            Guard.ThrowIf.Argument.IsNull(input);

            // The capacity is the requested count, the most ids that can be added; duplicates and
            // skipped objects leave it partly used.
            var graphicSymbolFamilyIds = ConstantList.CreateBuilder<FamilyId>(input.HiddenObjects.Count);

            var addGraphicSymbolResult = _concurrentRepository.TryExecuteTransaction(
                writeTransaction =>
                {
                    // If the view is not found the delegate returns with nothing added, so the
                    // output list is empty.
                    if (!writeTransaction.TryGetProductView(input.ViewId, out IProductView? view))
                        return;

                    // Hidden object ids already bound to a symbol in this view, so the same object
                    // never gets a second symbol.
                    var containedElements = view.GetPredefinedFacades<IGraphicSymbol>().Select(s => s.HiddenObjectId).ToHashSet();

                    foreach (var graphicSymbolHiddenObjectId in input.HiddenObjects)
                    {
                        if (containedElements.Contains(graphicSymbolHiddenObjectId))
                            continue;

                        // Ids with no product instance in this transaction are skipped silently
                        // and produce no family id.
                        if (!writeTransaction.TryGetProductInstance(graphicSymbolHiddenObjectId, out IProductInstance? hiddenProductInstance))
                            continue;

                        var graphicSymbolFamilyId = AddGraphicSymbol(view, hiddenProductInstance, input.Path);
                        graphicSymbolFamilyIds.Add(graphicSymbolFamilyId);

                        // Recording the id here also removes duplicates inside the input. For [A,
                        // A, B] with A already in the view, only B is added and the output holds
                        // one id.
                        containedElements.Add(graphicSymbolHiddenObjectId);
                    }
                },
                new(TransactionDescription.AddingGraphicObject, default));

            // The output is built from whatever the delegate appended; the bool result is the
            // transaction's own result.
            output = graphicSymbolFamilyIds.MoveToConstant();
            return addGraphicSymbolResult;
        }

        private static FamilyId AddGraphicSymbol(IProductView view, IProductInstance hiddenProductInstance, GraphicSymbolPath path)
        {
            var transformationMatrix = GetElementGraphicSymbolInsertionMatrix(view, hiddenProductInstance);
            var graphicSymbolFamily = view.AddPredefinedFamily<IElementGraphicSymbol>();
            // In the chain, Transformation is unlocked before its value is set. The symbol then
            // stores the hidden instance id and the requested symbol path.
            graphicSymbolFamily.EditableFacade()
                .SetUnlock(f => f.Transformation, isUnlock: true)
                .SetProperty(f => f.Transformation, transformationMatrix)
                .SetProperty(f => f.HiddenObjectId, hiddenProductInstance.Id)
                .SetProperty(f => f.GraphicSymbol, path);

            return graphicSymbolFamily.Id;
        }

        private static TransformationMatrix GetElementGraphicSymbolInsertionMatrix(IProductView view, IProductInstance productInstance)
        {
            // Instances without an axis facade get the identity matrix and are placed at the
            // view's origin.
            if (!productInstance.TryGetPredefinedFacade<IAxis>(out var axisFacade))
                return TransformationMatrix.Identity;

            var axisPoints = axisFacade.InterpolationPoints;
            // An axis with no interpolation points falls back to the zero position as its origin;
            // otherwise its first point is used.
            var axisOrigin = axisPoints.Count == 0 ? Position3D.Zero : axisPoints[0];

            // This throws if the instance has no ISpaceGraphicModel family, and the whole
            // transaction then fails.
            var productInstanceTransformation =
                productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Facade().Transformation;

            var projectionTransformationMatrix = GetProjectionTransformationMatrix(view);
            var productInstanceTransformationMatrix = (TransformationMatrixStruct)productInstanceTransformation;
            // The axis origin, the instance's matrix and the projection are all passed by
            // in-reference to GetAxisOriginTransformation, whose result is the insertion matrix.
            var originTransformationMatrix = GetAxisOriginTransformation(in axisOrigin, in productInstanceTransformationMatrix, in projectionTransformationMatrix);

            return originTransformationMatrix;
        }

        private static TransformationMatrixStruct GetProjectionTransformationMatrix(IProductView view)
        {
            // Views without isometric DWG parameters use the identity projection, so only the
            // instance transformation and axis origin take effect.
            if (!view.TryGetPredefinedFamily<IIsometricDwgViewParameters>(out var dwgViewParametersFamily))
                return TransformationMatrixStruct.Identity;

            var facade = dwgViewParametersFamily.Facade();

            return facade.ProjectionTransformationMatrix.Matrix;
        }

        private static bool IsNormalOfOrthogonalProjection(in Vector3 projectionNormal)
        {
            const double tolerance = 1e-5;

            return projectionNormal.IsParallel(Vector3.XAxis, tolerance) ||
                   projectionNormal.IsParallel(Vector3.YAxis, tolerance) ||
                   projectionNormal.IsParallel(Vector3.ZAxis, tolerance);
        }
    }
}
