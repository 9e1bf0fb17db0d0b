/*
 * Replaces each selected object of a product with a repeater that repeats it along the product's
 * axis, all inside one repository transaction labelled for repeating geometry along a trace.
 * TryHandle resolves the product, the view and the product's IAxis family, then runs
 * TrySetupRepeaterForSelectedObject for each selected object id. That helper finds or creates a
 * repeater product and inserts an instance of it into the selected product. It ties the instance's
 * own axis to the source axis, configures the instance's transformation from the object's, and
 * removes the original object. The ids of each set-up repeater and the last error message are
 * returned together.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Repeater;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Editor.Basic.Reactors.TraceAxis
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentRepeatAlongAxisCommandHandler : IConcurrentRepositoryCommandHandler<RepeatAlongAxisCommandResult, RepeatAlongAxisCommand>
    {
        private readonly IRepeaterProvider _repeaterProvider;
        private readonly IProductInstanceInserter _productInstanceInserter;
        private readonly IConcurrentRepeaterConfigurator _repeaterConfigurator;
        /// <summary>
        /// The repository is used directly for TryExecuteTransaction rather than through a base
        /// handler. This class therefore builds its own result and error reporting.
        /// </summary>
        private readonly IConcurrentRepository _repository;

        public ConcurrentRepeatAlongAxisCommandHandler(
            IConcurrentRepository repository,
            IRepeaterProvider repeaterProvider,
            IProductInstanceInserter productInstanceInserter,
            IConcurrentRepeaterConfigurator repeaterConfigurator)
        {
            Guard.ThrowIf.Argument.IsNull(repeaterConfigurator, nameof(repeaterConfigurator));
            Guard.ThrowIf.Argument.IsNull(productInstanceInserter, nameof(productInstanceInserter));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(repeaterProvider, nameof(repeaterProvider));
            _repository = repository;
            _repeaterProvider = repeaterProvider;
            _productInstanceInserter = productInstanceInserter;
            _repeaterConfigurator = repeaterConfigurator;
        }

        public bool TryHandle(RepeatAlongAxisCommand input, [NotNullWhen(true)] out RepeatAlongAxisCommandResult? output)
        {
            Guard.ThrowIf.Argument.IsNull(input, nameof(input));
            output = null;
            // The builder collects one RepeaterTraceFamilyIds per successful object. It is turned
            // into a constant set only after the transaction call returns.
            var repeatParametersInstanceId = ConstantSet.CreateBuilder<RepeatAlongAxisCommandResult.RepeaterTraceFamilyIds>();
            // The lambda captures this variable, and each failure overwrites it. If the second and
            // third of three objects fail, it ends up holding the third object's message.
            var errorMessage = string.Empty;
            var success = _repository.TryExecuteTransaction(
                access =>
                    {
                        // These three lookups exit the lambda early. If any of them fails, no
                        // object is processed and the builder stays empty.
                        if (!access.TryGetProduct(input.SelectedProductId, out var selectedProduct))
                        {
                            errorMessage = RepositoryCommands.Base.Resources.Strings.CannotAccessProduct;
                            return;
                        }

                        if (!access.TryGetProductView(input.ViewId, out var view))
                        {
                            errorMessage = Strings.CannotAccessProductView;
                            return;
                        }

                        if (!selectedProduct.TryGetPredefinedFamily<IAxis>(out var sourceAxis))
                        {
                            errorMessage = Strings.AxisNotFound;
                            return;
                        }

                        // A failing object does not stop the loop. With objects A, B and C where B
                        // is missing, A and C get repeaters and their id pairs are added, while
                        // errorMessage holds the not-found message for B.
                        foreach (var selectedObjectId in input.SelectedObjectsId)
                        {
                            if (TrySetupRepeaterForSelectedObject(access, selectedProduct, view, sourceAxis, selectedObjectId, out var repeaterTraceFamilyId, out var errorDescription))
                            {
                                repeatParametersInstanceId.Add(repeaterTraceFamilyId);
                            }
                            else
                            {
                                errorMessage = errorDescription;
                            }
                        }
                    },
                TransactionDescription.RepeatGeometryAlongTrace);

            // The output is built whether or not the transaction call succeeded. A caller
            // therefore receives the collected ids and the message even when the method returns
            // false.
            output = new RepeatAlongAxisCommandResult(repeatParametersInstanceId.MoveToConstant(), errorMessage);
            return success;
        }

        private bool TrySetupRepeaterForSelectedObject(
            RepositoryWriteAccess access,
            IProduct selectedProduct,
            IProductView view,
            ProductPredefinedFamily<IAxis> axis,
            ProductInstanceId selectedObjectId,
            [NotNullWhen(true)] out RepeatAlongAxisCommandResult.RepeaterTraceFamilyIds? repeaterTraceFamilyIds,
            [NotNullWhen(false)] out string? errorDescription)
        {
            // At this point nothing has been created for this object yet, so a missing id leaves
            // no repeater behind.
            if (!access.TryGetProductInstance(selectedObjectId, out var selectedObject))
            {
                errorDescription = Strings.OneOrMoreSelectedObjectsNotFound;
                repeaterTraceFamilyIds = null;
                return false;
            }

            var repeaterProduct = _repeaterProvider.FindOrCreateRepeater(access, selectedObject, out _);
            // On insertion failure, the inserter's own error description is passed through
            // unchanged. The repeater product obtained just before is not undone here.
            if (!_productInstanceInserter.TryAddProductInstance(selectedProduct, repeaterProduct, view, InsertionDetails.Empty, out var repeaterProductInstance, out errorDescription))
            {
                repeaterTraceFamilyIds = null;
                return false;
            }

            // A repeater instance that lacks either family throws instead of returning a message.
            // This aborts the whole loop rather than skipping the one object.
            if (!repeaterProductInstance.TryGetPredefinedFamily<IAxis>(out var destinationAxis)
                || !repeaterProductInstance.TryGetPredefinedFamily<IRepeatAlongAxisParameters>(out var repeatAlongAxisParameters))
            {
                throw new InvalidOperationException("Invalid repeater product");
            }

            var axisFacade = axis.Facade();
            // The destination axis's segment interpolation is made dependent on the source axis
            // facade. Its interpolation points become a formula that calls SubAxis with the
            // source's interpolation points, segment interpolation, begin offset and end offset.
            destinationAxis.EditableFacade()
                .SetValueDependent(a => a.TraceSegmentInterpolation, axisFacade)
                .SetFormulaValue(a => a.InterpolationPoints, axisFacade.AsPresence(), a => $"SubAxis({a.InterpolationPoints}, {a.TraceSegmentInterpolation}, {a.BeginOffset}, {a.EndOffset})");

            // The object's transformation is read here, before the object is removed below,
            // because the configurator needs it.
            if (!selectedObject.TryGetPredefinedFacade<ISpaceGraphicModel>(out var selectedObjectSpaceGraphicModel))
            {
                throw new InvalidOperationException("Invalid repeating product");
            }

            _repeaterConfigurator.SetupRepeaterTransformation(selectedObject.AsFamilyComposition(), selectedObjectSpaceGraphicModel.Transformation, axis.Facade(), repeaterProductInstance);
            // The original object is removed only after the repeater is fully set up, so every
            // earlier exit leaves the object in place.
            selectedProduct.RemoveProductInstance(selectedObject);
            errorDescription = null;
            var axisFamilyId = destinationAxis.Id;
            // The returned pair holds the parameters family id and the destination axis family id
            // of the new repeater instance.
            repeaterTraceFamilyIds = new RepeatAlongAxisCommandResult.RepeaterTraceFamilyIds(repeatAlongAxisParameters.Id, axisFamilyId);
            return true;
        }
    }
}
