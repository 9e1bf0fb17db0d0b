/*
 * Holds a product instance id, a mandatory product name and presence entries for three
 * family-backed members, and registers how such a description is built. The static constructor
 * records four members in a fixed order: a documentation project, the name, space-drawable
 * families and an IFC model aggregating product. CreateFromMembers reads values at indices 0 to 3
 * in that same order. For the documentation project and the aggregating product, only the first
 * family is kept, and a missing one becomes null. The drawable families are kept as an ordered
 * list. NeedRebuild checks a changed family set against what is stored for the matching member, so
 * a mismatch in count, id or order asks for a rebuild. Equality covers all five values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

#pragma warning disable RCS1163 // Unused parameter
#pragma warning disable S1172 // Unused method parameters should be removed
#pragma warning disable S2326 // Unused type parameters should be removed
#nullable enable

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription : ProductInstanceDescriptionBase, INamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription, INeedRebuildProvider, IEquatable<NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription>
{
    /// <summary>
    /// The two nullable presences are null when their family list was empty.
    /// DrawableFamilyPresences may be empty but is expected to be non-null, because Equals and
    /// NeedRebuild read it without a null check.
    /// </summary>
    public NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription(ProductInstanceId id, Presence<IDocumentationProject>? DocumentationProjectPresence, IProductName Name, IReadOnlyList<Presence<ISpaceDrawable>> DrawableFamilyPresences, Presence<IIfcModelAggregatingProduct>? IfcModelAggregatingProductPresence)
        : base(id)
    {
        this.DocumentationProjectPresence = DocumentationProjectPresence;
        this.Name = Name;
        this.DrawableFamilyPresences = DrawableFamilyPresences;
        this.IfcModelAggregatingProductPresence = IfcModelAggregatingProductPresence;
    }

    public Presence<IDocumentationProject>? DocumentationProjectPresence { get; }
    public IProductName Name { get; }
    public IReadOnlyList<Presence<ISpaceDrawable>> DrawableFamilyPresences { get; }
    public Presence<IIfcModelAggregatingProduct>? IfcModelAggregatingProductPresence { get; }


    static NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription()
    {
        // Three of the four members are collections, and their values arrive at CreateFromMembers
        // as lists of (FamilyId, Type) tuples at indices 0, 2 and 3.
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(INamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription), new InstanceDescriptionInfo(new DescriptionMember[] {
            new DescriptionMember(typeof(IDocumentationProject), PresenceType.SingleOptionalCollection),
            new DescriptionMember(typeof(IProductName), PresenceType.Mandatory),
            new DescriptionMember(typeof(ISpaceDrawable), PresenceType.SingleOptionalCollection),
            new DescriptionMember(typeof(IIfcModelAggregatingProduct), PresenceType.SingleOptionalCollection),
        },
        CreateFromMembers));
    }

    public bool Equals(NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        if (GetType() != other.GetType())
            return false;

        // The static object.Equals treats two null presences as equal, and SequenceEqual compares
        // the drawable presences in order, so the same families in a different order count as
        // different.
        return
            Id.Equals(other.Id) &&
            Equals(DocumentationProjectPresence, other.DocumentationProjectPresence) &&
            Name.Equals(other.Name) &&
            DrawableFamilyPresences.SequenceEqual(other.DrawableFamilyPresences) &&
            Equals(IfcModelAggregatingProductPresence, other.IfcModelAggregatingProductPresence);
    }

    public override bool Equals(object? obj)
        => Equals(obj as NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
    {
        // A null presence needs an empty set. A stored presence needs exactly one family with the
        // same id, otherwise a rebuild is requested.
        if (member.Equals(new DescriptionMember(typeof(IDocumentationProject), PresenceType.SingleOptionalCollection)))
        {
            if (DocumentationProjectPresence is null)
            {
                if (typedFamilies.Count != 0) return true;
            }
            else
            {
                if ((typedFamilies.Count != 1) || (DocumentationProjectPresence.Id != typedFamilies.Single().Id)) return true;
            }
            return false;
        }
        if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Mandatory))) return false;
        // The stored list is compared with the set's enumeration order, position by position. With
        // stored [A, B], a set enumerating A then B returns false, while one enumerating B then A,
        // or holding three families, returns true.
        if (member.Equals(new DescriptionMember(typeof(ISpaceDrawable), PresenceType.SingleOptionalCollection)))
        {
            if (DrawableFamilyPresences.Count != typedFamilies.Count) return true;
            var index = 0;
            foreach (var id in typedFamilies)
            {
                if (DrawableFamilyPresences[index].Id != id.Id) return true;
                index++;
            }
            return false;
        }
        // This uses the same rule as the documentation project: null expects no families, and a
        // stored presence expects exactly its own id.
        if (member.Equals(new DescriptionMember(typeof(IIfcModelAggregatingProduct), PresenceType.SingleOptionalCollection)))
        {
            if (IfcModelAggregatingProductPresence is null)
            {
                if (typedFamilies.Count != 0) return true;
            }
            else
            {
                if ((typedFamilies.Count != 1) || (IfcModelAggregatingProductPresence.Id != typedFamilies.Single().Id)) return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// FirstOrDefault keeps only the first tuple and yields null for an empty list, so extra
    /// families at indices 0 and 3 are dropped. ToList copies the drawable presences in list order,
    /// which is the order that NeedRebuild later compares by index.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object?> members)
        => new NamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription(id
            , ((IReadOnlyList<(FamilyId Id, Type Type)>)members[0]!).Select(idWithType => new Presence<IDocumentationProject>(idWithType.Id, idWithType.Type)).FirstOrDefault()
            , (IProductName)members[1]!
            , ((IReadOnlyList<(FamilyId Id, Type Type)>)members[2]!).Select(idWithType => new Presence<ISpaceDrawable>(idWithType.Id, idWithType.Type)).ToList()
            , ((IReadOnlyList<(FamilyId Id, Type Type)>)members[3]!).Select(idWithType => new Presence<IIfcModelAggregatingProduct>(idWithType.Id, idWithType.Type)).FirstOrDefault()
            );
}
