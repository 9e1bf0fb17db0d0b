/*
 * Abstract base for insertion into a product. It adds a required, non-null transformation matrix
 * to the product id held by ProductCommand, and it implements no repository command interface
 * itself.
 */
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.Product
{
    public abstract class InsertionToProductCommand : ProductCommand
    {
        protected InsertionToProductCommand(ModelId productId, TransformationMatrix transformation) : base(productId)
        {
            Guard.ThrowIf.Argument.IsNull(transformation);
            Transformation = transformation;
        }

        public TransformationMatrix Transformation { get; }
    }
}
