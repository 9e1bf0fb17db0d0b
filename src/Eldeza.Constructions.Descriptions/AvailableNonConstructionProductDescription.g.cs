namespace Eldeza.Constructions.Descriptions;


using global::Eldeza.ModelsRepository.PredefinedFamilies;

[global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementation]
public sealed class AvailableNonConstructionProductDescription :
	global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Constructions.Descriptions.IAvailableNonConstructionProductDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Constructions.Descriptions.AvailableNonConstructionProductDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
{
	public AvailableNonConstructionProductDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id)
	:
		base(id)
	{
	}

	public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction> ConstructionAbsence
	{
		get
		{
			return global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction>.Instance;
		}
	}

	public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.IDeprecatedObject> DeprecationAbsence
	{
		get
		{
			return global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.IDeprecatedObject>.Instance;
		}
	}

	static AvailableNonConstructionProductDescription()
	{
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(
			typeof(global::Eldeza.Constructions.Descriptions.IAvailableNonConstructionProductDescription),
			new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(
				new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
				{
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent),
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IDeprecatedObject), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent),
				},
				CreateFromMembers
			)
		);
	}

	public bool Equals(global::Eldeza.Constructions.Descriptions.AvailableNonConstructionProductDescription other)
	{
		if (other is null)
			return false;
		if (this == other)
			return true;
		if (GetType() != other.GetType())
			return false;
		return Id.Equals(other.Id);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as global::Eldeza.Constructions.Descriptions.AvailableNonConstructionProductDescription);
	}

	public bool NeedRebuild(
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member,
		global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type DataType)> typedFamilies)
	{
		if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent)))
		{
			return false;
		} 
		else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IDeprecatedObject), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent)))
		{
			return false;
		}
		return false;
	}

	private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
	{
		return new global::Eldeza.Constructions.Descriptions.AvailableNonConstructionProductDescription(id);
	}
}
