using System.ComponentModel;
using Eldeza.Api.Model.Identifiers;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model;

/// <summary>
/// Attribute for specifying the unique identifier of the family definition.
/// </summary>
[Localizable(false)]
[AttributeUsage(AttributeTargets.Class)]
public sealed class FamilyDefinitionIdAttribute : Attribute
{
    /// <summary>
    /// Initializes a new instance of the FamilyDefinitionIdAttribute class with the specified string identifier.
    /// </summary>
    /// <param name="guid">The string identifier.</param>
    public FamilyDefinitionIdAttribute(string guid)
    {
        Guard.ThrowIf.Argument.IsNull(guid);
        // Any format accepted by Guid.TryParse is allowed; anything else throws at the point where
        // the attribute is read.
        if (Guid.TryParse(guid, out Guid result))
        {
            DefinitionId = new EldezaFamilyId(result);
            return;
        }

        // The bad string is put in the message so the faulty class can be found.
        throw new ArgumentException("FamilyDefinitionIdAttribute: The provided string " + guid + " is not a valid GUID.", nameof(guid));
    }

    /// <summary>
    /// Gets the unique identifier of the family definition.
    /// </summary>
    public EldezaFamilyId DefinitionId { get; }
}
