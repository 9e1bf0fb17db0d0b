/*
 * Places an instance of a linear trace segment into a target product and view. A trace product
 * that already carries an axis family is inserted directly. Otherwise the method reads the
 * product's trace description, finds or creates a repeater for the product, and inserts that
 * repeater. It then configures the repeater's axis and transformation from the description's
 * geometry. A missing description or a failed insert returns false, while an inserted repeater
 * that lacks the expected families throws.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Repeater;
using Eldeza.RouteTrace;
using Eldeza.ServerUtils.Trace;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentLinearSegmentInstanceCreator : IConcurrentLinearSegmentInstanceCreator
    {
        private readonly IProductInstanceInserter _productInstanceInserter;
        private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;
        private readonly IRepeaterProvider _repeaterProvider;
        private readonly IConcurrentRepeaterConfigurator _repeaterConfigurator;

        public ConcurrentLinearSegmentInstanceCreator(
            IProductInstanceInserter productInstanceInserter,
            IConcurrentTraceDescriptionProvider traceDescriptionProvider, 
            IRepeaterProvider repeaterProvider,
            IConcurrentRepeaterConfigurator repeaterConfigurator)
        {
            ThrowIf.Argument.IsNull(productInstanceInserter, nameof(productInstanceInserter));
            ThrowIf.Argument.IsNull(traceDescriptionProvider, nameof(traceDescriptionProvider));
            ThrowIf.Argument.IsNull(repeaterProvider, nameof(repeaterProvider));
            ThrowIf.Argument.IsNull(repeaterConfigurator, nameof(repeaterConfigurator));
            _productInstanceInserter = productInstanceInserter;
            _traceDescriptionProvider = traceDescriptionProvider;
            _repeaterProvider = repeaterProvider;
            _repeaterConfigurator = repeaterConfigurator;
        }

        public bool TryCreate(TargetProductInfo targetProductInfo, RepositoryWriteAccess writeAccess,
            IProduct traceProduct, out IProductInstance? createdTraceInstance)
        {
            // TargetProductInfo is a struct, so it is checked for initialization instead of for
            // null.
            ThrowIf.Argument.IsStructNotInitialized(targetProductInfo.IsInitialized, nameof(targetProductInfo));
            ThrowIf.Argument.IsNull(traceProduct, nameof(traceProduct));
            // A product that already has an axis family needs no repeater and no description. It
            // is inserted as is, and the inserter's result is returned directly.
            if (traceProduct.ContainsPredefinedFamilies<IAxis>())
            {
                return _productInstanceInserter.TryAddProductInstance(
                    targetProductInfo.Product, traceProduct, targetProductInfo.View, InsertionDetails.Empty,
                    out createdTraceInstance, out _);
            }

            // The description is read before any repeater is found or created. A product without a
            // description therefore returns false before this method writes anything.
            if (!_traceDescriptionProvider.TryGetTraceProductDescription(
                    traceProduct.AsReadOnly(), writeAccess.ReadAccess, out var traceDescription))
            {
                createdTraceInstance = null;
                return false;
            }

            // The instance inserted below is the repeater returned here, not the trace product
            // itself. The trace product is used again afterwards to set up the repeater's
            // transformation.
            var trace = _repeaterProvider.FindOrCreateRepeater(writeAccess, traceProduct, false,
                out _);
            if (!_productInstanceInserter.TryAddProductInstance(
                    targetProductInfo.Product, trace, targetProductInfo.View, InsertionDetails.Empty, out
                        createdTraceInstance, out _))
            {
                // On failure, createdTraceInstance holds whatever the inserter set, and the
                // repeater is not configured.
                return false;
            }

            // The null-forgiving operator relies on the inserter returning an instance whenever it
            // reports success.
            ConfigureRepeater(createdTraceInstance!, traceProduct, traceDescription.Geometry);
            return true;
        }

        private void ConfigureRepeater(IProductInstance insertedTrace, IProduct traceToInsert, TraceGeometry traceGeometry)
        {
            // Both the axis family and the repeat-along-axis family must be present on the
            // inserted instance. If either is missing, an InvalidOperationException is thrown
            // after the instance has already been inserted.
            if (!insertedTrace.TryGetPredefinedFamily<IAxis>(out var axisFamily) ||
                !insertedTrace.TryGetPredefinedFamily<IRepeatAlongAxisParameters>(out var repeaterFamily))
            {
                throw new InvalidOperationException("Invalid repeater product");
            }

            // The axis gets exactly two interpolation points, the begin and end of the trace
            // geometry's axis, in that order.
            axisFamily.EditableFacade().SetProperty(
                axis => axis.InterpolationPoints, new[] { traceGeometry.BeginAxis, traceGeometry.EndAxis });
            // The repeater transformation is derived from the trace product's family composition,
            // using the identity matrix and the axis configured above.
            _repeaterConfigurator.SetupRepeaterTransformation(traceToInsert.AsFamilyComposition(),
                TransformationMatrix.Identity, axisFamily.Facade(), insertedTrace);
            // This step runs after the setup, so it reads the transformation the setup left and
            // keeps its three axes while moving its origin to zero. For example, a position of (5,
            // 0, 2) becomes (0, 0, 0) with the axes unchanged.
            repeaterFamily.EditableFacade().SetProperty(repeater => repeater.Transformation, oldValue =>
                new TransformationMatrix(Position3D.Zero, oldValue.XAxis, oldValue.YAxis, oldValue.ZAxis));
        }
    }
}
