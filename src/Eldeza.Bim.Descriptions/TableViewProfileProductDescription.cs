/*
 * Holds a table view profile product: its profile, its name and eight lists of columns, groups,
 * reflections and several kinds of filters. The static constructor registers the description under
 * ITableViewProfileProductDescription with ten members in a fixed order, together with the
 * CreateFromMembers factory, which reads the member values back by that same position. Equals
 * compares the id and every member, with lists compared element by element. NeedRebuild returns
 * false for the two required members, and true for a list member when typed families are given or
 * the matching list already has items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class TableViewProfileProductDescription: ProductDescriptionBase, ITableViewProfileProductDescription, IEquatable<TableViewProfileProductDescription>, INeedRebuildProvider
{
    /// <summary>
    /// Stores the arguments as given, with no null checks; CreateFromMembers supplies them in the
    /// registered member order.
    /// </summary>
    public TableViewProfileProductDescription(
		RepositoryObjectId id,
		ITableViewProfile Profile,
		IProductName Name,
		IReadOnlyList<ITableViewColumnInfo> Columns,
		IReadOnlyList<ITableViewGroup> Groups,
		IReadOnlyList<ITableViewColumnReflection> Reflections,
		IReadOnlyList<ITableViewFilter> Filters,
		IReadOnlyList<ITableViewFilterByFamily> FiltersByFamily,
		IReadOnlyList<ITableViewFilterByPropertyCondition> FiltersByPropertyConditions,
		IReadOnlyList<ITableViewFilterByPropertyExpression> FiltersByPropertyExpressions,
		IReadOnlyList<ITableViewFilterByReferencedObject> FiltersByReferencedObjects
			): base(id)
    {
        this.Profile = Profile;
        this.Name = Name;
        this.Columns = Columns;
        this.Groups = Groups;
        this.Reflections = Reflections;
        this.Filters = Filters;
        this.FiltersByFamily = FiltersByFamily;
        this.FiltersByPropertyConditions = FiltersByPropertyConditions;
        this.FiltersByPropertyExpressions = FiltersByPropertyExpressions;
        this.FiltersByReferencedObjects = FiltersByReferencedObjects;
    }

    /// <summary>
    /// Required member at index 0 of the registration; Equals dereferences it, so it is expected to
    /// be non-null.
    /// </summary>
    public ITableViewProfile Profile { get; }

    public IProductName Name { get; }

    public IReadOnlyList<ITableViewColumnInfo> Columns { get; }

    public IReadOnlyList<ITableViewGroup> Groups { get; }

    public IReadOnlyList<ITableViewColumnReflection> Reflections { get; }

    public IReadOnlyList<ITableViewFilter> Filters { get; }

    public IReadOnlyList<ITableViewFilterByFamily> FiltersByFamily { get; }

    public IReadOnlyList<ITableViewFilterByPropertyCondition> FiltersByPropertyConditions { get; }

    public IReadOnlyList<ITableViewFilterByPropertyExpression> FiltersByPropertyExpressions { get; }

    public IReadOnlyList<ITableViewFilterByReferencedObject> FiltersByReferencedObjects { get; }

    static TableViewProfileProductDescription()
	{
        // Position in this array is the contract with CreateFromMembers: the entry at index 2,
        // ITableViewColumnInfo, arrives as members[2] and becomes Columns, so reordering or
        // inserting an entry here must be mirrored there. Required marks the profile and the name;
        // UnlimitedGeneric marks the eight lists.
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(ITableViewProfileProductDescription),
                new ProductDescriptionInfo(
                    new[]
                    {
                        new DescriptionMember(typeof(ITableViewProfile), PresenceType.Required),
                        new DescriptionMember(typeof(IProductName), PresenceType.Required),
                        new DescriptionMember(typeof(ITableViewColumnInfo), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewGroup), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewColumnReflection), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewFilter), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewFilterByFamily), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewFilterByPropertyCondition), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewFilterByPropertyExpression), PresenceType.UnlimitedGeneric),
                        new DescriptionMember(typeof(ITableViewFilterByReferencedObject), PresenceType.UnlimitedGeneric),
                    },
                    CreateFromMembers
                )
            );
    }

    public bool Equals(TableViewProfileProductDescription other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;
        // Profile and Name are dereferenced, so they must be non-null on this instance. Each list
        // must hold the same elements in the same order, judged by the elements' own Equals, so
        // two profiles listing the same filters in a different order are unequal.
        return Id.Equals(other.Id) && Profile.Equals(other.Profile) && Name.Equals(other.Name) && Columns.SequenceEqual(other.Columns) && Groups.SequenceEqual(other.Groups) && Reflections.SequenceEqual(other.Reflections) && Filters.SequenceEqual(other.Filters) && FiltersByFamily.SequenceEqual(other.FiltersByFamily) && FiltersByPropertyConditions.SequenceEqual(other.FiltersByPropertyConditions) && FiltersByPropertyExpressions.SequenceEqual(other.FiltersByPropertyExpressions) && FiltersByReferencedObjects.SequenceEqual(other.FiltersByReferencedObjects);
    }

    public override bool Equals(object obj) => Equals(obj as TableViewProfileProductDescription);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
    {
        // Each branch compares against a newly built DescriptionMember, so matching depends on
        // DescriptionMember.Equals comparing type and presence rather than reference. For a list
        // member, a non-empty typedFamilies set returns true; otherwise the result is whether this
        // instance's list has items. For example, Columns with 0 items and no typed families gives
        // false, while Columns with 3 items gives true.
        if (member.Equals(new DescriptionMember(typeof(ITableViewProfile), PresenceType.Required))) return false;
        else if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Required))) return false;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewColumnInfo), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || Columns.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewGroup), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || Groups.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewColumnReflection), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || Reflections.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewFilter), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || Filters.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewFilterByFamily), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || FiltersByFamily.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewFilterByPropertyCondition), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || FiltersByPropertyConditions.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewFilterByPropertyExpression), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || FiltersByPropertyExpressions.Count != 0;
        else if (member.Equals(new DescriptionMember(typeof(ITableViewFilterByReferencedObject), PresenceType.UnlimitedGeneric))) return typedFamilies.Count != 0 || FiltersByReferencedObjects.Count != 0;
		// A member that matches none of the ten registered entries gets false.
		return false;
	}

	/// <summary>
	/// members[0] and members[1] are cast directly to their required types. Indexes 2 to 9 must
	/// each hold an IReadOnlyList&lt;IFamilyFacadeBase&gt;, or the explicit cast throws
	/// InvalidCastException. Each list is then converted to the element interface of its property.
	/// </summary>
	private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
		=> new TableViewProfileProductDescription(
			id,
			(ITableViewProfile)members[0],
			(IProductName)members[1],
			((IReadOnlyList<IFamilyFacadeBase>)members[2]).Cast<ITableViewColumnInfo>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[3]).Cast<ITableViewGroup>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[4]).Cast<ITableViewColumnReflection>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[5]).Cast<ITableViewFilter>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[6]).Cast<ITableViewFilterByFamily>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[7]).Cast<ITableViewFilterByPropertyCondition>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[8]).Cast<ITableViewFilterByPropertyExpression>(),
			((IReadOnlyList<IFamilyFacadeBase>)members[9]).Cast<ITableViewFilterByReferencedObject>()
		);
}
