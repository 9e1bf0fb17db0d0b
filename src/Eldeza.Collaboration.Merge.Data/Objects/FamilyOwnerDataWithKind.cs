/*
 * Pairs a repository object's data with its family owner kind.
 */
namespace Eldeza.Collaboration.Merge.Data.Objects;

using Eldeza.ModelsRepository.BasicData;

public sealed record FamilyOwnerDataWithKind(FamilyOwnerKind Kind, IRepositoryObjectData Data);
