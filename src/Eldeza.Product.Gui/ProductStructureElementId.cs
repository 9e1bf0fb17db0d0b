/*
 * Holds one of several kinds of product structure id in a single value: a tag at offset 0 says
 * which kind, and the id fields overlap at offset 8, so only the one matching the tag is
 * meaningful. The default value carries the Default tag and reports IsValid as false. Folder ids
 * reuse the product id field with a folder tag, so a folder and a product with the same product id
 * stay distinct by tag in accessors and in hashing.
 */
using System;
using System.Runtime.InteropServices;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Product.Gui
{
    [StructLayout(LayoutKind.Explicit)]
    [StructShouldBeCheckedBeforeUse("IsValid")]
    public readonly partial struct ProductStructureElementId : IEquatable<ProductStructureElementId>
    {
        /// <summary>
        /// Default is zero so that a zeroed struct, including default(ProductStructureElementId),
        /// counts as invalid.
        /// </summary>
        private enum IdType
        {
            Default = 0,
            ProductId,
            ProductInstanceId,
            FamilyId,
            ViewId,
            ViewFolder,
            ProductInstanceFolder,
        }

        [FieldOffset(0)]
        private readonly IdType _type;

        /// <summary>
        /// Each id field below starts at the same offset; which one is read is decided by the tag.
        /// </summary>
        [FieldOffset(8)]
        private readonly ProductId _productId;

        [FieldOffset(8)]
        private readonly ProductInstanceId _productInstanceId;

        [FieldOffset(8)]
        private readonly FamilyId _familyId;

        [FieldOffset(8)]
        private readonly ViewId _viewId;
        
        public bool IsValid => _type != IdType.Default;

        internal ProductStructureElementId(ProductInstanceId productInstanceId)
        {
            // Every field is assigned before use; zeroing all overlapping fields clears the shared
            // bytes, and the chosen id is written last so these defaults cannot overwrite it.
            _productId = default;
            _productInstanceId = default;
            _familyId = default;
            _viewId = default;
            
            _type = IdType.ProductInstanceId;
            _productInstanceId = productInstanceId;
        }

        internal ProductStructureElementId(FamilyId familyId)
        {
            _productId = default;
            _productInstanceId = default;
            _familyId = default;
            _viewId = default;
            
            _type = IdType.FamilyId;
            _familyId = familyId;
        }

        internal ProductStructureElementId(ProductId productId)
        {
            _productId = default;
            _productInstanceId = default;
            _familyId = default;
            _viewId = default;
            
            _type = IdType.ProductId;
            _productId = productId;
        }

        internal ProductStructureElementId(ViewId viewId)
        {
            _productId = default;
            _productInstanceId = default;
            _familyId = default;
            _viewId = default;
            
            _type = IdType.ViewId;
            _viewId = viewId;
        }

        /// <summary>
        /// Only the ViewFolder and ProductInstanceFolder factories call this, so the tag here is
        /// always one of those two folder kinds.
        /// </summary>
        private ProductStructureElementId(IdType folderType, ProductId productId)
        {
            _productId = default;
            _productInstanceId = default;
            _familyId = default;
            _viewId = default;
            
            _type = folderType;
            _productId = productId;
        }

        [Pure]
        internal static ProductStructureElementId ViewFolder(ProductId productId) => new (IdType.ViewFolder, productId);

        [Pure]
        internal static ProductStructureElementId ProductInstanceFolder(ProductId productId) => new (IdType.ProductInstanceFolder, productId);

        /// <summary>
        /// Only a plain product tag returns the id; a folder id also stores a product id, yet still
        /// throws here.
        /// </summary>
        [Pure]
        public ProductId GetProductId() => _type == IdType.ProductId ? _productId : throw new ArgumentOutOfRangeException(nameof(_type), _type, null);

        [Pure]
        public bool IsProductInstanceId() => _type == IdType.ProductInstanceId;

        [Pure]
        public bool IsFolder() => IsViewFolder() || IsProductInstanceFolder();

        [Pure]
        public bool IsViewFolder() => _type == IdType.ViewFolder;

        [Pure]
        public bool IsProductInstanceFolder() => _type == IdType.ProductInstanceFolder;

        [Pure]
        public ProductInstanceId GetProductInstanceId() => _type == IdType.ProductInstanceId ? _productInstanceId : throw new ArgumentOutOfRangeException(nameof(_type), _type, null);

        /// <summary>
        /// Picks the delegate that matches the tag and passes it the active id. View ids, both
        /// folder kinds and the default value throw ArgumentOutOfRangeException. All three
        /// delegates are checked for null first, even those not used.
        /// </summary>
        [Pure]
        public TResult GetResultFrom<TResult>(
            [InstantHandle, RequireStaticDelegate]
            Func<ProductId, TResult> productIdFunc,
            [InstantHandle, RequireStaticDelegate]
            Func<ProductInstanceId, TResult> productInstanceIdFunc,
            [InstantHandle, RequireStaticDelegate]
            Func<FamilyId, TResult> familyIdFunc)
        {
            Guard.ThrowIf.Argument.IsNull(familyIdFunc);
            Guard.ThrowIf.Argument.IsNull(productInstanceIdFunc);
            Guard.ThrowIf.Argument.IsNull(productIdFunc);

            return _type switch
            {
                IdType.ProductId => productIdFunc(_productId), 
                IdType.ProductInstanceId => productInstanceIdFunc(_productInstanceId),
                IdType.FamilyId => familyIdFunc(_familyId),
                _ => throw new ArgumentOutOfRangeException(nameof(_type), _type, null)
            };
        }

        [Pure, InterceptorIgnore]
        public override bool Equals(object? obj) => obj is ProductStructureElementId other && Equals(other);

        /// <summary>
        /// Builds a temporary product instance id and compares through the typed Equals, so the tag
        /// must match as well as the id.
        /// </summary>
        [Pure]
        public bool Equals(ProductInstanceId productInstanceId) => Equals(new ProductStructureElementId(productInstanceId));

        [Pure]
        public bool Equals(FamilyId familyId) => Equals(new ProductStructureElementId(familyId));
        
        /// <summary>
        /// The tag is combined with the active id, so a view folder and an instance folder for the
        /// same product id usually hash differently; the default value hashes to 0.
        /// </summary>
        [Pure, InterceptorIgnore]
        public override int GetHashCode() => _type switch
        {
            IdType.ProductInstanceId => HashCode.Combine(_type, _productInstanceId),
            IdType.FamilyId => HashCode.Combine(_type, _familyId),
            IdType.ProductId => HashCode.Combine(_type, _productId),
            IdType.ViewId => HashCode.Combine(_type, _viewId),
            IdType.ViewFolder => HashCode.Combine(_type, _productId),
            IdType.ProductInstanceFolder => HashCode.Combine(_type, _productId),
            _ => 0
        };
        
        /// <summary>
        /// Both operators go through the typed Equals, so they follow the same tag-and-id
        /// comparison.
        /// </summary>
        [Pure]
        public static bool operator ==(ProductStructureElementId left, ProductStructureElementId right) => left.Equals(right);

        [Pure]
        public static bool operator !=(ProductStructureElementId left, ProductStructureElementId right) => !(left == right);
    }
}
