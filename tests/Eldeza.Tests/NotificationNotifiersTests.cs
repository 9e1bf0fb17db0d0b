using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 274/207: a project's notifier shows an ongoing message while the client repository's data holds an incorrect
/// product, and hides it through the message's cookie once the data no longer does.
/// </summary>
public sealed class NotificationNotifiersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_with_two_ventilation_families_is_shown_while_cached_and_hidden_when_it_is_gone()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        var cache = new Factory<IConcurrentDataCacheInternal<IProductsWithMultipleVentilationFamiliesData>>().Create(project);
        var log = new Factory<IConcurrentNotificationLog>().Create(project);

        Assert.True(SpinWait.SpinUntil(() => cache.GetOrAddDataCacheEntry(repositoryId).TryGetData(out _), TimeSpan.FromSeconds(20)));
        var entry = cache.PushData(repositoryId, new ProductsWithMultipleVentilationFamiliesData(new Dictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies>
        {
            [new RepositoryObjectId(ModelId.Null, new ModelObjectId(Guid.NewGuid()))] = new("Duct", ["A", "B"]),
        }));
        bool Shown() => log.OngoingMessages.Any(message => message.Message.Contains("A, B") && message.Message.Contains("Duct"));
        await Until(Shown);

        cache.UpdateData(entry, new ProductsWithMultipleVentilationFamiliesData(new Dictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies>()));
        await Until(() => !Shown());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
        {
            await Task.Delay(50);
        }

        Assert.True(condition());
    }
}
