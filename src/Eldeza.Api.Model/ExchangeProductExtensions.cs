using System.Linq;
using Eldeza.Api.Model.Graphic;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    public static class ExchangeProductExtensions
    {
        /// <summary>
        /// Определяет, имеет ли продукт собственные ключевые свойства, отличные от ключевого свойства проекта (ProjectGuid).
        /// </summary>
        /// <param name="product">Продукт, ключевые свойства которого необходимо проверить.</param>
        /// <returns><c>true</c>, если в ключевых свойствах продукта есть собственные свойства, отличные от свойства проекта; в противном случае - <c>false</c>.</returns>
        public static bool HasOwnKeyProperties(this IReadOnlyNewExchangeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // The project key is left out because InitProduct writes it on every new product. Any
            // other key property counts as the product's own.
            return product.KeyProperties.Values.Keys.Any(description => !description.Equals((IExchangePropertyDescription)GraphicFamilies.ProjectGuid.ProjectId));
        }
    }
}
