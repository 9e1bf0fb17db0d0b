/*
 * Three tests of the template editor's data path. The first builds a root, two layouts and a
 * filter by hand, renames one layout, moves it with the root's MoveDown, and reads the tree back
 * through the project's extractor. The second translates a stored property filter into an editor
 * expression, edits the expression, and translates it back, checking which parts come from the
 * edit and which are kept from the stored filter. The third calls FilterRequirementUtils directly
 * with no project. The first two open a project the same way the clipboard tests do and dispose it
 * the same way.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ExpressionEditor;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.DwgViewLayoutTemplate.Visualization.Implementation: the DWG view template editor's tree read back into a template by the project's extractor,
/// the property filter translator the expression editor edits through, and the rule by which the
/// tree factory picks a family filter's kind. The tree factory, the items factory and the tree
/// controller take the property filter expression converter, a WPF value converter, so they are not
/// built where WPF does not run: the items are built here as the items factory builds them, and moved
/// as the controller moves them (through the item's parent).
/// </summary>
public sealed class DwgViewTemplateEditorTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private StartedApplication? _application;

    [Fact]
    public async Task A_tree_with_a_renamed_and_moved_layout_is_read_back_into_the_template_in_the_tree_order()
    {
        await using var project = await OpenProject();
        // Kept in a variable so it can be compared with the extracted template's id.
        var templateId = new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var root = new DwgViewTemplateRootTreeItem(templateId, "Template");
        var plan = new GraphicalLayoutInstanceTreeItem("Plan", GraphicalLayoutKind.PointBased, root);
        // Plan is added first and Section second; MoveDown then swaps them, so the template order
        // is Section and then Floor plan.
        root.AddItem(plan);
        plan.AddItem(new InstanceFilterTreeItem(null, "Ducts", plan));
        root.AddItem(new GraphicalLayoutInstanceTreeItem("Section", GraphicalLayoutKind.Linear, root));

        // The rename goes to the tree item before extraction, so the extractor must read the
        // item's current name.
        plan.GraphicalLayoutInstanceName = "Floor plan";
        root.MoveDown(plan);
        var template = new Factory<IDwgViewTemplateFromTreeExtractor>().Create(project).Extract(root);

        Assert.Equal((templateId, "Template"), (template.TemplateId, template.TemplateName));
        // Each matcher becomes a tuple of name, kind and filter count: Section with 0 filters,
        // Floor plan with the one Ducts filter.
        Assert.Equal(new[] { ("Section", GraphicalLayoutKind.Linear, 0), ("Floor plan", GraphicalLayoutKind.PointBased, 1) },
            template.OrderedMatchers.AsEnumerable().Select(matcher => (matcher.GraphicalLayoutInstanceName, matcher.GraphicalLayoutKind, matcher.OrderedInstanceFilters.Count)));
        // Index 1 is the moved Floor plan layout, which keeps the filter it held before the move.
        Assert.Equal("Ducts", template.OrderedMatchers[1].OrderedInstanceFilters[0].Name);
    }

    [Fact]
    public async Task An_edited_property_filter_takes_the_edited_text_and_conditions_and_keeps_its_id_field_and_linked_object_filter()
    {
        await using var project = await OpenProject();
        var id = new DwgViewTemplatePropertyFilterId(new FamilyId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));
        var linked = new DwgViewTemplateInstanceFilter(null, "Linked", ConstantList<DwgViewTemplateFamilyFilter>.Empty);
        // The stored filter has field Flow, format "{0}", one condition (Equal 1) and a linked
        // instance filter; every one of these is checked after the round trip.
        var stored = new DwgViewTemplatePropertyFilter(id, new DataValueFieldId("Flow"), "{0}", ConstantList.Create(Condition(ComparisonOperator.Equal, 1)), linked);
        var translated = new Factory<IPropertyFilterTranslator<DwgViewTemplatePropertyFilter>>().Create(project).Translate(stored);
        // The edited expression puts a new condition (new id, field Other, Greater 2) before the
        // translated original, so "{0} or {1}" refers to them in that order.
        var edited = new EditorPropertyFilterExpression("{0} or {1}", ConstantList.Create(
            new EditorPropertyFilterCondition(ExpressionConditionId.NewId(), new DataValueFieldId("Other"), Condition(ComparisonOperator.Greater, 2).ReferenceValue, ComparisonOperator.Greater),
            translated.TranslatedExpression.Conditions[0]));

        var filter = translated.TranslateBack(edited);

        // The translated condition carries the stored filter's field id, Flow.
        Assert.Equal(new DataValueFieldId("Flow"), translated.TranslatedExpression.Conditions[0].PropertyId);
        // The id, field and linked filter come from the stored filter, while the format string
        // comes from the edit. The field stays Flow even though the edit added a condition on
        // Other.
        Assert.Equal((id, new DataValueFieldId("Flow"), "{0} or {1}", new Optional<DwgViewTemplateInstanceFilter>(linked)),
            ((DwgViewTemplatePropertyFilterId)filter.Id!, filter.FieldId, filter.FormatString, filter.FilterByReferencedObject));
        // Conditions come back in editor order, Greater 2 and then Equal 1; the new condition's
        // field id is not part of a PropertyFilterCondition.
        Assert.Equal(new[] { Condition(ComparisonOperator.Greater, 2), Condition(ComparisonOperator.Equal, 1) }, filter.Conditions.AsEnumerable());
    }

    [Fact]
    public void A_family_filter_is_obligatory_or_forbidden_by_its_facade_and_a_facade_both_at_once_is_refused()
    {
        // The first flag alone gives Obligatory, the second alone gives Forbidden, neither gives
        // NotRequired, and both together throw.
        Assert.Equal(FilterRequirement.NotRequired, FilterRequirementUtils.GetFilterRequirementOrThrow(false, false));
        Assert.Equal(FilterRequirement.Obligatory, FilterRequirementUtils.GetFilterRequirementOrThrow(true, false));
        Assert.Equal(FilterRequirement.Forbidden, FilterRequirementUtils.GetFilterRequirementOrThrow(false, true));
        Assert.Throws<InvalidOperationException>(() => FilterRequirementUtils.GetFilterRequirementOrThrow(true, true));
    }

    /// <summary>
    /// Builds a constant int condition; two calls with the same arguments compare equal, which the
    /// Conditions assertion relies on.
    /// </summary>
    private static PropertyFilterCondition Condition(ComparisonOperator @operator, int value) =>
        new(new ReferenceValue(ReferenceValueType.Constant, new TypedObject(value, typeof(int)), ReferenceValueFormula.Empty), @operator);

    private Task<IAsyncNestedLifetime> OpenProject() => (_application = new StartedApplication(_dataFolder)).OpenProject(_dataFolder);

    public void Dispose()
    {
        _application?.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
