/*
 * Abstract base that holds the ModelId of the product a derived command targets.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Product
{
    public abstract class ProductCommand
    {
        protected ProductCommand(ModelId productId)
        {
            ProductId = productId;
        }

        public ModelId ProductId { get; }
    }
}
