/*
 * Extends family data with one reference field to a custom family description. The constructor
 * creates the field under its field id and names the concurrent description cloner type for
 * cloning it.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

public sealed class CustomFamilyData : FamilyData
{
	public CustomFamilyData() => CustomFamilyDescription = NewReferenceField<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription, IConcurrentDataPropertyReferenceCloner<IReadOnlyCustomFamilyDescription>>(CustomFamilyDataFieldIds.CustomFamilyDescription);

	/// <summary>
	/// Assigned only in the constructor, so every instance has this field from creation.
	/// </summary>
	public DataReferenceField<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription> CustomFamilyDescription { get; }
}
