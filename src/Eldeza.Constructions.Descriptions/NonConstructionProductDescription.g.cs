namespace Eldeza.Constructions.Descriptions;


using global::Eldeza.ModelsRepository.PredefinedFamilies;

[global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementation]
public sealed class NonConstructionProductDescription :
	global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Constructions.Descriptions.INonConstructionProductDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Constructions.Descriptions.NonConstructionProductDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
{
	public NonConstructionProductDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::Eldeza.ModelsRepository.BasicData.IProductName ProductName)
	:
		base(id)
	{
		this.ProductName = ProductName;
	}

	public global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction> ConstructionAbsence
	{
		get
		{
			return global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction>.Instance;
		}
	}

	public global::Eldeza.ModelsRepository.BasicData.IProductName ProductName { get; }

	static NonConstructionProductDescription()
	{
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(
			typeof(global::Eldeza.Constructions.Descriptions.INonConstructionProductDescription),
			new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(
				new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
				{
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent),
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IProductName), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Existing),
				},
				CreateFromMembers
			)
		);
	}

	public bool Equals(global::Eldeza.Constructions.Descriptions.NonConstructionProductDescription other)
	{
		if (other is null)
			return false;
		if (this == other)
			return true;
		if (GetType() != other.GetType())
			return false;
		return Id.Equals(other.Id)
				&& ProductName.Equals(other.ProductName);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as global::Eldeza.Constructions.Descriptions.NonConstructionProductDescription);
	}

	public bool NeedRebuild(
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member,
		global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type DataType)> typedFamilies)
	{
		if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent)))
		{
			return false;
		} 
		else if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.IProductName), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Existing)))
		{
			return false;
		}
		return false;
	}

	private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
	{
		return new global::Eldeza.Constructions.Descriptions.NonConstructionProductDescription(id, ((global::Eldeza.ModelsRepository.BasicData.IProductName)members[0]));
	}
}
