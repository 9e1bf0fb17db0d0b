using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Editor.Basic.Events.Product
{
    /// <summary>
    /// Outcome of deprecating a product; instances can only be made through the two factory methods
    /// below.
    /// </summary>
    public sealed class ProductDeprecateResult
    {
        //внутренний конструктор
        private ProductDeprecateResult(ProductDeprecateState state, ConstantSet<ProductId> blockingProducts)
        {
            State = state;
            BlockingProducts = blockingProducts;
        }
        /// <summary>
        /// Получить идентификаторы компонентов, в которых данный компонент имеется в виде экземпляров.
        /// Полезно в случае, если вызван результат с ошибкой ProductDeprecateState.InstancesInOtherProductsExist
        /// </summary>
        public ConstantSet<ProductId> BlockingProducts { get; }       

        #region создание специальных результатов
        public static ProductDeprecateResult Success()
        {
            // On success the blocking set is always empty, so callers can read it without checking
            // the state.
            return new ProductDeprecateResult(ProductDeprecateState.Deleted, ConstantSet<ProductId>.Empty);
        }

        public static ProductDeprecateResult InstancesInOtherProductsExist(ConstantSet<ProductId> blockingProducts)
        {
            // The set must be initialized, because an uninitialized struct would give callers an
            // unusable BlockingProducts.
            Guard.ThrowIf.Argument.IsStructNotInitialized(blockingProducts.IsValid);

            return new ProductDeprecateResult(ProductDeprecateState.InstancesInOtherProductsExist, blockingProducts);
        }
        #endregion

        /// <summary>
        /// Текущий статус
        /// </summary>
        public ProductDeprecateState State { get; }
    }
}
