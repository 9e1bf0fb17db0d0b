/*
 * Keeps a stamp part data channel in step with sheets that have tables in stamps. Subscribe asks
 * the router for sheets of documentation sets whose TablesInStamps is non-empty. On each change
 * the sheet's parts are recomputed and pushed, and parts that dropped out are cleared. A sheet
 * that stops matching has all its parts cleared. Batched instance property change events push
 * again only those parts already recorded for their sheet. One lock guards _partsBySheet and every
 * push or clear, because router callbacks and events may arrive on different threads.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Bim.Descriptions;
using Eldeza.CollectionsObjectPools;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Documentation.StampValueSources;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.Views;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

using Prisarix.Common.Guard;


namespace Eldeza.Bim.CacheControllers.Documentation;


[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentStampPartDataCacheController : IConcurrentRepositoryDescriptionRouterSubscriber,
	IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
{
	private readonly object _lock = new();
	/// <summary>
	/// Maps each tracked sheet to the parts last pushed for it. A sheet left with no parts is
	/// removed rather than stored with an empty set.
	/// </summary>
	private readonly Dictionary<ViewId, ConstantSet<StampPartId>> _partsBySheet = new();
	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentStampPartDataChannel _channel;
	private readonly IConcurrentStampValueSources _valueSources;


	public ConcurrentStampPartDataCacheController(IConcurrentRepository repository,
		IConcurrentStampPartDataChannel channel,
		IConcurrentStampValueSources valueSources,
		IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
	{
		ThrowIf.Argument.IsNull(repository);
		ThrowIf.Argument.IsNull(channel);
		ThrowIf.Argument.IsNull(valueSources);
		ThrowIf.Argument.IsNull(fieldIdProvider);
		_repository = repository;
		_channel = channel;
		_valueSources = valueSources;
		// Id of the stamp's Transformation field, read in PushPart to tell whether a part has a
		// non-default transformation.
		_transformationFieldId
			= fieldIdProvider.FromPredefinedFacade<IStamp, TransformationMatrix>(static stamp => stamp.Transformation);
	}


	public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
	{
		ThrowIf.Argument.IsNull(router);

		var chain = router.ForProducts<IDocumentationSetDescription>()
			.With(static selector => selector.SelectTopInstances<IDocumentationProjectInstanceWithNumberingDescription>())
			.SelectLightweight(static data => data.Item1)
			.ForViews<ISheetWithStampsDescription>()
			.WhereLightweight(static data => data.Item2.TablesInStamps.Count > 0);
		// Do handles added and changed sheets. OnDataStopSatisfying receives only the raw object
		// id, which is wrapped as a ViewId, when a sheet disappears or no longer has tables in
		// stamps.
		chain.Do(data => OnSheetChanged(data.Item2));
		chain.OnDataStopSatisfying((RepositoryObjectId id) => OnSheetGone(new(id)));
	}

	Task IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
		EventPack<InstancePropertyChangedEventArgs> pack)
	{
		ThrowIf.Argument.IsNull(pack);
		// The pooled set removes duplicates, so a part named by several messages in one pack is
		// pushed once. The set goes back to the pool when the handler is disposed.
		using var anyTypeHandler = HashSetPool<StampPartId>.Instance.GetHandler(out var partIds);
		foreach (var message in pack.ToReadOnly())
		{
			var id = message.EventArgs.FieldId.FamilyId;
			// Family ids that do not parse as stamp part ids are ignored.
			if (StampPartId.TryParse(id, out var partId)) partIds.Add(partId);
		}

		if (partIds.Count == 0) return Task.CompletedTask;
		lock (_lock)
		using (var readConnection = _repository.ReadConnection(false))
		{
			foreach (var partId in partIds)
			{
				// Skips parts whose sheet is not tracked or that are not in the sheet's current
				// set. Because of this, an event cannot re-push a part that ReplaceSheetParts has
				// already cleared.
				if (!_partsBySheet.TryGetValue(partId.ViewId, out var partIdsInSheet) ||
					!partIdsInSheet.Contains(partId)) continue;
				PushPart(readConnection, partId);
			}
		}
		return Task.CompletedTask;
	}

	private void OnSheetChanged(ISheetWithStampsDescription sheet)
	{
		var parts = StampPartId.OfSheet(sheet.Stamps, sheet.TablesInStamps, sheet.Id);
		lock (_lock)
		{
			// Every part is pushed before the stored set is replaced. The read connection is
			// closed before ReplaceSheetParts runs.
			using (var readConnection = _repository.ReadConnection(false)) foreach (var part in parts) PushPart(readConnection, part);
			ReplaceSheetParts(sheet.Id, parts);
		}
	}

	private void OnSheetGone(ViewId sheetId)
	{
		lock (_lock) ReplaceSheetParts(sheetId, ConstantSet<StampPartId>.Empty);
	}

	/// <summary>
	/// Clears from the channel every old part that is missing from the new set. For example, with
	/// old {A,B} and new {B,C}, only A is cleared and the entry becomes {B,C}. An empty set clears
	/// all old parts and removes the sheet.
	/// </summary>
	private void ReplaceSheetParts(ViewId sheetId, ConstantSet<StampPartId> parts)
	{
		if (_partsBySheet.TryGetValue(sheetId, out var oldParts))
		{
			foreach (var old in oldParts) if (!parts.Contains(old)) _channel.ClearData(old);
		}
		if (parts.Count == 0) _partsBySheet.Remove(sheetId);
		else _partsBySheet[sheetId] = parts;
	}

	/// <summary>
	/// If no predefined family exists for the part id, the part's channel data is cleared instead
	/// of pushed.
	/// </summary>
	private void PushPart(IRepositoryReadConnection readConnection, StampPartId partId)
	{
		if (!readConnection.TryGetPredefinedFamily(partId.ToFamilyId(), out var family))
		{
			_channel.ClearData(partId);
			return;
		}
		var facade = family.As<IStamp>();
		var texts = new StampSourceTexts(_valueSources.ReadTexts(facade));
		// True when the family's stored transformation property is not its default value.
		var hasTransformation = !family.GetProperty(_transformationFieldId).IsDefault;
		_channel.PushData(partId, facade, texts, hasTransformation);
	}
}
