/*
 * Shared base for commands that transform one connection point inside a product's geometry. The
 * handler edits the product geometry and looks for the first default connection point of the
 * command's class. It rewrites that point's set-member transformation with one of three subclass
 * hooks, checked in order: a delegate expression first, then a formula expression, and otherwise
 * the constant matrix. The edited geometry is then applied under the transaction description given
 * at construction, and the handler reports success. Subclasses supply only the three
 * transformation hooks.
 */
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.QueryModel.Products;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.ProductClassification;
using Eldeza.ModelsRepository.DataProvider.ProductGeometry;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Products.Fields.Expression;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint
{
    internal abstract class ConcurrentConnectionPointTransformationCommandHandlerBase<TCommand>
    : AbstractConcurrentConnectionPointProductCommandHandlerBase<TCommand>
    where TCommand : AbstractConnectionPointProductCommand
    {
        private readonly TransactionDescription _transactionDescription;

        protected ConcurrentConnectionPointTransformationCommandHandlerBase(IConcurrentRepository repository, IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
            TransactionDescription transactionDescription)
            : base(repository, familyFacadeFieldIdProvider)
        {
            // Stored for the final ApplyProductGeometry call, so each subclass labels its geometry
            // change with its own transaction description.
            _transactionDescription = transactionDescription;
        }

        /// <summary>
        /// Used when the point has neither a delegate nor a formula transformation; receives the
        /// current constant matrix and returns its replacement.
        /// </summary>
        protected abstract TransformationMatrix TransformConstantValue(TransformationMatrix transformation, TCommand command);

        /// <summary>
        /// Receives a non-empty delegate expression and must return the rewritten expression text.
        /// </summary>
        protected abstract string TransformDelegateValue(string expression, TCommand command);

        /// <summary>
        /// Returning false leaves the formula unchanged. Returning true requires a non-empty
        /// transformed expression, otherwise the edit throws.
        /// </summary>
        protected abstract bool TryTransformFormulaValue(string expression, TCommand command, out string transformedExpression);

        protected sealed override IFallibleCommandOutput HandleProductInternal(IRepositoryConnection<ObjectAccessStrategyUsedAsConcurrent> connection, IReadOnlyProduct product, 
            TCommand command)
        {
            // Only a product that also implements the mutable product interface can have its
            // geometry edited; other read-only products get a failure output naming the product.
            Products.MutableValues.IProduct? productWithGeometry = product as Products.MutableValues.IProduct;
            if (productWithGeometry is null)
            {
                return Editor.Basic.Resources.Strings.FailedToRetrieveProductForGeometry(
                    product.GetProductName()).AsFailureCommandOutput();
            }

            ProductGeometricSolid geometry = productWithGeometry.EditProductGeometry(access => {
                ICollection<ProductConnectionPoint> connectionPoints = access.GetAllConnectionPoints();
                // Only a DefaultProductConnectionPoint with a matching class id is considered, and
                // only the first match is changed if several exist.
                ProductConnectionPoint? connectionPoint = connectionPoints.FirstOrDefault(connectionPoint => connectionPoint.ConnectionClass.Id == command.ConnectionPointClassId
                    && connectionPoint is DefaultProductConnectionPoint);

                if (connectionPoint is null)
                {
                    // With no matching point the callback changes nothing, but the geometry is
                    // still applied and Success is still returned.
                    return;
                }

                // A delegate transformation takes precedence over a formula, and both take
                // precedence over the constant value, so only one of the three is rewritten.
                if (connectionPoint.DelegateControlledSolidElementSetMemberTransformation is not null)
                {
                    if(string.IsNullOrEmpty(connectionPoint.DelegateControlledSolidElementSetMemberTransformation.Delegate))
                    {
                        // An empty delegate aborts the edit with InvalidOperationException, which
                        // propagates out of this handler.
                        throw new InvalidOperationException("Connection point delegate must be non-empty string.");
                    }

                    connectionPoint.DelegateControlledSolidElementSetMemberTransformation = new SolidElementSetMemberTransformation(
                        TransformDelegateValue(connectionPoint.DelegateControlledSolidElementSetMemberTransformation.Delegate, command));
                }
                else if (connectionPoint.FormulaControlledSolidElementSetMemberTransformation is not null)
                {
                    string? transformedExpression;
                    bool successfulTransformation = TryTransformFormulaValue(connectionPoint.FormulaControlledSolidElementSetMemberTransformation.Formula, command, out transformedExpression);
                    if (!successfulTransformation)
                    {
                        // A declined formula transformation is not treated as a failure; the
                        // geometry is applied unchanged and Success is returned.
                        return;
                    }

                    if (string.IsNullOrEmpty(transformedExpression))
                    {
                        throw new InvalidOperationException("Transformed connection point formula must be non-empty string, if 'TryTransformFormulaValue' method returns true.");
                    }

                    connectionPoint.FormulaControlledSolidElementSetMemberTransformation = new SolidElementSetMemberTransformation(transformedExpression);
                }
                else
                {
                    connectionPoint.ConstantSolidElementSetMemberTransformation = new SolidElementSetMemberTransformation(TransformConstantValue(
                        connectionPoint.ConstantSolidElementSetMemberTransformation, command));
                }
            });

            // Applies the geometry returned by the edit callback; this is the step that writes the
            // change under the stored transaction description.
            productWithGeometry.ApplyProductGeometry(geometry, _transactionDescription);
            
            return FallibleCommandOutput.Success();
        }
    }
}
