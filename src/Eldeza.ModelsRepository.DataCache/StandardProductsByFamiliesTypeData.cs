/*
 * Maps a System.Type key to the standard product data for that families type. It rejects only a
 * null dictionary and stores the given instance as is.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class StandardProductsByFamiliesTypeData : IStandardProductsByFamiliesTypeData
    {
        public StandardProductsByFamiliesTypeData(IReadOnlyDictionary<Type, IStandardProductsData> products)
        {
            ThrowIf.Argument.IsNull(products, nameof(products));

            ProductsByFamiliesType = products;
        }

        public IReadOnlyDictionary<Type, IStandardProductsData> ProductsByFamiliesType { get; }
    }
}
