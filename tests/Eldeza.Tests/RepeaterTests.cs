using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.Repeater;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 122's instance comparer, as the repeater provider gets it from an open project: an existing repeater is reused for an
/// instance only when its nested instance is of the same product. (A repeater itself cannot be made yet: README, 122.)
/// </summary>
public sealed class RepeaterTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Instances_of_one_product_match_for_a_repeater_and_instances_of_two_products_do_not()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var comparer = new Factory<IProductInstanceComparer>().Create(project);

        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var (fan, valve) = (access.NewNamedProduct("Fan", null), access.NewNamedProduct("Valve", null));
            fan.AddFamilyOrThrow<ISpaceGraphicModel>();
            valve.AddFamilyOrThrow<ISpaceGraphicModel>();
            var host = access.NewProduct();
            var (first, second, other) = (host.NewProductInstance(fan), host.NewProductInstance(fan), host.NewProductInstance(valve));

            Assert.True(comparer.AreProductInstancesEqual(first, second));
            Assert.False(comparer.AreProductInstancesEqual(first, other));
        }, TransactionDescription.AddingProduct));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
