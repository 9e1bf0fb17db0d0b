/*
 * Tries to find an initializer adapter for a family type; when it returns false, the adapter may
 * be null.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal interface IConcurrentPredefinedFamilyInitializerAdapterProvider
{
    bool TryProvide( Type family, [MaybeNullWhen( false )] out IPredefinedFamilyInitializerAdapter initializerAdapter );
}
