using System;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 021: the family facades snapshot the application lifetime keeps for the family pickers, and which families a picker allows.
/// </summary>
public sealed class FamiliesExplorerTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void The_snapshot_set_through_the_holder_is_what_the_provider_gives_until_reset()
    {
        using var application = new StartedApplication(_dataFolder);
        var provider = new Factory<IConcurrentActualFamilyFacadesDataProvider>().Create(application.Lifetime);
        var snapshot = new ActualFamilyFacadesData(ConstantDictionary<FamilyFacadeId, IFamilyFacadeData>.Empty);

        new Factory<IConcurrentActualFamilyFacadesDataHolder>().Create(application.Lifetime).SetData(snapshot);
        var set = provider.GetActualFamilyFacadesData();
        new Factory<IConcurrentActualFamilyFacadesDataHolder>().Create(application.Lifetime).ResetData();

        Assert.Same(snapshot, set);
        Assert.NotSame(snapshot, provider.GetActualFamilyFacadesData());
        Assert.Empty(provider.GetActualFamilyFacadesData().Values);
    }

    [Fact]
    public void A_filter_allows_only_the_families_added_to_its_builder()
    {
        var (added, other) = (new FamilyFacadeId(Guid.NewGuid()), new FamilyFacadeId(Guid.NewGuid()));
        var builder = new FamilyAllowabilityFilter.Builder();
        builder.AddFamily(added);

        var filter = builder.MoveToFilter();

        Assert.True(filter.IsFamilyAllowed(added));
        Assert.False(filter.IsFamilyAllowed(other));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
