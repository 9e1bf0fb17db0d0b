using System.ComponentModel;
using System.Reflection;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// Base class for defining family of property descriptions.
/// </summary>
[Localizable(false)]
public abstract class FamilyDefinitionBase : IExchangeFamilyDefinition
{
    /// <summary>
    /// Set only by Initialize(); reading Description before then throws.
    /// </summary>
    private IExchangeFamilyDescription? _description;
    private EldezaFamilyId? _id;

    /// <summary>
    /// Gets the internal family name.
    /// </summary>
    protected abstract string FamilyName { get; }

    /// <inheritdoc cref="IExchangeFamilyDefinition.Description"/>
    IExchangeFamilyDescription IExchangeFamilyDefinition.Description =>
        _description ?? throw new InvalidOperationException(
            $"Family definition '{GetType().FullName}' is not initialized: its constructor must call {nameof(Initialize)}().");

    /// <summary>
    /// Gets the unique identifier of the family definition.
    /// </summary>
    public EldezaFamilyId Id => GetDefinitionId();

    private EldezaFamilyId GetDefinitionId()
    {
        if (_id != null)
        {
            return _id;
        }

        // The id is read once from the attribute and cached, so later calls skip reflection.
        var attribute = GetType().GetCustomAttribute<FamilyDefinitionIdAttribute>();
        if (attribute == null)
        {
            throw new InvalidOperationException($"The attribute '[{nameof(FamilyDefinitionIdAttribute)}]' must be set on the class '{GetType().FullName}'.");
        }

        _id = attribute.DefinitionId;
        return _id;
    }

    /// <summary>
    /// Builds the family description from the exchange property descriptions
    /// declared as public properties of the descendant class.
    /// </summary>
    protected void Initialize()
    {
        var definitionType = GetType();
        var familyId = GetDefinitionId();

        // Only public instance properties typed as descriptions are collected; a null property
        // value is dropped by OfType.
        var exchangeProperties = definitionType
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => typeof(IExchangePropertyDescription).IsAssignableFrom(p.PropertyType))
            .Select(p => p.GetValue(this))
            .OfType<IExchangePropertyDescriptionInternal>()
            .ToList();

        // Initialize() must run in the descendant's constructor after its property descriptions
        // are set, otherwise they are not collected.
        _description = new ExchangeFamilyDescription(familyId, FamilyName, exchangeProperties);
    }
}
