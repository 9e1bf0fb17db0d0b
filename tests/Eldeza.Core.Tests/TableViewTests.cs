/*
 * Checks value equality of table view and DWG view template types. A post summation mask compares
 * its counters as an ordered list. A family filter compares its property filters without regard to
 * order, while an instance filter compares its family filters in order, and equal values are
 * checked to give equal hash codes.
 */
using System;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class TableViewTests
{
    [Fact]
    public void PostSummationMask_IsEqualOnlyWithItsCountersInTheSameOrder()
    {
        InstanceId first = NewInstanceId(), second = NewInstanceId();
        var mask = new TableViewPostSummationMask("{s0}{c0}{c1}", ConstantList.Create(first, second), SummationKind.Numeric);
        var same = new TableViewPostSummationMask("{s0}{c0}{c1}", ConstantList.Create(first, second), SummationKind.Numeric);

        Assert.Equal(mask, same);
        Assert.Equal(mask.GetHashCode(), same.GetHashCode());
        // Same text and kind with the counters swapped, which is expected to be unequal.
        Assert.NotEqual(mask, new TableViewPostSummationMask("{s0}{c0}{c1}", ConstantList.Create(second, first), SummationKind.Numeric));
    }

    [Fact]
    public void DwgViewTemplate_FamilyFilterIgnoresItsPropertyFiltersOrder_InstanceFilterKeepsItsFamilyFiltersOrder()
    {
        DwgViewTemplatePropertyFilter width = PropertyFilter("Width"), height = PropertyFilter("Height");
        var family = new FamilyFacadeId(Guid.NewGuid());
        var filter = FamilyFilter(family, width, height);
        var swapped = FamilyFilter(family, height, width);
        var other = FamilyFilter(new FamilyFacadeId(Guid.NewGuid()), width);

        // Property filters given in the opposite order still compare equal and hash alike.
        Assert.Equal(filter, swapped);
        Assert.Equal(filter.GetHashCode(), swapped.GetHashCode());
        // Instance filters that differ only in the order of their family filters are not equal.
        Assert.NotEqual(new DwgViewTemplateInstanceFilter(null, "F", ConstantList.Create(filter, other)),
            new DwgViewTemplateInstanceFilter(null, "F", ConstantList.Create(other, filter)));
    }

    private static DwgViewTemplatePropertyFilter PropertyFilter(string field) => new(null, new DataValueFieldId(field), "{0}",
        ConstantList<PropertyFilterCondition>.Empty, Optional<DwgViewTemplateInstanceFilter>.None);

    /// <summary>
    /// Property filters are collected into a ConstantSet through its builder, and the equality
    /// checks above expect their order not to matter.
    /// </summary>
    private static DwgViewTemplateFamilyFilter FamilyFilter(FamilyFacadeId family, params DwgViewTemplatePropertyFilter[] filters) =>
        new(null, family, FilterByFamilyCondition.Contains, FamilyLocationInHierarchy.Self, AbsenceFamilyLocation.Self,
            ConstantSet.CreateBuilder(filters).MoveToConstant());

    private static InstanceId NewInstanceId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
}
