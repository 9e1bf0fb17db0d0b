/*
 * Base class for exchange products. It keeps the instances created on a product in creation order
 * and exposes them both as concrete types for subclasses and through the interface.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    /// <summary>
    /// Участник выгрузки
    /// </summary>
    internal abstract class ExchangeProductBase : IExchangeProduct
    {
        private readonly List<ExchangeProductInstance> _instances = new();

        #region Implementation of IExchangeProduct
        
        /// <inheritdoc />
        public abstract IReadOnlyExchangeProduct AsReadOnly();

        protected IReadOnlyList<ExchangeProductInstance> ProductInstances => _instances;

        IReadOnlyList<IExchangeProductInstance> IExchangeProduct.ProductInstances => _instances;

        public ExchangeProductInstance NewProductInstance(INewExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            var instance = new ExchangeProductInstance(product);
            // The new instance belongs to this product's list; the given product is only what the
            // instance refers to.
            _instances.Add(instance);

            return instance;
        }

        IExchangeProductInstance IExchangeProduct.NewProductInstance(INewExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // Delegates to the public method, so both entry points append to the same list.
            return NewProductInstance(product);
        }
        #endregion
    }
}
