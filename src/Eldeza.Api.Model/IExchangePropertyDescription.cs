using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// A property of a family: its id inside the family, value type and display texts.
/// </summary>
public interface IExchangePropertyDescription : IEquatable<IExchangePropertyDescription>
{
    /// <summary>
    /// The id of the property inside its family.
    /// </summary>
    string Id { get; }

    /// <summary>
    /// The id of the family the property belongs to.
    /// </summary>
    EldezaFamilyId FamilyId { get; }

    /// <summary>
    /// The family the property belongs to.
    /// </summary>
    IExchangeFamilyDescription FamilyDescription { get; }

    /// <summary>
    /// The type of the property's values.
    /// </summary>
    Type PropertyType { get; }

    /// <summary>
    /// The name of the property.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The category the property is shown under.
    /// </summary>
    string CategoryName { get; }

    /// <summary>
    /// The clarification of the property.
    /// </summary>
    string Clarification { get; }

    /// <summary>
    /// The values the property may take, when they are listed.
    /// </summary>
    IReadOnlyList<string> RangeValidValues { get; }
}
