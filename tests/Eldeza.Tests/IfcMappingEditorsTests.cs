using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping.StandardDefinitions;
using Eldeza.IfcMapping.Visualization;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.Visualization.Implementation: the IFC mapping profile editor's page (the rows its property grid shows for the selected tree item, from the
/// editing session the editor's handler opens) and the editor resolvers the property grids take: a class rule's IFC
/// class and a property rule's property type are each answered by their own drop-down editor's resolver, the class's
/// offering the row's valid values, the classes of the standard definitions. The schema snapshot files are not in the
/// first commit, so the test gives the standard definitions (two IFC4 classes); the editors themselves, and a property
/// rule's item, take WPF types and are not built here.
/// </summary>
public sealed class IfcMappingEditorsTests : IDisposable
{
    private static readonly IfcObjectClass Segment = new("IfcDuctSegment");
    private static readonly IfcObjectClass Fitting = new("IfcDuctFitting");

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_class_rule_s_class_and_a_property_rule_s_type_are_resolved_by_their_drop_downs_the_class_s_offering_the_standard_classes()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        await using var session = await project.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(new ConcurrentEditHistory())));
        var definitions = new ConcurrentIfcStandardDefinitionsProvider([new Ifc4DefinitionsProvider(new StandardDefinitions())]);
        var validator = new Factory<IConcurrentIfcMappingProfileTreeItemValidator>().Create(session);

        // The items as the editor's item factory builds them, with the classes the standard definitions list.
        var root = new IfcMappingProfileRootTreeItem(new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), "Profile");
        var version = new IfcMappingProfileVersionTreeItem("IFC4", root, IfcVersion.Ifc4);
        root.AddItem(version);
        Assert.True(definitions.TryGetIfcClasses(version.SchemaVersion, out var classes));
        var rule = new IfcMappingProfileClassTranslationRuleTreeItem(null, "Ducts", version, classes, validator, new Factory<IConcurrentIfcObjectClassUsageProvider>().Create(session));
        version.AddItem(rule);
        var pages = new Factory<ICustomObjectUndoableDescriptionsProvider<IIfcMappingProfileTreeItem>>().Create(session);
        var resolvers = new Factory<IReadOnlyList<IEditorResolver>>().Create(project);

        var classRow = pages.GetOrAddObjectDescription(rule).PropertyDescriptions.Single(row => row.GetPropertyType() == typeof(IfcClassEntry));
        var typeProperty = typeof(IfcMappingProfilePropertyTranslationRuleTreeItem).GetProperty(nameof(IfcMappingProfilePropertyTranslationRuleTreeItem.PropertyType))!.PropertyType;

        // Some other resolvers' checks touch WPF types, which do not load here: the rows' resolvers are found by name.
        var classResolver = Assert.Single(resolvers, r => r.GetType().Name == "IfcClassEntryEditorResolver");
        var typeResolver = Assert.Single(resolvers, r => r.GetType().Name == "IfcMappingEldezaPropertyTypeInfoEditorResolver");
        Assert.Equal(new[] { true, false }, new[] { classRow.GetPropertyType(), typeProperty }.Select(classResolver.IsSupport));
        Assert.Equal(new[] { false, true }, new[] { classRow.GetPropertyType(), typeProperty }.Select(typeResolver.IsSupport));
        Assert.Equal(new[] { Segment, Fitting }, classRow.CastRangeValidValuesOrThrow<IfcClassEntry>().Select(entry => entry.Class));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The IFC4 snapshot's listing the test gives: two classes and no standard properties.
    /// </summary>
    private sealed class StandardDefinitions : IConcurrentIfcStandardDefinitionsSchema
    {
        public IfcStandardDefinitions GetStandardDefinitions(IfcVersion schemaVersion)
        {
            var classes = ConstantDictionary.CreateBuilder<IfcObjectClass, IfcClassInfo>(2);
            classes.Add(Segment, new IfcClassInfo(Segment.Name));
            classes.Add(Fitting, new IfcClassInfo(Fitting.Name));
            return new IfcStandardDefinitions(classes.MoveToConstant(), StandardIfcProperties.Empty, ConstantDictionary<IfcPropertyInfo, IfcTypeInfo>.Empty);
        }
    }
}
