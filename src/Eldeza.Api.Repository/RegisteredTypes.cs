/*
 * Supplies one shared types provider, built on first read of Provider: Create fills it through
 * CreateProvider and throws if that left it null.
 */
using System;
using Eldeza.Core.Container;

namespace Eldeza.Api.Repository;

/// <summary>
/// Реестр типов: экземпляр <see cref="Eldeza.Core.Container.IEldezaTypesProvider" />.
/// </summary>
internal static class RegisteredTypes
{
    /// <summary>
    /// Провайдер зарегистрированных типов.
    /// </summary>
    public static IEldezaTypesProvider Provider => LazyProvider.Value;

    /// <summary>
    /// With a factory and default settings, Lazy runs Create at most once even under concurrent
    /// first reads, and any exception it throws is cached and rethrown on later reads.
    /// </summary>
    private static readonly Lazy<IEldezaTypesProvider> LazyProvider = new(Create);

    private static void CreateProvider(ref IEldezaTypesProvider provider)
    {
        provider = new RegisteredTypesProvider();
    }

    private static IEldezaTypesProvider Create()
    {
        IEldezaTypesProvider provider = null;
        CreateProvider(ref provider);
        if (provider is null)
            throw new InvalidOperationException("Провайдер типов не собран: RegisteredTypesProviderGenerator не отработал. Проверь, что Eldeza.DeliveryGuards подключён к проекту анализатором, а AssemblyInfo.cs объявляет голову реестра.");

        return provider;
    }
}
