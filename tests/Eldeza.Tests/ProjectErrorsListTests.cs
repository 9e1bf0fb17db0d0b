/*
 * Adds a product named Duct that carries two ventilation families and waits until the
 * application's notification log view model lists an error mentioning Duct. It then removes one
 * family in a second transaction and waits until the filtered list is empty. The log is resolved
 * from the application lifetime, not the project's.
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
using Eldeza.Notification.Gui.ViewModel;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 207/084: a project's error, as Eldeza.ProjectErrorsNotification's notifier shows it in the application's notification log, is listed by the
/// application's errors list (Eldeza.Notification.Gui's log view model, the application lifetime's singleton), and leaves the list once it
/// is mended in the model.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class ProjectErrorsListTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_with_two_ventilation_families_is_listed_as_an_error_until_one_family_is_removed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Resolved from the application lifetime rather than from the project's.
        var errors = new Factory<IConcurrentNotificationLogViewModel>().Create(application.Lifetime);
        ProductId duct = default;
        FamilyId linear = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Duct", null);
            product.AddFamilyOrThrow<ISystemEnterVentilationEquipment>();
            (duct, linear) = (product.Id, product.AddFamilyOrThrow<ILinearVentilationEquipment>().Id);
        }, TransactionDescription.AddingProduct));

        // Waits for an error-level message whose text contains the product's name.
        await Poll.Until(() => errors.FilteredMessages.Any(message => message.NotificationLevel == NotificationLevel.Error && message.Message.Contains("Duct")));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(duct, out var product));
            // The family is removed by its untyped id's data object id; a false result fails the
            // test.
            Assert.True(product.TryRemoveFamily(linear.AsUntyped().DataObjectId));
        }, TransactionDescription.Default));

        // Waits until the filtered list holds no message at all, of any level.
        await Poll.Until(() => errors.FilteredMessages.Count == 0);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
