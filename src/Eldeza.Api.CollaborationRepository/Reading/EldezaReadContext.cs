/*
 * Bundles repository read access and the DTO converters into the context an IEldezaReader
 * receives, and neither can be replaced afterwards.
 */
using Eldeza.Api.Model.Serialization;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Api.CollaborationRepository.Reading;

internal sealed class EldezaReadContext : IEldezaReadContext
{
	public EldezaReadContext(IRepositoryReadAccess readAccess, IDtoConvertersProvider dtoConverters)
	{
		// Null arguments throw here, so readers can use both properties without checking them.
		Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
		Guard.ThrowIf.Argument.IsNull(dtoConverters, nameof(dtoConverters));

		ReadAccess = readAccess;
		DtoConvertersProvider = dtoConverters;
	}

	public IRepositoryReadAccess ReadAccess { get; }

	public IDtoConvertersProvider DtoConvertersProvider { get; }
}
