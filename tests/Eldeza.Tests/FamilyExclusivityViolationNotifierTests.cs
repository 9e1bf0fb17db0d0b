using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Implementation.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.FamilyExclusivityViolationNotification: a project's family exclusivity violation notifier shows an ongoing message in the notification log for a product
/// that holds a single family more than once, as Eldeza.ModelsRepository.DataCache.Implementation's violation cache records it (the repository's own editing refuses
/// to add such a family twice, so the record is put in that cache), and hides it once the record is gone.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class FamilyExclusivityViolationNotifierTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_holding_a_single_family_twice_is_shown_in_the_notification_log_until_the_record_is_cleared()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        var enter = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime).GetPredefinedFamilyDescription(typeof(ISystemEnterVentilationEquipment))!;
        ProductId duct = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Duct", null);
            product.AddFamilyOrThrow<ISystemEnterVentilationEquipment>();
            duct = product.Id;
        }, TransactionDescription.AddingProduct));
        var products = new Factory<IConcurrentDataCache<IProductData>>().Create(project);
        await Poll.Until(() => products.TryGetCachedData(duct.AsUntyped(), out _));
        var violations = new Factory<IConcurrentDataCacheInternal<IProjectFamilyExclusivityViolationData>>().Create(project);
        var server = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        bool Shown() => log.OngoingMessages.Any(message => message.Message.Contains("Duct") && message.Message.Contains(enter.Name));

        var violation = new ProjectFamilyExclusivityViolationData(ConstantDictionary.Create((duct.AsUntyped(), ConstantSet.Create(enter.FacadeId))));

        // Eldeza.ModelsRepository.DataCache.Implementation's controller may put what it computes for the project over the record; the record is put again until shown.
        await Poll.Until(() =>
        {
            if (!Shown())
            {
                violations.PushData(server, violation);
            }

            return Shown();
        });
        violations.ClearData(server);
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
