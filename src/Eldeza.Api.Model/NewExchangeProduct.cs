/*
 * A product under construction whose two property containers are created with the product as
 * owner. Each value set in either container adds its family description to _familyDescriptions,
 * and ExcludeFamilyDescription only collects families in a separate set. Nothing is removed until
 * ApplyFamilyExclusions runs, so the order of setting, excluding and applying decides what
 * remains.
 */
using System.ComponentModel;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

internal class NewExchangeProduct : ExchangeProductBase, INewExchangeProduct
{
    /// <summary>
    /// Both sets deduplicate by the family description's own equality, so setting many properties
    /// of one family adds it once.
    /// </summary>
    private readonly HashSet<IExchangeFamilyDescription> _familyDescriptions = new HashSet<IExchangeFamilyDescription>();
    private readonly HashSet<IExchangeFamilyDescription> _excludedFamilyDescriptions = new HashSet<IExchangeFamilyDescription>();

    public NewExchangeProduct()
    {
        // Passing this makes each SetValue on either container call back into
        // AddFamilyDescription.
        KeyProperties = ExchangePropertyValuesContainer.ForProduct(this);
        Properties = ExchangePropertyValuesContainer.ForProduct(this);
    }

    /// <inheritdoc cref="INewExchangeProduct.FamilyDescriptions"/>
    public IReadOnlyCollection<IExchangeFamilyDescription> FamilyDescriptions => _familyDescriptions;

    /// <inheritdoc cref="INewExchangeProduct.ExcludedFamilyDescriptions"/>
    public IReadOnlyCollection<IExchangeFamilyDescription> ExcludedFamilyDescriptions => _excludedFamilyDescriptions;

    /// <inheritdoc cref="INewExchangeProduct.KeyProperties"/>
    public ExchangePropertyValuesContainer KeyProperties { get; }

    /// <inheritdoc cref="INewExchangeProduct.Properties"/>
    public ExchangePropertyValuesContainer Properties { get; }

    /// <inheritdoc cref="IExchangePropertyContainer.KeyProperties"/>
    IExchangePropertyValues IExchangePropertyContainer.KeyProperties => KeyProperties;

    /// <inheritdoc cref="IExchangePropertyContainer.Properties"/>
    IExchangePropertyValues IExchangePropertyContainer.Properties => Properties;

    /// <inheritdoc cref="IReadOnlyExchangePropertyContainer.KeyProperties"/>
    IReadOnlyExchangePropertyValues IReadOnlyExchangePropertyContainer.KeyProperties => KeyProperties;

    /// <inheritdoc cref="IReadOnlyExchangePropertyContainer.Properties"/>
    IReadOnlyExchangePropertyValues IReadOnlyExchangePropertyContainer.Properties => Properties;

    /// <inheritdoc cref="IExchangePropertyContainer.AsReadOnly"/>
    IReadOnlyExchangePropertyContainer IExchangePropertyContainer.AsReadOnly() => this;

    /// <inheritdoc cref="IExchangeProduct.AsReadOnly"/>
    public override IReadOnlyNewExchangeProduct AsReadOnly() => this;

    /// <inheritdoc cref="IReadOnlyExchangeProduct.ProductInstances"/>
    IReadOnlyList<IReadOnlyExchangeProductInstance> IReadOnlyExchangeProduct.ProductInstances => ProductInstances;

    /// <inheritdoc cref="INewExchangeProduct.AddFamilyDescription"/>
    public void AddFamilyDescription(IExchangeFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        _familyDescriptions.Add(familyDescription);
    }

    /// <inheritdoc cref="INewExchangeProduct.ExcludeFamilyDescription"/>
    public void ExcludeFamilyDescription(IExchangeFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        _excludedFamilyDescriptions.Add(familyDescription);
    }

    /// <summary>Removes the excluded family descriptions and their property values from this product.</summary>
    internal void ApplyFamilyExclusions()
    {
        // Values are removed only from Properties; key property values of an excluded family
        // remain. The excluded set is not cleared, so a family set again after this call is
        // re-added and stays until the next call.
        foreach (var familyDescription in _excludedFamilyDescriptions)
        {
            _familyDescriptions.Remove(familyDescription);
            Properties.RemoveValues(familyDescription);
        }
    }

    /// <inheritdoc cref="object.ToString()"/>
    [Localizable(false)]
    public override string ToString() => $"KeyProperties: [{KeyProperties}], \n" +
                                         $"Properties: [{Properties}]";
}
