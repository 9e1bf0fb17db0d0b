/*
 * Maps each facade type to its predefined family initializer. On request, it wraps the initializer
 * in a PredefinedFamilyInitializerAdapter closed over that facade type and the initializer's
 * concrete type, created through reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies;


namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScopeAttribute(
    typeof (Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyInitializerAdapterProvider :
    IConcurrentPredefinedFamilyInitializerAdapterProvider
{
    public ConcurrentPredefinedFamilyInitializerAdapterProvider(
        IReadOnlyList<IPredefinedFamilyInitializer> familyInitializers)
    {
        Guard.ThrowIf.Argument.IsNull(familyInitializers, nameof(familyInitializers));

        // ToDictionary throws ArgumentException when two initializers report the same FacadeType,
        // so each facade type has at most one initializer.
        _familyInitializers = familyInitializers.ToDictionary(f => f.FacadeType,
            f => f);
    }

    private readonly IReadOnlyDictionary<Type, IPredefinedFamilyInitializer> _familyInitializers;

    public bool TryProvide(Type family, [MaybeNullWhen(false)] out IPredefinedFamilyInitializerAdapter initializerAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        initializerAdapter = null;

        if (!_familyInitializers.TryGetValue(family, out var initializer))
            return false;

        // The adapter's second type argument is the initializer's runtime type, not the interface,
        // so each concrete initializer gets its own closed adapter type.
        var adapterType = typeof(PredefinedFamilyInitializerAdapter<,>).MakeGenericType(family, initializer.GetType());

        // The initializer is passed as the single constructor argument of the closed adapter type.
        initializerAdapter = (IPredefinedFamilyInitializerAdapter) Activator.CreateInstance(adapterType, initializer)!;

        return initializerAdapter != null;
    }
}
