/*
 * Tries to create a facade of type T for a family; when it returns false, the facade may be null.
 */
using Eldeza.ModelsRepository.Families;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal interface IConcurrentFamilyFacadesCreator
{
    bool TryCreateFamilyFacade<T>( IReadOnlyFamily family, [MaybeNullWhen( false )] out T facade ) where T : class;
}
