/*
 * A new exchange product that keeps its system name and highlight color as key properties; every
 * write also registers the matching family on the product.
 */
using Eldeza.Api.Model.PredefinedFamilies;
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

internal sealed class ExchangeSystem : NewExchangeProduct, IExchangeSystem
{
    public string SystemName
    {
        get => KeyProperties.GetValue(EldezaFamilies.System.Name);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // The name is written to two places: the key copy read by the getter and the product
            // name in Properties.
            KeyProperties.SetValue(EldezaFamilies.System.Name, value);
            Properties.SetValue(EldezaFamilies.ProductName.Name, value);
        }
    }

    public Color HighlightColor
    {
        get => KeyProperties.GetValue(EldezaFamilies.System.HighlightColor);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            KeyProperties.SetValue(EldezaFamilies.System.HighlightColor, value);
        }
    }

    /// <inheritdoc cref="IExchangeSystem.AsReadOnly"/>
    IReadOnlyExchangeSystem IExchangeSystem.AsReadOnly() => this;
}
