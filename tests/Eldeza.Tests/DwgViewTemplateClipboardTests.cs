/*
 * Three xUnit tests that each open a project from a started application in the test's own
 * temporary folder, then resolve services from the project lifetime with Factory<T>.Create. The
 * first puts a property filter condition on the project clipboard and reads it back through the
 * context the provider gives for a layout. The other two ask the serialization context provider
 * where an instance filter would land when pasted onto the root, a layout or another filter.
 * OpenProject records the application it starts, so Dispose can dispose it before the data folder
 * is deleted.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Clipboard;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.Serialization.Dto.Converters;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.DwgViewLayoutTemplate.Visualization.Implementation: the DWG view template tree's copy and paste. The pasters, the tree controller and the tree
/// items' clipboard converters take the property filter expression converter (a WPF value converter),
/// so a tree item's copy and paste is followed in its code only; here run the parts of the paste that
/// touch no WPF type: the context the paster restores the copy in, and the clipboard form of a copied
/// property filter's conditions on the project's clipboard.
/// </summary>
public sealed class DwgViewTemplateClipboardTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own folder; the "N"
    /// format gives 32 hex digits with no hyphens.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Stays null until OpenProject runs, so Dispose must tolerate a test that never opened a
    /// project.
    /// </summary>
    private StartedApplication? _application;

    [Fact]
    public async Task A_copied_property_filter_condition_comes_back_from_the_project_clipboard_as_an_equal_new_condition()
    {
        await using var project = await OpenProject();
        var clipboard = new Factory<IConcurrentCustomClipboard>().Create(project);
        // The layout is given a fresh root as parent but is not added to it; here it serves only
        // as the paste target.
        var layout = new GraphicalLayoutInstanceTreeItem("Plan", GraphicalLayoutKind.PointBased, NewRoot());
        var condition = new PropertyFilterCondition(
            new ReferenceValue(ReferenceValueType.Constant, new TypedObject(5, typeof(int)), ReferenceValueFormula.Empty), ComparisonOperator.Greater);

        clipboard.SetData(condition, null);
        // The stored type is read before the data because the provider picks the context by the
        // pasted type.
        Assert.True(clipboard.TryGetDataType(out var dataType));
        // TryGetDataType was asserted true on the line above, so the null-forgiving dataType is
        // set.
        var context = new Factory<IDwgViewTemplateSerializationContextProvider>().Create(project).GetSerializationContext(layout, dataType!);
        Assert.True(clipboard.TryGetData(context!, out var pasted));

        Assert.Equal(typeof(PropertyFilterCondition), dataType);
        Assert.Equal(condition, pasted);
        // Equal but not the same instance: the paste builds a new condition that compares equal by
        // value.
        Assert.NotSame(condition, pasted);
    }

    [Fact]
    public async Task An_instance_filter_pasted_onto_the_template_root_gets_no_context_so_the_paste_is_refused()
    {
        await using var project = await OpenProject();
        var provider = new Factory<IDwgViewTemplateSerializationContextProvider>().Create(project);

        // A root target gets a null context for an instance filter, and a null context is what
        // refuses the paste.
        Assert.Null(provider.GetSerializationContext(NewRoot(), typeof(InstanceFilterTreeItem)));
    }

    [Fact]
    public async Task An_instance_filter_is_restored_under_a_layout_it_is_pasted_onto_and_beside_an_instance_filter_it_is_pasted_onto()
    {
        await using var project = await OpenProject();
        var provider = new Factory<IDwgViewTemplateSerializationContextProvider>().Create(project);
        var layout = new GraphicalLayoutInstanceTreeItem("Plan", GraphicalLayoutKind.PointBased, NewRoot());
        // The filter is both parented to the layout and added to its items, so the provider can
        // reach the layout from the filter.
        var filter = new InstanceFilterTreeItem(null, "Ducts", layout);
        layout.AddItem(filter);

        var intoLayout = Assert.IsType<InstanceFilterDeserializationContext>(provider.GetSerializationContext(layout, typeof(InstanceFilterTreeItem)));
        var besideFilter = Assert.IsType<InstanceFilterDeserializationContext>(provider.GetSerializationContext(filter, typeof(InstanceFilterTreeItem)));

        Assert.Same(layout, intoLayout.Parent);
        // A paste onto a filter resolves to the filter's parent, so the new filter becomes a
        // sibling instead of a child.
        Assert.Same(layout, besideFilter.Parent);
    }

    /// <summary>
    /// Each call makes new model and object GUIDs, so no two roots share a template id.
    /// </summary>
    private static DwgViewTemplateRootTreeItem NewRoot() =>
        new(new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), "Template");

    /// <summary>
    /// The assignment runs before OpenProject, so the application is recorded even if opening the
    /// project fails.
    /// </summary>
    private Task<IAsyncNestedLifetime> OpenProject() => (_application = new StartedApplication(_dataFolder)).OpenProject(_dataFolder);

    public void Dispose()
    {
        // The application is disposed before its data folder is deleted.
        _application?.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
