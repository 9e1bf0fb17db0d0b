/*
 * Exercises two services resolved from a freshly opened project: the graphical layout selector,
 * given a template with four matchers and two instances, and the product view export data builder,
 * given a view made in one transaction and an unknown view id. Selector results are read through
 * TryGetSelectedGraphicalLayoutId and TryGetMultipleGraphicalLayouts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ExportViewToDwg.ExportDataBuilding's export data of a product view, as the opened project builds it (a view of no product fails), and Eldeza.ModelsRepository.DwgViewTemplate.Matching's layout
/// selection it and Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's template cache rest on: the template's matchers in order, a matcher without a layout skipped,
/// the first matched layout selected, several matches reported with every matched layout's name, an instance matching
/// none left without a layout.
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
        // had is the family the matching instance is made from; missing is one that no instance is
        // made from.
        FamilyFacadeId had = new(Guid.NewGuid()), missing = new(Guid.NewGuid());
        // The layout ids only need to be distinct.
        ProductInstanceId first = NewId(), second = NewId(), third = NewId();
        // Order matters: none has no layout, first needs the missing family, and second and third
        // both pass an instance made from had.
        var template = new ViewDesignTemplate(new ProductId(new InstanceId(NewId().DataObjectId)), "template", ConstantList.Create(
            Matcher(null, "none", had), Matcher(first, "first", missing), Matcher(second, "second", had), Matcher(third, "third", had)));

        // Passes over none for lacking a layout and first for the missing family, selects second,
        // and also matches third.
        var withFamily = selector.SelectGraphicalLayout(new InstanceWithEveryFamilyFilterTests.Instance(had, null), null, template);
        var withoutFamily = selector.SelectGraphicalLayout(new InstanceWithEveryFamilyFilterTests.Instance(null, null), null, template);

        Assert.True(withFamily.TryGetSelectedGraphicalLayoutId(out var selected));
        Assert.Equal(second, selected);
        Assert.True(withFamily.TryGetMultipleGraphicalLayouts(out _, out var names));
        // Names come in matcher order, the selected layout first.
        Assert.Equal(new[] { "second", "third" }, names.ToArray());
        // An instance not made from had passes no matcher, so neither a selection nor multiple
        // matches is reported.
        Assert.False(withoutFamily.TryGetSelectedGraphicalLayoutId(out _));
        Assert.False(withoutFamily.TryGetMultipleGraphicalLayouts(out _, out _));
    }

    [Fact]
    public async Task A_view_s_export_data_is_built_by_the_project_s_builder_and_a_view_of_no_product_fails()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductInstanceId instance = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The view gets its path and both parameter families before the build.
            var view = product.NewView<IProductSpaceDwgView>();
            view.AddPredefinedFamilyOrThrow<IViewPath>();
            view.AddPredefinedFamilyOrThrow<IDwgViewParameters>();
            view.AddPredefinedFamilyOrThrow<ISpaceDwgViewParameters>();
            viewId = view.Id;
            var placed = access.NewProduct();
            // The placed product carries ISpaceGraphicModel, and its instance in the viewed
            // product is expected among the view's instance names.
            placed.AddFamilyOrThrow<ISpaceGraphicModel>();
            instance = product.NewProductInstance(placed).Id;
        }, TransactionDescription.AddingProduct));
        var builder = new Factory<IConcurrentProductViewExportDataBuilder>().Create(project);

        Assert.True(builder.BuildExportData(viewId).TryGetData(out var data, out _));
        Assert.Equal(viewId, data.TargetViewData.ViewId);
        Assert.True(data.TargetViewData.ProductInstanceNames.ContainsKey(instance));
        // No tables, registers or clip references were made, so all three collections are empty.
        Assert.True(data.TableViewsData.IsEmpty && data.DocumentationRegistersData.IsEmpty && data.ClipReferencesSourceViewData.IsEmpty);
        // A random view id names no view, which is expected to fail with exactly one error.
        Assert.False(builder.BuildExportData(new ViewId(NewId().DataObjectId)).TryGetData(out _, out var errors));
        Assert.Equal(1, errors.Count);
    }

    /// <summary>
    /// Each matcher holds one instance filter named like the matcher, with one family filter
    /// requiring the given family at FamilyLocation.Self and no property filters.
    /// </summary>
    private static DwgViewTemplateGraphicalLayoutMatcher Matcher(ProductInstanceId? layout, string name, FamilyFacadeId family) =>
        new(null, layout, name, GraphicalLayoutKind.PointBased, ConstantList.Create(new DwgViewTemplateInstanceFilter(null, name,
            ConstantList.Create(new DwgViewTemplateFamilyFilter(null, family, FilterByFamilyCondition.Contains,
                new FamilyLocationInHierarchy(FamilyLocation.Self, 0), AbsenceFamilyLocation.Self,
                ConstantSet<DwgViewTemplatePropertyFilter>.Empty)))));

    /// <summary>
    /// Fresh model and object Guids, so the id clashes with nothing in the project.
    /// </summary>
    private static ProductInstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
