namespace Eldeza.ModelsRepository.DataCache.Documentation;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// A source value, that can be transferred into an editable text parameter of the defining stamp, represented on a drawing sheet.
/// </summary>
/// <param name="Owner">The kind of the entity whose data the value comes from.</param>
/// <param name="FieldId">The data field of that entity.</param>
/// <param name="Label">The human-readable text caption of the source value.</param>
public readonly record struct StampValueSource(
	StampMarkerOwner Owner,
	DataValueFieldId FieldId,
	string Label);
