using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Scaffolding;

namespace Eldeza.Editor.Basic.Reactors.Product;

internal sealed partial class ConcurrentUpdateDwgViewTemplateCommandHandler
{
    /// <summary>
    /// As Eldeza.ServerUtils's multiple families provider, for a facade that is neither a single nor a multiple family (the template's
    /// matchers and property filters): the product's families of the facade's description are reused by id, a null or
    /// unknown id adds a family of that description, and the families never requested are removed on dispose, after the
    /// pre-dispose action.
    /// </summary>
    private sealed class DescribedFamiliesProvider<T, TFamilyId> : Disposable
        where T : class, IPredefinedFamilyFacade
        where TFamilyId : struct
    {
        private readonly IProduct _product;
        private readonly IPredefinedFamilyDescription _description;
        private readonly Action<ProductPredefinedFamily<T>, IProduct>? _preDisposeAction;
        private readonly Dictionary<TFamilyId, ProductPredefinedFamily<T>> _familiesInProduct;

        public DescribedFamiliesProvider(IProduct product, IConcurrentFamilyFacadeSchema familyFacadeSchema, Func<FamilyId, TFamilyId> specifyType,
            Action<ProductPredefinedFamily<T>, IProduct>? preDisposeAction = null)
        {
            Guard.ThrowIf.Argument.IsNull(specifyType);
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
            Guard.ThrowIf.Argument.IsNull(product);

            _product = product;
            _description = familyFacadeSchema.GetPredefinedFamilyDescription(typeof(T))!;
            _preDisposeAction = preDisposeAction;
            _familiesInProduct = product.GetFamilies(_description)
                .Select(family => new ProductPredefinedFamily<T>((IPredefinedFamily)family.AsRepositoryObject()))
                .ToDictionary(family => specifyType(family.Id));
        }

        public ProductPredefinedFamily<T> GetOrAddFamily(TFamilyId? id)
        {
            if (id is not null && _familiesInProduct.Remove(id.Value, out var family))
                return family;

            if (!_product.TryAddFamily(_description, out var added))
                Guard.ThrowHelper.ThrowInvalidOperationException($"Family {_description.Name} cannot be added to product {_product.Id}");

            return new ProductPredefinedFamily<T>((IPredefinedFamily)added.AsRepositoryObject());
        }

        protected override void FreeManagedResources()
        {
            foreach (var family in _familiesInProduct.Values)
            {
                _preDisposeAction?.Invoke(family, _product);
                _product.TryRemoveFamily(family);
            }
        }
    }
}
