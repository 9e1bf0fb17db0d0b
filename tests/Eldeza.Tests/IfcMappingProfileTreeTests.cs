/*
 * Checks the IFC mapping profile tree without the editor's window. A root, one IFC4 version item
 * and class translation rule items are assembled by hand, and the validator and class usage
 * provider are resolved from an opened project. The first test sets classes on rules, reads each
 * rule's error and which classes it may still pick, then extracts the profile and checks rule
 * order and serial numbers. The second test asks the import mask validator about masks over one
 * numeric dependency. The application is kept in a field so Dispose can stop it before deleting
 * the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Visualization;
using Eldeza.IfcMapping.Visualization.Implementation;
using Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems;
using Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;
using Eldeza.IfcMapping.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.Visualization.Implementation: the IFC mapping profile editor's tree of class translation rules, checked as the editor checks
/// it (each rule re-checked when a class changes or a rule is added) by the project lifetime's
/// validator and class usage provider, and read back into the profile's data by the project's
/// extractor. The items are built here as the editor's item factory builds them: the factory takes
/// a WPF value converter, which does not load where WPF does not run.
/// </summary>
public sealed class IfcMappingProfileTreeTests : IDisposable
{
    /// <summary>
    /// These are the only two classes a rule offers, because AddRule builds its class map from just
    /// them. Any other class is therefore unknown to a rule.
    /// </summary>
    private static readonly IfcObjectClass Segment = new("IfcDuctSegment");
    private static readonly IfcObjectClass Fitting = new("IfcDuctFitting");

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Set by OpenProject. It stays null when a test never opened a project, and Dispose allows for
    /// that.
    /// </summary>
    private StartedApplication? _application;

    [Fact]
    public async Task A_class_taken_by_another_rule_of_the_version_an_unknown_or_no_class_is_refused_and_the_profile_keeps_the_rules_in_order()
    {
        await using var project = await OpenProject();
        var root = new IfcMappingProfileRootTreeItem(NewProductId(), "Profile");
        var version = new IfcMappingProfileVersionTreeItem("IFC4", root, IfcVersion.Ifc4);
        root.AddItem(version);
        // Both rules take the segment class, so each one conflicts with the other.
        var first = AddRule(project, version, "Ducts", Segment);
        var second = AddRule(project, version, "Fittings", Segment);

        // The first rule carries the error too, not only the second: adding the conflicting rule
        // re-checks the earlier one.
        Assert.Equal(new[] { Strings.ClassTranslationRuleIsNotUniqueError, Strings.ClassTranslationRuleIsNotUniqueError }, new[] { first.Error, second.Error });
        // A class already held by another rule of the same version appears disabled in this rule's
        // list of choices.
        Assert.False(Entry(first, Segment).IsEnabled);

        // Moving the second rule to the fitting class clears the conflict on both rules.
        second.IfcObjectClass = second.ResolveIfcClassEntry(Fitting);

        Assert.Equal(new[] { string.Empty, string.Empty }, new[] { first.Error, second.Error });
        // For the second rule, its own class stays enabled while the class held by the first rule
        // is disabled.
        Assert.True(Entry(second, Fitting).IsEnabled);
        Assert.False(Entry(second, Segment).IsEnabled);
        // Extracts the whole profile from the root and keeps only its IFC4 version.
        var profile = new Factory<IIfcMappingProfileFromTreeExtractor>().Create(project).ExtractProfile(root).Profiles[IfcVersion.Ifc4];
        // Rules come back in the order they were added, numbered 0 and 1.
        Assert.Equal(new[] { (Segment, "Ducts", 0), (Fitting, "Fittings", 1) },
            profile.GetOrderedClassTranslationRules().AsEnumerable().Select(rule => (rule.IfcObjectClass, rule.Name, ((IfcMappingClassTranslationRule)rule).SerialNumber)));

        // IfcWall is not in the rule's two-class map, so it is refused as invalid. The next rule
        // gets no class at all and is refused as empty.
        var unknown = AddRule(project, version, "Walls", new IfcObjectClass("IfcWall"));
        var empty = AddRule(project, version, "Nothing", null);

        Assert.Equal(Strings.IfcObjectClassIsInvalidError, unknown.Error);
        Assert.Equal(Strings.IfcObjectClassIsEmptyError, empty.Error);
        // One rule with an error anywhere under the root is enough to set the root's HasError.
        Assert.True(root.HasError);
    }

    [Fact]
    public async Task An_import_mask_naming_a_dependency_it_lacks_or_not_compiling_to_the_property_type_is_refused()
    {
        await using var project = await OpenProject();
        var validator = new Factory<IConcurrentIfcImportMaskValidator>().Create(project);
        // The first double type definition in the project's schema serves both as the dependency's
        // type and as the property type the mask must compile to.
        var number = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).TypeDefinitions.AsEnumerable().OfType<DoubleTypeDefinition>().First();
        // With one dependency, {0} is the only placeholder a mask may use.
        var dependencies = ConstantList.Create(new IfcMappingImportMaskDependency("Pset_DuctSegmentCommon", "Length", number.TypeDefinitionId));

        // Returns "none" for an accepted mask and the validator's message for a refused one.
        string Error(string mask) => validator.TryGetError(new IfcMappingPropertyImportMask(mask, dependencies), number, out var error) ? error : "none";

        Assert.Equal("none", Error("{0} * 2"));
        // An empty mask is accepted.
        Assert.Equal("none", Error(string.Empty));
        // {1} refers to a second dependency, which the list does not have.
        Assert.Equal(Strings.IfcImportMaskContainsInvalidDependency, Error("{1} * 2"));
        // A trailing operator leaves an expression that cannot compile, and the message names the
        // property type's localized name.
        Assert.Equal(Strings.IfcImportMaskIsNotCompiled(number.LocalizedName), Error("{0} *"));
    }

    /// <summary>
    /// Builds a rule the way the editor's item factory would: the two-class map, the project's
    /// validator and usage provider, and one instance rule child. The rule is added to the version
    /// before its class is set, so the class is checked against that version's other rules.
    /// </summary>
    private static IfcMappingProfileClassTranslationRuleTreeItem AddRule(IAsyncNestedLifetime project, IfcMappingProfileVersionTreeItem version, string name, IfcObjectClass? objectClass)
    {
        // Capacity 2 matches the two entries; MoveToConstant then yields the read-only dictionary
        // the rule takes.
        var classes = ConstantDictionary.CreateBuilder<IfcObjectClass, IfcClassInfo>(2);
        classes.Add(Segment, new IfcClassInfo(Segment.Name));
        classes.Add(Fitting, new IfcClassInfo(Fitting.Name));
        var rule = new IfcMappingProfileClassTranslationRuleTreeItem(null, name, version, classes.MoveToConstant(),
            new Factory<IConcurrentIfcMappingProfileTreeItemValidator>().Create(project),
            new Factory<IConcurrentIfcObjectClassUsageProvider>().Create(project));
        rule.AddItem(new IfcMappingProfileInstanceTranslationRuleTreeItem(null, "Instances", rule));
        version.AddItem(rule);
        // A null class leaves the rule without one, and the validator reports it as empty.
        if (objectClass is { } value)
        {
            // The class is set through the entry the rule resolves for it, not as the bare class.
            rule.IfcObjectClass = rule.ResolveIfcClassEntry(value);
        }

        return rule;
    }

    /// <summary>
    /// OfType skips map values that are not class entries, and Single throws unless exactly one
    /// entry is for the given class.
    /// </summary>
    private static IfcClassEntry Entry(IfcMappingProfileClassTranslationRuleTreeItem rule, IfcObjectClass objectClass) =>
        rule.AvailableIfcClasses.Values.OfType<IfcClassEntry>().Single(entry => entry.Class.Equals(objectClass));

    /// <summary>
    /// Keeps the started application for Dispose and opens a project in the same data folder.
    /// </summary>
    private Task<IAsyncNestedLifetime> OpenProject() => (_application = new StartedApplication(_dataFolder)).OpenProject(_dataFolder);

    /// <summary>
    /// Two new GUIDs make a product id of its own for each root.
    /// </summary>
    private static ProductId NewProductId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    public void Dispose()
    {
        // Stops the application first, then removes the folder it used.
        _application?.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
