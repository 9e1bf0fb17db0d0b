using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Eldeza.Clipboard;
using Eldeza.Clipboard.Dto;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.StandardDefinitions;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation;
using Eldeza.IfcMapping.Visualization.Implementation.ContextMenu;
using Eldeza.IfcMapping.Visualization.Implementation.Serialization;
using Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;
using Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.Visualization.Implementation: the IFC mapping profile tree's copy and paste, in the lifetime Eldeza.ProjectExplorer's edit handler opens for the editor (the
/// project's, with the session's edit history). The editor's item factory takes a WPF value converter and does not
/// load here, so neither do the item clipboard converters the program registers on it: the clipboard is built here
/// from the same converters, pasters and context menu executors, over the editor's factory given the project's
/// services its class rules and filters take (its constructor is not run). The context
/// menu executors' run takes a WPF window, so their checks are run here and then what they execute.
/// </summary>
public sealed class IfcMappingProfileClipboardTests : IDisposable
{
    private static readonly IfcObjectClass Segment = new("IfcDuctSegment");

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private StartedApplication? _application;
    private IAsyncNestedLifetime? _project;

    [Fact]
    public async Task A_class_rule_copied_through_the_context_menu_is_pasted_over_a_rule_of_another_version()
    {
        await using var session = await OpenEditingSession();
        var (clipboard, factory) = Clipboard(session);
        var (from, to) = Versions();
        var rule = AddRule(factory, from, "Ducts");
        rule.IfcObjectClass = rule.ResolveIfcClassEntry(Segment);
        rule.Insert(0, factory.CreateInstanceFilterTreeItem(rule));
        var target = AddRule(factory, to, "Fittings");
        var copy = new IfcMappingProfileCopyClassTranslationRuleContextMenuCommandExecutor(clipboard);
        var paste = new IfcMappingProfilePasteClassTranslationRuleContextMenuCommandExecutor(clipboard);

        Assert.True(copy.CanExecute([rule]));
        clipboard.Copy(rule);
        Assert.True(paste.CanExecute([target]));
        clipboard.PasteIn(target);

        var pasted = Assert.IsType<IfcMappingProfileClassTranslationRuleTreeItem>(Assert.Single(to.Items));
        Assert.NotSame(rule, pasted);
        Assert.Equal(("Ducts", Segment), (pasted.ClassTranslationRuleName, pasted.IfcObjectClass.Class));
        Assert.Equal(new[] { typeof(IfcMappingProfileInstanceFilterTreeItem), typeof(IfcMappingProfileInstanceTranslationRuleTreeItem) },
            pasted.Items.Select(item => item.GetType()));
        Assert.Same(rule, Assert.Single(from.Items));
        new Factory<IConcurrentEditHistory>().Create(session).Undo();
        Assert.Same(target, Assert.Single(to.Items));
    }

    [Fact]
    public async Task A_copy_of_another_kind_is_not_pasted_as_a_class_rule_nor_into_a_version()
    {
        await using var session = await OpenEditingSession();
        var (clipboard, factory) = Clipboard(session);
        var (from, to) = Versions();
        var rule = AddRule(factory, from, "Ducts");
        var filter = factory.CreateInstanceFilterTreeItem(rule);
        rule.Insert(0, filter);
        var target = AddRule(factory, to, "Fittings");

        Assert.True(new IfcMappingProfileCopyInstanceFilterContextMenuCommandExecutor(clipboard).CanExecute([filter]));
        clipboard.Copy(filter);

        Assert.False(new IfcMappingProfilePasteClassTranslationRuleContextMenuCommandExecutor(clipboard).CanExecute([target]));
        Assert.False(clipboard.CanPasteIn(to));
        Assert.Throws<InvalidOperationException>(() => clipboard.PasteIn(to));
        Assert.Same(target, Assert.Single(to.Items));
    }

    private static IfcMappingProfileClassTranslationRuleTreeItem AddRule(IConcurrentIfcMappingProfileTreeItemFactory factory, IfcMappingProfileVersionTreeItem version, string name)
    {
        var rule = factory.CreateClassTranslationRuleTreeItem(version);
        rule.ClassTranslationRuleName = name;
        version.AddItem(rule);
        return rule;
    }

    private static (IfcMappingProfileVersionTreeItem From, IfcMappingProfileVersionTreeItem To) Versions()
    {
        var root = new IfcMappingProfileRootTreeItem(new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), "Profile");
        var from = new IfcMappingProfileVersionTreeItem("IFC4", root, IfcVersion.Ifc4);
        var to = new IfcMappingProfileVersionTreeItem("IFC2X3", root, IfcVersion.Ifc2x3);
        root.AddItem(from);
        root.AddItem(to);
        return (from, to);
    }

    private static (IConcurrentIfcMappingProfileTreeItemClipboard Clipboard, IConcurrentIfcMappingProfileTreeItemFactory Factory) Clipboard(IAsyncNestedLifetime session)
    {
        var factory = EditorFactory(session);
        var dtoConverter = new IfcMappingProfileDtoConverter(new Factory<IConcurrentTypeDefinitionSchema>().Create(session),
            new Factory<IIfcMappingPropertyFilterConditionDtoConverter>().Create(session), factory);
        var customClipboard = new ConcurrentCustomClipboard(new IClipboardDtoConverter[]
        {
            new IfcMappingProfileClassTranslationRuleTreeItemDtoConverter(dtoConverter), new IfcMappingProfileInstanceFilterTreeItemDtoConverter(dtoConverter),
        });
        var contextProvider = new Factory<IIfcMappingProfileSerializationContextProvider>().Create(session);
        var editHistory = new Factory<IConcurrentEditHistory>().Create(session);
        return (new ConcurrentIfcMappingProfileTreeItemClipboard(customClipboard, new IIfcMappingProfileTreeItemPaster[]
        {
            new IfcMappingProfileVersionTreeItemPaster(customClipboard, contextProvider, editHistory),
            new IfcMappingProfileClassTranslationRuleTreeItemPaster(customClipboard, contextProvider, editHistory),
        }), factory);
    }

    /// <summary>
    /// The editor's item factory with the project's services its constructor keeps for class rules and filters; its
    /// constructor also takes the WPF filter expression converter, which does not load here, so it is not run. The
    /// schema snapshot files are not in the first commit: the standard definitions list no version (a rule's class is
    /// then an entry of its own).
    /// </summary>
    private static IConcurrentIfcMappingProfileTreeItemFactory EditorFactory(IAsyncNestedLifetime session)
    {
        var factory = RuntimeHelpers.GetUninitializedObject(typeof(ConcurrentIfcMappingProfileTreeItemFactory));
        void Set(string field, object value) => typeof(ConcurrentIfcMappingProfileTreeItemFactory).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!
            .SetValue(factory, value);
        Set("_treeItemValidator", new Factory<IConcurrentIfcMappingProfileTreeItemValidator>().Create(session));
        Set("_objectClassUsageProvider", new Factory<IConcurrentIfcObjectClassUsageProvider>().Create(session));
        Set("_ifcStandardDefinitionsProvider", new ConcurrentIfcStandardDefinitionsProvider([]));
        return (IConcurrentIfcMappingProfileTreeItemFactory)factory;
    }

    private async Task<IAsyncNestedLifetime> OpenEditingSession()
    {
        var application = _application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        var project = _project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        return await project.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(new ConcurrentEditHistory())));
    }

    public void Dispose()
    {
        _project?.DisposeAsync().AsTask().GetAwaiter().GetResult();
        _application?.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
