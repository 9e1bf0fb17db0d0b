/*
 * Checks how the table view profile builder assembles a profile from its input families. Each
 * input family is a DispatchProxy facade that answers only the properties it is given. One test
 * uses the started application's builder and traces group nesting, the content control group, and
 * a chain from a property filter to a referenced-object filter. The other builds the builder
 * directly and shows that conditions without expressions each become a property filter of their
 * own. The Input, Group, FamilyFilter and Id helpers wire the facades together by their ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.ProfileDataBuilding;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.TableView.ProfileDataBuilding: a table view profile built from its product's families by the started application's profile builder.
/// </summary>
public sealed class TableViewProfileDataBuildingTests : IDisposable
{
    /// <summary>
    /// One temporary folder per test instance, removed in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Groups_nest_by_parent_and_a_property_filter_takes_the_filter_of_its_referenced_objects()
    {
        // The application is started only so the builder can be taken from its lifetime.
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IConcurrentTableViewProfileBuilder>().Create(application.Lifetime);
        FamilyId root = Id(), inner = Id(), control = Id(), filter = Id(), byFamily = Id(), expression = Id(), referenced = Id(), referencedByFamily = Id();

        // Links traced: inner's parent is root, and control and root are top level. The filter
        // belongs to root, and byFamily points at that filter. The expression hangs on byFamily.
        // The referenced filter points at the expression, and referencedByFamily points at the
        // referenced filter.
        var profile = builder.Build(Input(control,
            [Group(inner, root.AsUntyped()), Group(control, InstanceId.Empty), Group(root, InstanceId.Empty)],
            [Facade.Of<ITableViewFilter>(("FamilyId", filter), ("GroupId", root.AsUntyped()))],
            [FamilyFilter(byFamily, filter), FamilyFilter(referencedByFamily, referenced)],
            [],
            [Facade.Of<ITableViewFilterByPropertyExpression>(("FamilyId", expression), ("FilterByFamilyId", byFamily.AsUntyped()), ("Expression", "{0}"))],
            [Facade.Of<ITableViewFilterByReferencedObject>(("FamilyId", referenced), ("FilterByPropertyId", expression.AsUntyped()))]));

        // Only root counts as a root group, even though control also has an empty parent. Input
        // names control as the content control, and control is checked below as the standard group
        // instead.
        var group = Assert.Single(profile.RootGroups.AsReadOnly());
        Assert.Equal(new[] { root.AsUntyped(), inner.AsUntyped() }, new[] { group.Id, Assert.Single(group.InnerGroups.AsReadOnly()).Id });
        Assert.Equal(control.AsUntyped(), profile.ContentControl.StandardGroup!.Id);
        // This follows root's single filter, then byFamily, then the one property filter built
        // from the expression.
        var property = Assert.Single(Assert.Single(Assert.Single(group.Filters.AsReadOnly()).FiltersByFamily.AsReadOnly()).FiltersByProperty.AsReadOnly());
        // The property filter's referenced-object filter carries referencedByFamily, found because
        // referencedByFamily targets the referenced filter, which targets the expression.
        Assert.Equal(referencedByFamily.AsUntyped(), Assert.Single(property.FilterByReferencedObject.Value.FiltersByFamily.AsReadOnly()).FamilyIdOfFamilyFilter);
    }

    [Fact]
    public void Without_expressions_each_condition_is_a_property_filter_of_its_own()
    {
        FamilyId group = Id(), filter = Id(), byFamily = Id();
        // Two conditions, both on byFamily, each with an empty string reference value, property
        // "W" and no nested field ids. No expressions are given.
        var conditions = new[] { Id(), Id() }.Select(c => Facade.Of<ITableViewFilterByPropertyCondition>(("FamilyId", c), ("FilterByFamilyId", byFamily.AsUntyped()),
            ("ReferenceValue", new TypedObject(string.Empty, typeof(string))), ("ReferenceValueFormula", ""), ("PropertyId", new DataValueFieldId("W")),
            ("NestedFamilyFieldIdentifiers", new List<NestedFamilyFieldIdInHierarchy>()))).ToArray();

        // Built without the application, so no container or folder is involved.
        var profile = new ConcurrentTableViewProfileBuilder().Build(Input(Id(), [Group(group, InstanceId.Empty)],
            [Facade.Of<ITableViewFilter>(("FamilyId", filter), ("GroupId", group.AsUntyped()))], [FamilyFilter(byFamily, filter)], conditions, [], []));

        var properties = Assert.Single(Assert.Single(Assert.Single(profile.RootGroups.AsReadOnly()).Filters.AsReadOnly()).FiltersByFamily.AsReadOnly()).FiltersByProperty.AsReadOnly();
        // With no expression, each condition is given the format "{0}" and holds exactly that one
        // condition.
        Assert.Equal(new[] { "{0}", "{0}" }, properties.Select(p => p.Expression.FormatString));
        Assert.All(properties, p => Assert.Single(p.Expression.Conditions.AsReadOnly()));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The profile facade answers only ContentControlGroup. The other two arrays are passed empty,
    /// and the remaining arrays come straight from the caller.
    /// </summary>
    private static TableViewProfileBuildInput Input(FamilyId contentControl, ITableViewGroup[] groups, ITableViewFilter[] filters, ITableViewFilterByFamily[] familyFilters,
        ITableViewFilterByPropertyCondition[] conditions, ITableViewFilterByPropertyExpression[] expressions, ITableViewFilterByReferencedObject[] referencedObjectFilters) =>
        new(Facade.Of<ITableViewProfile>(("ContentControlGroup", contentControl.AsUntyped())), "Profile", [], groups, [], filters, familyFilters, conditions, expressions, referencedObjectFilters);

    /// <summary>
    /// A parent of InstanceId.Empty makes the group top level, as the first test shows.
    /// </summary>
    private static ITableViewGroup Group(FamilyId id, InstanceId parent) => Facade.Of<ITableViewGroup>(("FamilyId", id), ("ParentGroupId", parent));

    /// <summary>
    /// The family filter is linked to its table view filter through FilterId.
    /// </summary>
    private static ITableViewFilterByFamily FamilyFilter(FamilyId id, FamilyId filter) => Facade.Of<ITableViewFilterByFamily>(("FamilyId", id), ("FilterId", filter.AsUntyped()));

    private static FamilyId Id() => new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));

    /// <summary>
    /// A facade answering the given properties, and the type's default for the others.
    /// </summary>
    public class Facade : DispatchProxy
    {
        /// <summary>
        /// Replaced as a whole in Of, so every facade has its own map.
        /// </summary>
        public Dictionary<string, object?> Values { get; private set; } = new();

        /// <summary>
        /// DispatchProxy.Create returns a T that is also a Facade, reached through an object cast
        /// to set its values. ToDictionary throws if a name is given twice.
        /// </summary>
        public static T Of<T>(params (string Name, object? Value)[] values)
        {
            var facade = Create<T, Facade>()!;
            ((Facade)(object)facade).Values = values.ToDictionary(v => v.Name, v => v.Value);
            return facade;
        }

        /// <summary>
        /// A getter such as get_FamilyId is looked up as "FamilyId", and arguments are ignored. A
        /// name that is not given returns the default of a value type, or null for any other type.
        /// A stored value must already be of the property's type.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            Values.TryGetValue(targetMethod!.Name.Replace("get_", ""), out var value) ? value
            : targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
    }
}
