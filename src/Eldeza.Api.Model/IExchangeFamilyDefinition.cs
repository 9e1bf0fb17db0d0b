using Eldeza.Api.Model.Identifiers;

namespace Eldeza.Api.Model;

/// <summary>
/// A family definition: its id and the family description it builds.
/// </summary>
public interface IExchangeFamilyDefinition
{
    /// <summary>
    /// The id of the family.
    /// </summary>
    EldezaFamilyId Id { get; }

    /// <summary>
    /// The family description.
    /// </summary>
    IExchangeFamilyDescription Description { get; }
}
