/*
 * Checks the profile editor's tree without sending commands. The project's tree factory builds a
 * root item from a profile, type names and a products catalog, rule checks run on the first
 * matcher's branch, and the extractor turns the tree back into a profile. The fixtures are static:
 * two element types with random facade ids, a catalog listing one tee and one elbow product, and
 * one product reported as deleted. OpenProject keeps the started application in a field so that
 * Dispose can dispose it before deleting the folder.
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
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation;
using Eldeza.JointElementsSelectionProfile.Visualization.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.JointElementsSelectionProfile.Visualization.Implementation: the joint elements selection profile editor's tree, built and read back by the project lifetime's
/// factory and extractor, its rules checked by the registered rule checks.
/// </summary>
public sealed class JointElementsSelectionProfileVisualizationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Static, so both tests share these element types and product ids, and the catalog and names
    /// are built from them.
    /// </summary>
    private static readonly SelectionProfileJointElementType Tee = new(new FamilyFacadeId(Guid.NewGuid()));
    private static readonly SelectionProfileJointElementType Elbow = new(new FamilyFacadeId(Guid.NewGuid()));
    private static readonly ProductId TeeProduct = NewId(), ElbowProduct = NewId(), DeletedProduct = NewId();

    [Fact]
    public async Task A_profile_opens_into_the_tree_with_its_rules_checked_and_reads_back_unchanged()
    {
        await using var project = await OpenProject();
        // Width from 100 to 200 mm, no minimum height, height up to 300 mm.
        var rule = Rule(TeeProduct, Mm(100), Mm(200), OptionalLength.NotSet, Mm(300));
        // The tee matcher holds the same rule twice, then a rule naming the elbow product, which
        // the catalog lists only under the elbow type.
        var profile = new JointElementsSelectionProfileSimplifiedForEditor(NewId(), "Profile", "Catalog", ConstantList.Create(
            new JointElementMatcherSimplifiedForEditor(Tee, null, ConstantList.Create(rule, rule, Rule(ElbowProduct)))));

        var root = new Factory<IConcurrentJointElementsSelectionProfileTreeFactory>().Create(project).CreateRootItemSubtree(profile, Names(), Catalog());
        var branch = root.Items[0];
        branch.CheckRulesForErrors();

        // Both copies of the repeated rule are reported as not unique. The elbow product under the
        // tee type is reported with its product name and both type names.
        Assert.Equal(new[] { Strings.RuleIsNotUniqueError, Strings.RuleIsNotUniqueError, Strings.ComponentIsNotAvailableForElementTypeError("Elbow 1", "Tee", "Elbow") },
            branch.Items.Select(item => item.Error));
        // The item's name starts with the product's series from the catalog, followed by the
        // height and width limits in millimetres.
        Assert.Equal("TS:     height up to 300 mm, width from 100 to 200 mm", branch.Items[0].Name.Text);
        // Reading the tree back gives a profile equal to the one it was built from, even after the
        // rule check has set errors.
        Assert.Equal(profile, new Factory<IConcurrentJointElementsSelectionProfileFromTreeExtractor>().Create(project).Extract(root));
    }

    [Fact]
    public async Task A_rule_reports_an_inverted_width_a_deleted_component_and_a_missing_one()
    {
        await using var project = await OpenProject();
        var profile = new JointElementsSelectionProfileSimplifiedForEditor(NewId(), "Profile", "Catalog", ConstantList.Create(
            new JointElementMatcherSimplifiedForEditor(Tee, null, ConstantList.Create(
                Rule(TeeProduct, Mm(200), Mm(100)), Rule(DeletedProduct), Rule(ProductId.Empty)))));

        var branch = new Factory<IConcurrentJointElementsSelectionProfileTreeFactory>().Create(project).CreateRootItemSubtree(profile, Names(), Catalog()).Items[0];
        branch.CheckRulesForErrors();

        Assert.Equal(new[] { Strings.WidthRangeIsInvertedError, Strings.ComponentIsDeletedError("Old tee"), Strings.ComponentIsNotSelectedError },
            branch.Items.Select(item => item.Error));
    }

    /// <summary>
    /// Set by OpenProject, and null if a test never opened a project.
    /// </summary>
    private StartedApplication? _application;

    private Task<IAsyncNestedLifetime> OpenProject() => (_application = new StartedApplication(_dataFolder)).OpenProject(_dataFolder);

    /// <summary>
    /// Only DeletedProduct is unavailable, marked as deleted under the name "Old tee", the name the
    /// deleted-component error quotes.
    /// </summary>
    private static EditorJointElementsProductsCatalog Catalog() => EditorJointElementsProductsCatalog.CreateFrom(
        new JointElementsProductsCatalog(new[]
        {
            (Tee, ConstantList.Create(new JointElementProductInfo(TeeProduct, "Tee 1", "TS"))),
            (Elbow, ConstantList.Create(new JointElementProductInfo(ElbowProduct, "Elbow 1", "ES"))),
        }.ToConstantDictionary(pair => pair.Item1, pair => pair.Item2)),
        Names(),
        new UnavailableJointElementProducts(new[] { DeletedProduct }.ToConstantDictionary(
            id => id, _ => new UnavailableJointElementProduct("Old tee", JointElementProductUnavailabilityReason.Deleted))));

    private static JointElementTypeNames Names() => new(
        new[] { (Tee, "Tee"), (Elbow, "Elbow") }.ToConstantDictionary(pair => pair.Item1, pair => pair.Item2), "?");

    private static JointElementSelectionRuleSimplifiedForEditor Rule(ProductId product, OptionalLength minWidth = default, OptionalLength maxWidth = default,
        OptionalLength minHeight = default, OptionalLength maxHeight = default) =>
        new(null, product, minWidth, maxWidth, minHeight, maxHeight);

    /// <summary>
    /// Converts millimetres to a length: 300 becomes 0.3 m.
    /// </summary>
    private static OptionalLength Mm(double value) => new(Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(value / 1000)));

    /// <summary>
    /// A random id in a random model, unrelated to the project's products.
    /// </summary>
    private static ProductId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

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
