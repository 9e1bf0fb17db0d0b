using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>Defines an enumeration that describes the type of a family of objects.</summary>
[PublicAPI]
public enum FamilyType
{
	/// <summary>
	/// A system family.
	/// </summary>
	System = 0,

	/// <summary>
	/// A program family.
	/// </summary>
	Program = 1,

	/// <summary>
	/// A user family.
	/// </summary>
	User = 2,

	/// <summary>
	/// A "family" based on <see href="https://technical.buildingsmart.org/standards/ifc/">
	/// Industry Foundation Classes</see>.
	/// </summary>
	IFC = 3,

	/// <summary>
	/// A "family" that is just a graphic in a 2D or a 3D space.
	/// </summary>
	ParametricGraphic = 4
}
