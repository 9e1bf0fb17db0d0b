/*
 * Drives a real project end to end. A transaction adds the product "Duct" with two ventilation
 * families, and the test polls the project's notification log until an ongoing message names the
 * product and both families. A second transaction then removes one family, and the test polls
 * until no such message remains. The PipelineTests collection makes xUnit run this class one test
 * at a time with the other classes in that collection. Dispose deletes the temporary data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Notification;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 274/207: a project's notifier shows an ongoing message while a product of the model has two ventilation families
/// (as Eldeza.Ventilation.CacheControllers's controller lists it in the client repository's data), and hides it through the message's cookie once the
/// product has one.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class NotificationNotifiersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_with_two_ventilation_families_is_shown_while_it_has_them_and_hidden_when_one_is_removed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The repository and log come from the project's lifetime, while the schema below comes
        // from the application's.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        // These are the two families' display names as the schema describes them. The ! asserts
        // that each type has a predefined description.
        var names = new[] { typeof(ISystemEnterVentilationEquipment), typeof(ILinearVentilationEquipment) }
            .Select(type => schema.GetPredefinedFamilyDescription(type)!.Name).ToArray();
        // Both ids are filled inside the first transaction so the second one can find the product
        // and the family to remove.
        ProductId duct = default;
        FamilyId linear = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Duct", null);
            product.AddFamilyOrThrow<ISystemEnterVentilationEquipment>();
            (duct, linear) = (product.Id, product.AddFamilyOrThrow<ILinearVentilationEquipment>().Id);
        }, TransactionDescription.AddingProduct));
        // A message matches only if it names the product and both families, so an unrelated
        // ongoing message cannot satisfy the poll.
        bool Shown() => log.OngoingMessages.Any(message => message.Message.Contains("Duct") && names.All(message.Message.Contains));

        // The notifier reacts asynchronously, so the test polls rather than checking once.
        await Poll.Until(Shown);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(duct, out var product));
            // TryRemoveFamily takes the family's untyped data object id, not the typed FamilyId.
            Assert.True(product.TryRemoveFamily(linear.AsUntyped().DataObjectId));
        }, TransactionDescription.Default));

        // Hiding happens through the message's cookie, which is also asynchronous, so the test
        // polls again.
        await Poll.Until(() => !Shown());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
