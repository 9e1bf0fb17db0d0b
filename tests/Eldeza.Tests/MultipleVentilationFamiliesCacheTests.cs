/*
 * Tests that a product given two ventilation families is listed by the client repository's check
 * for products with more than one ventilation family. The test adds the product in a single
 * transaction on the project's repository and then polls the client repository for up to 20
 * seconds until the listing contains exactly one product. It then compares the listed name, and
 * the family names in sorted order, with the names that the family facade schema gives for the two
 * family types. The class is part of the PipelineTests collection, so xUnit does not run it in
 * parallel with the other tests in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Ventilation.CacheControllers: a product given two ventilation families in an open project is listed by the multiple ventilation families
/// controller in the client repository's data, under its name with both families' schema names.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class MultipleVentilationFamiliesCacheTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_with_two_ventilation_families_is_listed_with_both_family_names()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // TryExecuteTransaction must return true; otherwise the product was never stored.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var duct = access.NewNamedProduct("Duct", null);
            duct.AddFamilyOrThrow<ISystemEnterVentilationEquipment>();
            duct.AddFamilyOrThrow<ILinearVentilationEquipment>();
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);

        // Polling instead of a single read allows for the listing being updated some time after
        // the transaction. After 20 seconds SpinUntil returns false and the test fails.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsWithMultipleVentilationFamilies().IncorrectProducts.Count == 1, TimeSpan.FromSeconds(20)));

        var listed = client.GetProductsWithMultipleVentilationFamilies().IncorrectProducts.Values.Single();
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        Assert.Equal("Duct", listed.Name);
        // Both sides are sorted, so the order in which the families are listed does not matter.
        // The null-forgiving operator assumes the schema has a description for each family type.
        Assert.Equal(new[] { typeof(ISystemEnterVentilationEquipment), typeof(ILinearVentilationEquipment) }.Select(type => schema.GetPredefinedFamilyDescription(type)!.Name).Order(),
            listed.FamilyNames.Order());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
