/*
 * Describes a product instance that carries nothing beyond its ProductInstanceId. The static
 * constructor registers the type under IAnyProductInstanceDescription with an empty member list
 * and a factory that builds an instance from an id alone. Equality compares ids only, and
 * NeedRebuild returns false for whatever member it is asked about.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class AnyProductInstanceDescription: ProductInstanceDescriptionBase, IAnyProductInstanceDescription, IEquatable<AnyProductInstanceDescription>, INeedRebuildProvider
{
    public AnyProductInstanceDescription(
		ProductInstanceId id
			): base(id)
    {
    }

    static AnyProductInstanceDescription()
	{
        // Runs once, when the type is first initialized, so the registration exists only after
        // something touches this class; the empty array means the factory receives no members to
        // read.
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
                typeof(IAnyProductInstanceDescription),
                new InstanceDescriptionInfo(
                    new DescriptionMember[]
                    {
                    },
                    CreateFromMembers
                )
            );
    }

    public bool Equals(AnyProductInstanceDescription other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;
        // With no members to compare, two instances are equal exactly when their ids are equal.
        return Id.Equals(other.Id);
    }

    public override bool Equals(object obj) => Equals(obj as AnyProductInstanceDescription);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
	{
		return false;
	}

	/// <summary>
	/// The members list is ignored, matching the empty member array registered above.
	/// </summary>
	private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
		=> new AnyProductInstanceDescription(
			id
		);
}
