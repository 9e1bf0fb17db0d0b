using System;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Product.Gui
{
    public readonly partial struct ProductStructureElementId
    {
        /// <summary>
        /// Equal when of the same kind with the same live payload; two invalid ids are equal.
        /// </summary>
        [Pure]
        public bool Equals(ProductStructureElementId other) => _type == other._type && _type switch
        {
            IdType.ProductInstanceId => _productInstanceId == other._productInstanceId,
            IdType.FamilyId => _familyId == other._familyId,
            IdType.ViewId => _viewId == other._viewId,
            IdType.Default => true,
            _ => _productId == other._productId
        };

        /// <summary>
        /// The id of the product, instance, family or view; a folder or an invalid id throws.
        /// </summary>
        [Pure]
        public InstanceId AsUntyped() => _type switch
        {
            IdType.ProductId => _productId.AsUntyped(),
            IdType.ProductInstanceId => _productInstanceId.AsUntyped(),
            IdType.FamilyId => _familyId.AsUntyped(),
            IdType.ViewId => _viewId.AsUntyped(),
            _ => throw new ArgumentOutOfRangeException(nameof(_type), _type, null)
        };
    }
}
