/*
 * Resolves a repository object id to an ISystem: the product is found by the id's ModelId, then
 * asked for its predefined facade as an ISystem.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers;

internal static class ReadAccessExtensions
{
    public static bool TryGetSystem(
        this IRepositoryReadAccess readAccess,
        RepositoryObjectId repositoryObjectId,
        [MaybeNullWhen(false)] out ISystem system)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        system = default;
        // A missing product gives false, with system left at default.
        if (!readAccess.TryGetProduct(repositoryObjectId.ModelId, out var product))
            return false;

        return product.TryGetPredefinedFacade(out system);
    }
}
