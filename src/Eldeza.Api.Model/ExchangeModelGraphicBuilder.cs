/*
 * Turns mesh graphics into products obtained from the graphic container and links them to other
 * products as instances. GetOrCreateGraphicProduct passes vertices, faces and colour to the
 * container. AddGraphicToProductAsInstance asks for a product by vertices and faces only, and puts
 * the colour on the new instance's key properties instead. AddGraphicParts gets one product per
 * hashed part.
 */
using System.Collections.Generic;
using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    internal sealed class ExchangeModelGraphicBuilder : IExchangeModelGraphicBuilder
    {
        private readonly IGraphicContainer _meshContainer;

        internal ExchangeModelGraphicBuilder(IGraphicContainer meshContainer)
        {
            Guard.ThrowIf.Argument.IsNull(meshContainer, nameof(meshContainer));
            _meshContainer = meshContainer;
        }

        #region Implementation of IExchangeModelGraphicBuilder

        /// <inheritdoc />
        public INewExchangeProduct GetOrCreateGraphicProduct(MeshGraphic meshGraphic)
        {
            // The colour belongs to the product, so each colour of one mesh has its own product.
            var product = _meshContainer.GetOrCreateGraphicProduct(meshGraphic.Vertices, meshGraphic.Faces, meshGraphic.Color);
            
            return product;
        }

        /// <inheritdoc />
        public IReadOnlyList<IExchangeProductInstance> AddGraphicParts(INewExchangeProduct generalGraphicProduct,
                                                      IEnumerable<HashedMeshGraphic> graphic)
        {
            Guard.ThrowIf.Argument.IsNull(graphic, nameof(graphic));
            Guard.ThrowIf.Argument.IsNull(generalGraphicProduct, nameof(generalGraphicProduct));

            var instances = new List<IExchangeProductInstance>();
            // Parts are processed in input order and each yields one new instance on
            // generalGraphicProduct, so the returned list lines up with the input.
            foreach (var part in graphic)
            {
                var product = _meshContainer.GetOrCreateGraphicProduct(part);
                instances.Add(generalGraphicProduct.NewProductInstance(product));
            }

            return instances;
        }
        
        /// <inheritdoc />
        public IExchangeProductInstance AddGraphicToProductAsInstance(INewExchangeProduct product, MeshGraphic meshGraphic)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            
            var instanceProduct = _meshContainer.GetOrCreateGraphicProduct(meshGraphic.Vertices, meshGraphic.Faces);
            var instance = product.NewProductInstance(instanceProduct);
            // The colour goes on the instance, not on the instance's product, so one mesh product
            // can be placed in several colours.
            instance.KeyProperties.SetValue(EldezaFamilies.StaticGraphicCompressible.Color, meshGraphic.Color);
            
            return instance;
        }

        #endregion
    }
}
