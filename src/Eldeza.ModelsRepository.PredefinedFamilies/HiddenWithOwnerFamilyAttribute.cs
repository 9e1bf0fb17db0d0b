using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Used for declare property that should be hidden in timeline when owner entity is hidden
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Interface)]
public sealed class HiddenWithOwnerFamilyAttribute : Attribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="HiddenWithOwnerFamilyAttribute"/> class.
	/// </summary>
	/// <param name="familyType">Source of <see cref="Guid"/>-s provider.</param>
	public HiddenWithOwnerFamilyAttribute(Type familyType)
	{
		// The guard runs before assignment, so an attribute instance never holds a null
		// FamilyType; a null argument throws instead.
		Guard.ThrowIf.Argument.IsNull(familyType);

		FamilyType = familyType;
	}

	/// <summary>
	/// Gets source of <see cref="Guid"/>-s provider.
	/// </summary>
	public Type FamilyType { get; }
}
