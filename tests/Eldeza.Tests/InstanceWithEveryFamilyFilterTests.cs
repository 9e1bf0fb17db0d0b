/*
 * Checks that the project's instance-with-every-family filter matches a hand-built object by where
 * a family sits: on the object itself, on its parent, or absent. The nested Instance class answers
 * both the object and the values-provider questions the filter asks. It reports at most one
 * family, no field values and an optional parent. Each assertion builds one or two single-family
 * filters with fresh identifiers through Filter and Id, then asks Matches whether the instance
 * passes them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ObjectWithEveryFamily.Filtering;
using Eldeza.TableView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ObjectWithEveryFamily.Filtering's instance filter as the project's table view filters applier takes it: families asked for where the filter's location
/// says, their absence on the object alone or on all its levels, and a list of filters passed by passing one.
/// </summary>
public sealed class InstanceWithEveryFamilyFilterTests : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps each test instance on its own data folder, which Dispose deletes
    /// afterwards.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_family_is_looked_for_at_the_filter_s_location_and_one_passed_filter_of_a_list_is_enough()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var filter = new Factory<IConcurrentInstanceWithEveryFamilyFilter<TableViewPropertyFilterCondition, FamilyId>>().Create(project);
        var family = new FamilyFacadeId(Guid.NewGuid());
        // onSelf holds the family directly; onParent holds none but its parent does, so only
        // locations that reach the parent can find it there.
        var onSelf = new Instance(family, null);
        var onParent = new Instance(null, new Instance(family, null));

        // Wraps the filters in a constant list; the filter's third argument is passed as null.
        bool Matches(Instance instance, params TableViewFilter[] filters) => filter.DoesMatchInstanceFilters(instance, filters.ToConstantList(), null);

        Assert.True(Matches(onSelf, Filter(family, FilterByFamilyCondition.Contains, FamilyLocation.Self)));
        Assert.False(Matches(onParent, Filter(family, FilterByFamilyCondition.Contains, FamilyLocation.Self)));
        // Unlike Self on the line above, AnyLevel reaches the parent's family, so onParent
        // matches.
        Assert.True(Matches(onParent, Filter(family, FilterByFamilyCondition.Contains, FamilyLocation.AnyLevel)));
        // ParentAnyLevel does not count the object's own family, so onSelf fails.
        Assert.False(Matches(onSelf, Filter(family, FilterByFamilyCondition.Contains, FamilyLocation.ParentAnyLevel)));
        // The NotContains pair differs only in absence scope: onParent lacks the family itself
        // (Self passes), but its parent has it (AllLevels fails).
        Assert.True(Matches(onParent, Filter(family, FilterByFamilyCondition.NotContains, FamilyLocation.Self, AbsenceFamilyLocation.Self)));
        Assert.False(Matches(onParent, Filter(family, FilterByFamilyCondition.NotContains, FamilyLocation.Self, AbsenceFamilyLocation.AllLevels)));
        // The first filter fails because onSelf has the family, and the second passes, so passing
        // one filter of the list is enough.
        Assert.True(Matches(onSelf, Filter(family, FilterByFamilyCondition.NotContains, FamilyLocation.Self),
            Filter(family, FilterByFamilyCondition.Contains, FamilyLocation.Self)));
    }

    /// <summary>
    /// Each filter holds a single FilterByFamily with no property filters and hierarchy level 0;
    /// absence defaults to Self.
    /// </summary>
    private static TableViewFilter Filter(FamilyFacadeId family, FilterByFamilyCondition condition, FamilyLocation location,
        AbsenceFamilyLocation absence = AbsenceFamilyLocation.Self) =>
        new(Id(), "filter", ConstantList.Create(new FilterByFamily(Id(), family, ConstantList<FilterByProperty>.Empty, condition,
            new FamilyLocationInHierarchy(location, 0), absence)));

    private static InstanceId Id() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    public void Dispose()
    {
        // The folder may not exist if the test failed before the application created it.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// An object holding one family without values (or none), under a parent (or none).
    /// </summary>
    internal sealed class Instance(FamilyFacadeId? family, IObjectWithEveryFamily? parent) : IInstanceWithEveryFamily, IFamilyPropertyValuesProvider, IPropertyValuesProvider
    {
        /// <summary>
        /// Returns itself, so the filter's family lookups come back to TryGetValues and
        /// PropertyValues below.
        /// </summary>
        public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider => this;

        public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
        {
            parentObject = parent;
            // True only when a parent was passed to the constructor.
            return parent is not null;
        }

        /// <summary>
        /// Empty when no family was given, otherwise one pair whose values provider is this same
        /// object.
        /// </summary>
        public IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues =>
            family is null ? [] : [new(family, this)];

        public bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider)
        {
            // A lookup succeeds only for the held family, and yields this object as its values
            // provider.
            valuesProvider = facadeId.Equals(family) ? this : null;
            return valuesProvider is not null;
        }

        public bool TryGetValue(FamilyFieldIdInHierarchy familyFieldId, [MaybeNullWhen(false)] out object value)
        {
            // The object has no field values, so every field lookup fails.
            value = null;
            return false;
        }

        public bool TryGetValue(DataValueFieldId dataValueFieldId, [MaybeNullWhen(false)] out object value)
        {
            value = null;
            return false;
        }

        public IEnumerable<KeyValuePair<DataValueFieldId, object>> Values => [];
    }
}
