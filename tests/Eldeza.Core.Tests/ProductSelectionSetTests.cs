/*
 * Drives ConcurrentSelectedObjectsClient with a recording publisher and a data cache with no
 * entries. It checks what the client publishes when the same object is set twice and when the
 * client is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The selected objects client (Eldeza.ProductSelectionSet) the property page follows the selection through.
/// </summary>
public sealed class ProductSelectionSetTests
{
    [Fact]
    public async Task The_client_announces_a_new_selection_once_and_an_empty_one_when_released()
    {
        var publisher = new Publisher();
        var client = new ConcurrentSelectedObjectsClient(publisher, new NoData());
        var id = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

        // Setting the same id a second time publishes nothing more.
        await client.SetObjectToMonitorAsync(id);
        await client.SetObjectToMonitorAsync(id);
        // Disposal publishes an empty selection for the same consumer as before.
        await client.DisposeAsync();

        Assert.Equal(new[] { 1, 0 }, publisher.Published.Select(e => e.Count));
        Assert.Equal(publisher.Published[0].Consumer, publisher.Published[1].Consumer);
    }

    /// <summary>
    /// Records each event's consumer and selection count. The list overload throws, so any batched
    /// publish fails the test.
    /// </summary>
    private sealed class Publisher : IConcurrentEventPublisher
    {
        public List<(InstanceId Consumer, int Count)> Published { get; } = new();

        public void Publish(Type targetType, EventArgs args)
        {
            var changed = (SelectedObjectsChangedEventArgs)args;
            Published.Add((changed.DescriptionConsumerId, changed.SelectionSetTuples.Count));
        }

        public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList) => throw new NotSupportedException();
    }

    /// <summary>
    /// Has no entry for any instance.
    /// </summary>
    private sealed class NoData : IConcurrentDataCache<SelectedObjectsDescriptionData>
    {
        public Type DataId => typeof(SelectedObjectsDescriptionData);
        public bool ContainsDataEntry(InstanceId instanceId) => false;
        public IDataCacheEntry<SelectedObjectsDescriptionData>? GetCacheEntryOrNull(InstanceId instanceId) => null;
    }
}
