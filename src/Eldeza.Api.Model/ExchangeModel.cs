/*
 * Holds the products of one project's exchange model. New products get a standard setup:
 * registration, the ProjectGuid key property, and the ProductName and SpaceGraphicModel families.
 * Existing products are referenced by model id and kept at most once each. Deserialized products
 * are added as given. Every addition lands in both product lists, and FamilyDescriptions gathers
 * the families used across them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.Identifiers;
using Eldeza.Api.Model.PredefinedFamilies;
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model
{
    internal sealed class ExchangeModel : IReadOnlyExchangeModel
    {
        private const string DefaultSystemCatalogPropertyValue = @"Проектные\Системы";

        /// <summary>
        /// _products and _readOnlyProducts hold the same products in the same order; AddProduct is
        /// the only writer of either.
        /// </summary>
        private readonly List<ExchangeProductBase> _products = new();
        private readonly List<IReadOnlyExchangeProduct> _readOnlyProducts = new();
        /// <summary>
        /// Indexes existing products by their model id; its Add throws on a repeated id, which
        /// keeps each referenced product single.
        /// </summary>
        private readonly Dictionary<EldezaModelId, ExistingExchangeProduct> _existingProducts = new();
        
        public ExchangeModel(Guid projectId)
        {
            ProjectId = projectId;
        }

        #region Implementation of IReadOnlyExchangeModel

        /// <inheritdoc />
        public Guid ProjectId { get; }
        
        IReadOnlyList<IReadOnlyExchangeProduct> IReadOnlyExchangeModel.Products => _readOnlyProducts;

        #endregion

        public ExchangeSystem NewSystem(string name, Color color)
        {
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            var product = new ExchangeSystem();
            InitProduct(product);

            product.SystemName = name;
            product.HighlightColor = color;
            // Each system created here is filed under the fixed catalog value in
            // DefaultSystemCatalogPropertyValue.
            product.Properties.SetValue(EldezaFamilies.ProductCategorization.Catalog, DefaultSystemCatalogPropertyValue);

            return product;
        }
        
        public NewExchangeProduct NewProduct()
        {
            var product = new NewExchangeProduct();

            InitProduct(product);

            return product;
        }

        public ExistingExchangeProduct GetOrAddExistingProduct(EldezaModelId productId)
        {
            Guard.ThrowIf.Argument.IsNull(productId, nameof(productId));

            // Repeated calls with the same id return the same instance, so properties set through
            // either reference land on one product.
            if (_existingProducts.TryGetValue(productId, out var export))
            {
                return export;
            }

            export = new ExistingExchangeProduct(productId);

            AddExistingProduct(export);

            return export;
        }

        public ExchangeLinearProduct NewLinearProduct(Length length, LinearProfile profile)
        {
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));
            Guard.ThrowIf.Argument.IsNull(profile, nameof(profile));
            
            var product = new ExchangeLinearProduct();

            InitProduct(product);

            product.SetLength(length);
            product.SetProfile(profile);
            
            return product;
        }

        private void InitProduct(NewExchangeProduct product)
        {
            AddProduct(product);

            // Each product built through NewProduct, NewSystem or NewLinearProduct starts with
            // this key property and the two families below.
            product.KeyProperties.SetValue(GraphicFamilies.ProjectGuid.ProjectId, Guid.Empty);
            
            product.AddFamilyDescription(((IExchangeFamilyDefinition)EldezaFamilies.ProductName).Description);
            product.AddFamilyDescription(((IExchangeFamilyDefinition)EldezaFamilies.SpaceGraphicModel).Description);
        }

        internal void AddDeserializedProduct(NewExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            
            // Unlike NewProduct, this adds no standard key property or families; the product keeps
            // whatever deserialization gave it.
            AddProduct(product);
        }

        [Localizable(false)]
        internal void AddDeserializedProduct(ExistingExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // A repeated existing id is an error here, rather than returning the earlier product
            // as GetOrAddExistingProduct would.
            if (_existingProducts.ContainsKey(product.ProductId))
            {
                throw new InvalidOperationException($"Exchange model references existing product '{product.ProductId}' more than once.");
            }
            
            AddExistingProduct(product);
        }

        internal void ApplyFamilyExclusions()
        {
             // Only NewExchangeProduct entries are asked to apply exclusions; existing products
             // are passed over.
             foreach (var product in _products.OfType<NewExchangeProduct>())
            {
                product.ApplyFamilyExclusions();
            }
        }

        private void AddExistingProduct(ExistingExchangeProduct product)
        {
            _existingProducts.Add(product.ProductId, product);

            AddProduct(product);
        }
        
        /// <summary>
        /// The constraint lets one object go into both the mutable list and the read-only list
        /// without casts.
        /// </summary>
        private void AddProduct<TProduct>(TProduct product)
            where TProduct : ExchangeProductBase, IReadOnlyExchangeProduct
        {
            _products.Add(product);
            _readOnlyProducts.Add(product);
        }

        public IReadOnlyList<IExchangeFamilyDescription> FamilyDescriptions
        {
            get
            {
                // Recomputed on each read. It combines the families declared on new products with
                // the family of every key or ordinary property set on any instance of any product.
                // Distinct then removes repeats using the default equality, which for
                // ExchangeFamilyDescription compares Id.
                return  _products.OfType<NewExchangeProduct>()
                          .SelectMany(product => product.FamilyDescriptions)
                            .Concat(_readOnlyProducts.SelectMany(GetInstanceValueFamilyDescriptions))
                          .Distinct()
                          .ToList();
            }
        }

        private static IEnumerable<IExchangeFamilyDescription> GetInstanceValueFamilyDescriptions(IReadOnlyExchangeProduct owner)
        {
            // Each property description leads to its family through the FamilyDescription
            // back-reference set when the family registered it.
            return owner.ProductInstances
                        .SelectMany(instance => instance.KeyProperties.Values.Keys.Concat(instance.Properties.Values.Keys))
                        .Select(propertyDescription => propertyDescription.FamilyDescription);
        }
    }
}
