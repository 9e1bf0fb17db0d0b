using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 961's layout selection as the opened project gives it to 160's single view export and 150's template cache: the
/// template's matchers in order, a matcher without a layout skipped, the first matched layout selected, several
/// matches reported with every matched layout's name, an instance matching none left without a layout.
/// </summary>
public sealed class GraphicalLayoutSelectionTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_first_matcher_with_a_layout_the_instance_passes_selects_it_and_further_matches_are_reported()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var selector = new Factory<IConcurrentGraphicalLayoutSelector>().Create(project);
        FamilyFacadeId had = new(Guid.NewGuid()), missing = new(Guid.NewGuid());
        ProductInstanceId first = NewId(), second = NewId(), third = NewId();
        var template = new ViewDesignTemplate(new ProductId(new InstanceId(NewId().DataObjectId)), "template", ConstantList.Create(
            Matcher(null, "none", had), Matcher(first, "first", missing), Matcher(second, "second", had), Matcher(third, "third", had)));

        var withFamily = selector.SelectGraphicalLayout(new Instance(had), null, template);
        var withoutFamily = selector.SelectGraphicalLayout(new Instance(null), null, template);

        Assert.True(withFamily.TryGetSelectedGraphicalLayoutId(out var selected));
        Assert.Equal(second, selected);
        Assert.True(withFamily.TryGetMultipleGraphicalLayouts(out _, out var names));
        Assert.Equal(new[] { "second", "third" }, names.ToArray());
        Assert.False(withoutFamily.TryGetSelectedGraphicalLayoutId(out _));
        Assert.False(withoutFamily.TryGetMultipleGraphicalLayouts(out _, out _));
    }

    private static DwgViewTemplateGraphicalLayoutMatcher Matcher(ProductInstanceId? layout, string name, FamilyFacadeId family) =>
        new(null, layout, name, GraphicalLayoutKind.PointBased, ConstantList.Create(new DwgViewTemplateInstanceFilter(null, name,
            ConstantList.Create(new DwgViewTemplateFamilyFilter(null, family, FilterByFamilyCondition.Contains,
                new FamilyLocationInHierarchy(FamilyLocation.Self, 0), AbsenceFamilyLocation.Self,
                ConstantSet<DwgViewTemplatePropertyFilter>.Empty)))));

    private static ProductInstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// An object holding one family without values (or none).
    /// </summary>
    private sealed class Instance(FamilyFacadeId? family) : IInstanceWithEveryFamily, IFamilyPropertyValuesProvider, IPropertyValuesProvider
    {
        public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider => this;

        public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
        {
            parentObject = null;
            return false;
        }

        public IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues =>
            family is null ? [] : [new(family, this)];

        public bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider)
        {
            valuesProvider = facadeId.Equals(family) ? this : null;
            return valuesProvider is not null;
        }

        public bool TryGetValue(FamilyFieldIdInHierarchy familyFieldId, [MaybeNullWhen(false)] out object value)
        {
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
