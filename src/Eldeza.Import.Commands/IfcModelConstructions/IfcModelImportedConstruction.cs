/*
 * Value holding the kind, placement and name of one imported construction.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.Commands.IfcModelConstructions;

[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
public readonly record struct IfcModelImportedConstruction(ConstructionKind Kind, TransformationMatrix Placement, string Name)
{
    /// <summary>
    /// Only nullness is checked: an empty Name counts as valid, while a default instance does not.
    /// </summary>
    public bool IsValid => Placement is not null && Name != null;
}
