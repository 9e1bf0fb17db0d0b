/*
 * Maps products to the ProductKind stored in ProductDto and back. Of picks the kind by runtime
 * class, and Create builds an empty product of that class.
 */
using System;
using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Serialization.Protobuf
{
    static class ProductKinds
    {
        /// <summary>
        /// Any other class maps to Default, so Create restores it as a plain NewExchangeProduct.
        /// </summary>
        public static ProductKind Of(IReadOnlyNewExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            return product switch
            {
                ExchangeLinearProduct => ProductKind.Linear,
                ExchangeSystem => ProductKind.System,
                _ => ProductKind.Default
            };
        }

        /// <summary>
        /// Factory method.
        /// </summary>
        [Localizable(false)]
        public static NewExchangeProduct Create(ProductKind kind)
        {
            // An integer cast to ProductKind that names no member throws here.
            return kind switch
            {
                ProductKind.Default => new NewExchangeProduct(),
                ProductKind.System => new ExchangeSystem(),
                ProductKind.Linear => new ExchangeLinearProduct(),
                _ => throw new InvalidOperationException($"Unknown product kind '{kind}'.")
            };
        }
    }
}
