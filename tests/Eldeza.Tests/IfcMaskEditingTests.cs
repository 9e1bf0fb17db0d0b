/*
 * Opens a project, then a nested session lifetime that registers a new edit history. It builds a
 * root, an IFC4 version and one rule by hand, and edits the rule through the property description
 * the session's provider gives for it. Because the history is registered in the session, the
 * page's write is recorded there. Undo and Redo on that same object then change the rule's name
 * back and forth.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Visualization;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.Visualization.Implementation: the IFC mapping profile editor's property page (the rows its property grid shows for the selected tree item, from
/// the editing session the profile editor's handler opens) writes each edit to the item through the session's edit
/// history, so the editor's undo and redo take it back and forth.
/// </summary>
public sealed class IfcMaskEditingTests : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance, named from a GUID in "N" format.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_rule_renamed_on_the_profile_editors_page_is_renamed_back_by_undo_and_again_by_redo()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var history = new ConcurrentEditHistory();
        // Registering this history instance in the nested lifetime is what lets the page and the
        // test share it. The session is disposed before the project, in reverse order of
        // declaration.
        await using var session = await project.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(history)));
        var root = new IfcMappingProfileRootTreeItem(new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), "Profile");
        var version = new IfcMappingProfileVersionTreeItem("IFC4", root, IfcVersion.Ifc4);
        root.AddItem(version);
        // The class map is empty because this test only renames the rule.
        var rule = new IfcMappingProfileClassTranslationRuleTreeItem(null, "Ducts", version, ConstantDictionary<IfcObjectClass, IfcClassInfo>.Empty,
            new Factory<IConcurrentIfcMappingProfileTreeItemValidator>().Create(session), new Factory<IConcurrentIfcObjectClassUsageProvider>().Create(session));
        version.AddItem(rule);
        var provider = new Factory<ICustomObjectUndoableDescriptionsProvider<IIfcMappingProfileTreeItem>>().Create(session);

        var description = provider.GetOrAddObjectDescription(rule);
        // The provider keeps one description per item, so a second request for the same rule
        // returns the same object.
        Assert.Same(description, provider.GetOrAddObjectDescription(rule));
        // The row is found by its shown label, the group of elements name, and the new name is
        // written through it.
        description.PropertyDescriptions.Single(row => row.DisplayName == Strings.GroupOfElementsName).SetValue("Segments");

        Assert.Equal("Segments", rule.ClassTranslationRuleName);
        // Undo restores the name the rule was created with.
        history.Undo();
        Assert.Equal("Ducts", rule.ClassTranslationRuleName);
        // Redo writes the edited name again.
        history.Redo();
        Assert.Equal("Segments", rule.ClassTranslationRuleName);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
