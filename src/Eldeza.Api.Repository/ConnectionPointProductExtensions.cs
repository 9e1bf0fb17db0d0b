using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Guard;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Api.Repository;

internal static class ConnectionPointProductExtensions
{
    /// <summary>
    /// <para lang="ru">Проверяет, что продукт имеет семейство <see cref="ISpaceConnectionPoint"/>
    /// и не имеет семейства <see cref="INonModelProduct"/>.</para>
    /// </summary>
    public static bool IsConnectionPointProduct(this IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // A product that also has the non-model family does not count as a connection point, even
        // if it has the connection point family.
        return product.ContainsPredefinedFamilies<ISpaceConnectionPoint>() &&
               !product.ContainsPredefinedFamilies<INonModelProduct>();
    }

    /// <summary>
    /// <para lang="ru">Проверяет, что продукт можно разместить: он является точкой подключения
    /// и имеет графическую модель.</para>
    /// </summary>
    public static bool IsPlaceableConnectionPointProduct(this IProduct product,
                                                         [Localizable(false), MaybeNullWhen(true)] out string reason)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // The first failing check sets the reason; reason is null only when the result is true.
        if (!IsConnectionPointProduct(product))
        {
            reason = "Product is not a connection point";
            return false;
        }

        if (!product.ContainsPredefinedFamilies<ISpaceGraphicModel>())
        {
            reason = "Connection point product can not be placed: it has no space graphic model";
            return false;
        }

        reason = null;
        return true;
    }

    /// <summary>
    /// <para lang="ru">Проверяет, что продукт является точкой подключения и может быть размещён:
    /// имеет графическую модель. Бросает исключение, если проверка не пройдена.</para>
    /// </summary>
    public static void ThrowIfNotConnectionPointProduct(this IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // The reason is never null here because the check returned false.
        if (!product.IsPlaceableConnectionPointProduct(out var reason))
            throw new InvalidOperationException(reason);
    }
}
