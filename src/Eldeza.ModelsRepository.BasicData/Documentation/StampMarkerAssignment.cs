using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Assigns the field of an owner object to a stamp template's marker number.
/// </summary>
public sealed record StampMarkerAssignment(int MarkerNumber, StampMarkerOwner Owner, DataValueFieldId FieldId);
