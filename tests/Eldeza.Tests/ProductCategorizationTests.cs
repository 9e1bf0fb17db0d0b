/*
 * Builds a project lifetime by hand, registering a project configuration and its location, instead
 * of opening a project. It then asks the category hierarchy provider for an in-memory product
 * description. The product has a stamp-template presence and a catalog path of "Stamps\A3". The
 * hierarchy must be the built-in stamp templates category followed by one level for each segment
 * of that path.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Bim.Descriptions;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ProductCategorization.Data;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using static Eldeza.Tests.TableViewProfileDataBuildingTests;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProductCategorization: a product's category hierarchy as a project lifetime's provider gives it from the family facade schema.
/// </summary>
public sealed class ProductCategorizationTests : IDisposable
{
    /// <summary>
    /// Random per instance; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_stamp_template_product_is_under_stamp_templates_and_its_catalog_levels()
    {
        using var application = new StartedApplication(_dataFolder);
        // Created before the configuration that points at it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The configuration and its location are registered as instances on the new project
        // lifetime.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var provider = new Factory<IConcurrentProductCategoryHierarchyProvider>().Create(project);
        // Built with the facade helper imported from the table view test class. The first property
        // marks a stamp-template product, and the second carries the catalog path.
        var product = Facade.Of<IProductDescriptionForCategorization>(
            ("TemplateProductPresence", new[] { new Presence<ITemplateProduct>(FamilyId.Empty, typeof(IStampTemplate)) }),
            ("Categorization", Facade.Of<IProductCategorization>(("Catalog", @"Stamps\A3"))));

        var hierarchy = provider.GetProductHierarchy(product, 0);

        // The backslash path gives two levels, "Stamps" then "A3", after the stamp templates
        // category.
        Assert.Equal(new[] { BuiltInCategories.StampTemplates.Name, "Stamps", "A3" }, hierarchy.Hierarchy.AsEnumerable().Select(c => c.Name));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
