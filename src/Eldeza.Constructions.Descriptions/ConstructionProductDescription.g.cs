namespace Eldeza.Constructions.Descriptions;


using global::Eldeza.ModelsRepository.PredefinedFamilies;

[global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementation]
public sealed class ConstructionProductDescription :
	global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, global::Eldeza.Constructions.Descriptions.IConstructionProductDescription, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription, global::System.IEquatable<global::Eldeza.Constructions.Descriptions.ConstructionProductDescription>, global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
{
	public ConstructionProductDescription(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction> ConstructionFamilies)
	:
		base(id)
	{
		this.ConstructionFamilies = ConstructionFamilies;
	}

	public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction> ConstructionFamilies { get; }

	static ConstructionProductDescription()
	{
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(
			typeof(global::Eldeza.Constructions.Descriptions.IConstructionProductDescription),
			new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(
				new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[]
				{
					new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional),
				},
				CreateFromMembers
			)
		);
	}

	public bool Equals(global::Eldeza.Constructions.Descriptions.ConstructionProductDescription other)
	{
		if (other is null)
			return false;
		if (this == other)
			return true;
		if (GetType() != other.GetType())
			return false;
		return Id.Equals(other.Id)
				&& System.Linq.Enumerable.SequenceEqual(ConstructionFamilies, other.ConstructionFamilies);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as global::Eldeza.Constructions.Descriptions.ConstructionProductDescription);
	}

	public bool NeedRebuild(
		global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member,
		global::Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(global::Eldeza.ModelsRepository.DataProvider.FamilyId FamilyId, global::System.Type DataType)> typedFamilies)
	{
		if (member.Equals(new global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction), global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Optional)))
		{
			if (typedFamilies.Count != 0 || ConstructionFamilies.Count != 0)
				return true;
			return false;
		}
		return false;
	}

	private static global::Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(global::Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, global::System.Collections.Generic.IReadOnlyList<object> members)
	{
		return new global::Eldeza.Constructions.Descriptions.ConstructionProductDescription(id, ((global::System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[0]).Cast<global::Eldeza.ModelsRepository.BasicData.Constructions.IConstruction>());
	}
}
