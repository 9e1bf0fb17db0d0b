/*
 * Pairs a repository object to clone with the transformation to apply to it. Insertion details
 * default to empty unless set by an initializer.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Cloning;

internal sealed record CloneSource(
	IReadOnlyRepositoryObject RepositoryObject,
	TransformationMatrix TransformBy)
{
	public InsertionDetails Details { get; init; } = InsertionDetails.Empty;
}
