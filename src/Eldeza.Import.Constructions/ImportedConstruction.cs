using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Represents a construction that has been imported from a foreign format, which has not been
/// resolved against the constructions of the products that are in the system. Contains extracted information,
/// such as: <br/>
/// <see cref="ConstructionKind"/>, <br/>
/// relative <see cref="Placement"/> <br/>
/// and <see cref="Name"/>.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
public readonly record struct ImportedConstruction(
	ConstructionKind Kind,
	TransformationMatrix Placement,
	string Name)
{
	/// <summary>
	/// Kind is not checked, so a default Kind still counts as valid; only a missing placement or
	/// name makes the value unusable.
	/// </summary>
	public bool IsValid => Placement is not null && Name is not null;
}
