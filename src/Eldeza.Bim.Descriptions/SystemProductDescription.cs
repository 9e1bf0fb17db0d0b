/*
 * Describes a system product by a single ISystem member declared with the ParentExo presence type.
 * The static constructor registers this one-member layout with CreateFromMembers in
 * GeneratedDescriptionsMap. Equality compares the id and the system, and NeedRebuild never
 * requests a rebuild.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class SystemProductDescription : ProductDescriptionBase, ISystemProductDescription
{
    public SystemProductDescription(RepositoryObjectId id, ISystem System) : base(id)
    {
        this.System = System;
    }

    #region Equality
    public ISystem System { get; }

    public bool Equals(SystemProductDescription? other)
    {
        if (other is null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (GetType() != other.GetType())
            return false;

        // Whether two descriptions match depends on how the ISystem implementation defines Equals.
        return Id.Equals(other.Id) 
            && System.Equals(other.System);
    }

    public override bool Equals(object? obj) => Equals(obj as SystemProductDescription);
    #endregion

    #region NeedRebuild
    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId familyId, Type type)> typedFamilies)
    {
        // Every path returns false, both for the ParentExo system member and for any other member,
        // so changes in typed families never trigger a rebuild of this description.
        if (member.Equals(new DescriptionMember(typeof(ISystem), PresenceType.ParentExo)))
        {
            return false;
        }

        return false;
    }
    #endregion NeedRebuild

    #region Factory
    private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
    {
        // Only the first entry is read, matching the single registered member; a non-null entry
        // that does not implement ISystem makes the cast throw InvalidCastException.
        return new SystemProductDescription(id, (ISystem)members[0]);
    }
    #endregion Factory

    static SystemProductDescription()
    {
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(ISystemProductDescription),
            new ProductDescriptionInfo(new List<DescriptionMember>
            { 
                new DescriptionMember(typeof(ISystem), PresenceType.ParentExo),
            },
            CreateFromMembers));
    }
}
