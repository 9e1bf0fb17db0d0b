/*
 * Registers StampMarkerAssignment as a storable value type, pairing it with its converter, a fixed
 * id and a localized name, and keeping it out of custom families.
 */
using System;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Type definition of the stamp template's marker assignment, so that the facade property can be stored.
/// </summary>
[TypeDefinition]
internal sealed class StampMarkerAssignmentTypeDefinition : ITypeDefinition
{
    private static readonly Guid TypeDefinitionIdGuid = new("5B0E7C61-3F1A-4E0B-9C52-7A8D2E6F4B13");

    public Type ValueType => typeof(StampMarkerAssignment);

    /// <summary>
    /// The null-forgiving operator assumes the StampMarkerMap resource exists;
    /// ResourceManager.GetString returns null for a missing one.
    /// </summary>
    public string LocalizedName { get; } = Strings.ResourceManager.GetString("StampMarkerMap")!;

    public IDtoConverter DtoConverter { get; } = new DtoStampMarkerAssignmentConverter();

    public TypeDefinitionId TypeDefinitionId { get; } = new(TypeDefinitionIdGuid);

    public bool CanUseInCustomFamilies => false;

    /// <summary>
    /// A new field starts with marker 0, owner None and a field id made from an empty string.
    /// </summary>
    public IDataField CreateField()
        => new DataField<StampMarkerAssignment>(new StampMarkerAssignment(0, StampMarkerOwner.None, new DataValueFieldId(string.Empty)));
}
