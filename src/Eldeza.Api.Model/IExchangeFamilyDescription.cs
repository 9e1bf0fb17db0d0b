using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// A family: its id, name and property descriptions by property id.
/// </summary>
public interface IExchangeFamilyDescription : IEquatable<IExchangeFamilyDescription>
{
    /// <summary>
    /// The name of the family.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// The id of the family.
    /// </summary>
    EldezaFamilyId Id { get; }

    /// <summary>
    /// The properties of the family by their ids.
    /// </summary>
    IReadOnlyDictionary<string, IExchangePropertyDescription> PropertyDescriptions { get; }
}
