using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

/// <summary>
/// One row of a stamp marker map: which data family and which concrete field
/// shall be used to resolve the placeholder carrying the given owner in the text.
/// </summary>
public sealed record StampMarkerMapEntry(
	FamilyId FamilyId,
	StampMarkerOwner Owner,
	DataValueFieldId FieldId);
