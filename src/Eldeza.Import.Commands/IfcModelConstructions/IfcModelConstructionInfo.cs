/*
 * Value describing one construction in a tree: its kind, placement matrix and construction path.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.Commands.IfcModelConstructions;

[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
public readonly record struct IfcModelConstructionInfo(ConstructionKind Kind, TransformationMatrix Placement, ConstructionPath Path)
{
    /// <summary>
    /// Kind is not checked; default(IfcModelConstructionInfo) has null Placement and Path, so it
    /// reports invalid.
    /// </summary>
    public bool IsValid => Placement is not null && Path is not null;
}
