using System;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Stored form of a <see cref="StampMarkerAssignment"/>; the owner is kept as its data enum id.
/// </summary>
[Serializable]
public sealed class DtoStampMarkerAssignment
{
    public int MarkerNumber { get; init; }
    public int Owner { get; init; }
    public DtoDataValueFieldId? FieldId { get; init; }
}
