namespace Eldeza.Constructions.Descriptions;


using global::Eldeza.ModelsRepository.PredefinedFamilies;

[global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementation]
public sealed class AvailableOldBuildingProductDescription :
	global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Constructions.Descriptions.IAvailableOldBuildingProductDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Constructions.Descriptions.AvailableOldBuildingProductDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
{
	public AvailableOldBuildingProductDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.Building.IBuilding> BuildingPresence)
	:
		base(id)
	{
		this.BuildingPresence = BuildingPresence;
	}

	public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.Building.IBuilding> BuildingPresence { get; }

	public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateAbsence
	{
		get
		{
			return global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.ILeaderTemplate>.Instance;
		}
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

	static AvailableOldBuildingProductDescription()
	{
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(
			typeof(global::Eldeza.Constructions.Descriptions.IAvailableOldBuildingProductDescription),
			new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(
				new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
				{
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Building.IBuilding), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Required),
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.ILeaderTemplate), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent),
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent),
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IDeprecatedObject), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent),
				},
				CreateFromMembers
			)
		);
	}

	public bool Equals(global::Eldeza.Constructions.Descriptions.AvailableOldBuildingProductDescription other)
	{
		if (other is null)
			return false;
		if (this == other)
			return true;
		if (GetType() != other.GetType())
			return false;
		return Id.Equals(other.Id)
				&& BuildingPresence.Equals(other.BuildingPresence);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as global::Eldeza.Constructions.Descriptions.AvailableOldBuildingProductDescription);
	}

	public bool NeedRebuild(
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member,
		global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type DataType)> typedFamilies)
	{
		if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Building.IBuilding), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Required)))
		{
			if (typedFamilies.Count != 1)
				return true;
			var typedFamily = typedFamilies.Single();
			if (BuildingPresence.Id != typedFamily.FamilyId)
				return true;
			return false;
		} 
		else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.ILeaderTemplate), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent)))
		{
			return false;
		} 
		else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent)))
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
		return new global::Eldeza.Constructions.Descriptions.AvailableOldBuildingProductDescription(id, new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<global::Eldeza.ModelsRepository.BasicData.Building.IBuilding>((((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type DataType))members[0]).FamilyId, (((global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type DataType))members[0]).DataType));
	}
}
