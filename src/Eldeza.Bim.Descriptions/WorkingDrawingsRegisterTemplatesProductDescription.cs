/*
 * Describes a product made of a single required IWorkingDrawingsRegisterTemplates member. The
 * static constructor registers it under IWorkingDrawingsRegisterTemplatesProductDescription with
 * that one member and a factory that reads it from index 0. Equality compares the id and the
 * templates, and NeedRebuild returns false for every member.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class WorkingDrawingsRegisterTemplatesProductDescription: ProductDescriptionBase, IWorkingDrawingsRegisterTemplatesProductDescription, IEquatable<WorkingDrawingsRegisterTemplatesProductDescription>, INeedRebuildProvider
{
    public WorkingDrawingsRegisterTemplatesProductDescription(
		RepositoryObjectId id,
		IWorkingDrawingsRegisterTemplates Templates
			): base(id)
    {
        this.Templates = Templates;
    }

    public IWorkingDrawingsRegisterTemplates Templates { get; }

    static WorkingDrawingsRegisterTemplatesProductDescription()
	{
        // Registration happens when the type is first initialized; the single Required entry is
        // what CreateFromMembers expects at members[0].
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IWorkingDrawingsRegisterTemplatesProductDescription),
                new ProductDescriptionInfo(
                    new[]
                    {
                        new DescriptionMember(typeof(IWorkingDrawingsRegisterTemplates), PresenceType.Required),
                    },
                    CreateFromMembers
                )
            );
    }

    public bool Equals(WorkingDrawingsRegisterTemplatesProductDescription other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;
        // Templates is dereferenced, so it must be non-null on this instance; whether two sets of
        // templates are equal is decided by their own Equals.
        return Id.Equals(other.Id) && Templates.Equals(other.Templates);
    }

    public override bool Equals(object obj) => Equals(obj as WorkingDrawingsRegisterTemplatesProductDescription);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
    {
        // The registered member and any other member both produce false, so no change reaches a
        // rebuild through this method.
        if (member.Equals(new DescriptionMember(typeof(IWorkingDrawingsRegisterTemplates), PresenceType.Required))) return false;
		return false;
	}

	/// <summary>
	/// members must contain at least one item, and a value at index 0 that is not
	/// IWorkingDrawingsRegisterTemplates makes the cast throw InvalidCastException.
	/// </summary>
	private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
		=> new WorkingDrawingsRegisterTemplatesProductDescription(
			id,
			(IWorkingDrawingsRegisterTemplates)members[0]
		);
}
