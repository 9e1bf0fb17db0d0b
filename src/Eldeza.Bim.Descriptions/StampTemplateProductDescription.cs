/*
 * Describes a stamp-template product by one required stamp-template family reference and three
 * optional ordered lists: table templates, marker cells and marker map entries. The static
 * constructor registers this member layout together with CreateFromMembers in
 * GeneratedDescriptionsMap, so instances are built from a member list in that same order.
 * NeedRebuild compares the stored values with incoming typed families one member at a time.
 * Equality is value-based over the id and all four members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class StampTemplateProductDescription : ProductDescriptionBase, IStampTemplateProductDescription
{
    /// <summary>
    /// The lists are stored by reference as given, with no null checks.
    /// </summary>
    public StampTemplateProductDescription(RepositoryObjectId id, Presence<IStampTemplate> StampTemplatePresence, IReadOnlyList<ITableTemplate> Roots, IReadOnlyList<IStampTemplateMarkerCell> MarkerCells, IReadOnlyList<IStampMarkerMapEntry> MarkerMapEntries) : base(id)
    {
        this.StampTemplatePresence = StampTemplatePresence;
        this.Roots = Roots;
        this.MarkerCells = MarkerCells;
        this.MarkerMapEntries = MarkerMapEntries;
    }

    #region Equality
    public Presence<IStampTemplate> StampTemplatePresence { get; }

    public IReadOnlyList<ITableTemplate> Roots { get; }

    public IReadOnlyList<IStampTemplateMarkerCell> MarkerCells { get; }

    public IReadOnlyList<IStampMarkerMapEntry> MarkerMapEntries { get; }

    public bool Equals(StampTemplateProductDescription? other)
    {
        if (other is null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (GetType() != other.GetType())
            return false;

        // Lists are compared element by element in order, so the same items in a different order
        // make two descriptions unequal.
        return Id.Equals(other.Id) 
            && StampTemplatePresence.Equals(other.StampTemplatePresence) 
            && Roots.SequenceEqual(other.Roots) 
            && MarkerCells.SequenceEqual(other.MarkerCells) 
            && MarkerMapEntries.SequenceEqual(other.MarkerMapEntries);
    }

    /// <summary>
    /// Any object that is not a StampTemplateProductDescription becomes null through the as cast
    /// and so compares unequal.
    /// </summary>
    public override bool Equals(object? obj) => Equals(obj as StampTemplateProductDescription);
    #endregion

    #region NeedRebuild
    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId familyId, Type type)> typedFamilies)
    {
        // For the required stamp template, false is returned only when exactly one typed family
        // arrives and its family id matches the stored presence. For example, a set holding one
        // entry with the stored id returns false, while an empty set or a set of two entries
        // returns true.
        if (member.Equals(new DescriptionMember(typeof(IStampTemplate), PresenceType.RequiredSingle)))
        {
            if (typedFamilies.Count != 1)
                return true;

            var typedFamily = typedFamilies.Single();
            if (StampTemplatePresence.Id != typedFamily.familyId)
                return true;
            return false;
        }

        if (member.Equals(new DescriptionMember(typeof(ITableTemplate), PresenceType.OptionalCollection)))
        {
            // For each optional collection, false is returned only when both the incoming typed
            // families and the stored list are empty; any entry on either side asks for a rebuild.
            if (typedFamilies.Count != 0 || Roots.Count != 0)
                return true;
            return false;
        }

        if (member.Equals(new DescriptionMember(typeof(IStampTemplateMarkerCell), PresenceType.OptionalCollection)))
        {
            if (typedFamilies.Count != 0 || MarkerCells.Count != 0)
                return true;
            return false;

        }

        if (member.Equals(new DescriptionMember(typeof(IStampMarkerMapEntry), PresenceType.OptionalCollection)))
        {
            if (typedFamilies.Count != 0 || MarkerMapEntries.Count != 0)
                return true;
            return false;

        }

        // Members not declared by this description never trigger a rebuild.
        return false;
    }
    #endregion NeedRebuild

    #region Factory
    private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
    {
        // The indices follow the member order registered in the static constructor. members[0]
        // must be a boxed (FamilyId, Type) tuple, and a non-null entry of another type throws
        // InvalidCastException; the other three entries are cast to
        // IReadOnlyList<IFamilyFacadeBase> the same way.
        var stampTemplate = ((FamilyId familyId, Type type))members[0];
        return new StampTemplateProductDescription(id, 
            new Presence<IStampTemplate>(stampTemplate.familyId, stampTemplate.type),
            ((IReadOnlyList<IFamilyFacadeBase>)members[1]).Cast<ITableTemplate>(),
            ((IReadOnlyList<IFamilyFacadeBase>)members[2]).Cast<IStampTemplateMarkerCell>(),
            ((IReadOnlyList<IFamilyFacadeBase>)members[3]).Cast<IStampMarkerMapEntry>());
    }
    #endregion Factory

    static StampTemplateProductDescription()
    {
        // Runs once, the first time the type is used; the list order here fixes the indices that
        // CreateFromMembers reads.
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IStampTemplateProductDescription),
            new ProductDescriptionInfo(new List<DescriptionMember>
            { 
                new DescriptionMember(typeof(IStampTemplate), PresenceType.RequiredSingle),
                new DescriptionMember(typeof(ITableTemplate), PresenceType.OptionalCollection),
                new DescriptionMember(typeof(IStampTemplateMarkerCell), PresenceType.OptionalCollection),
                new DescriptionMember(typeof(IStampMarkerMapEntry), PresenceType.OptionalCollection),
            },
            CreateFromMembers));
    }
}
