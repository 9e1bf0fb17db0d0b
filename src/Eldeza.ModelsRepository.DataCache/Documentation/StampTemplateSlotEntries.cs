namespace Eldeza.ModelsRepository.DataCache.Documentation;

using Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Cache entries of a stamp template marked as a slot and of its marker map.
/// </summary>
/// <param name="Template">The stamp template, to which the standard publication template shall be bound if the need arises.</param>
/// <param name="MarkerMap">The stamp markers map, explaining what entity each marker means and which field is thus to be used.</param>
public sealed record StampTemplateSlotEntries(
	IDataCacheEntry<TableTemplate> Template,
	IDataCacheEntry<StampMarkerMap> MarkerMap);
