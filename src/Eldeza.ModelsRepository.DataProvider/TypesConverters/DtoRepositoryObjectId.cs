/*
 * Serializable identifier of a repository object: model and object GUIDs plus an optional
 * generated number.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoRepositoryObjectId
{
	public Guid ModelId { get; init; }

	public Guid ObjectId { get; init; }

	public uint? GeneratedId { get; init; }
}
