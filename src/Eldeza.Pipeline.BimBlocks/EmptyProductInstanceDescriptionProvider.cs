using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.Pipeline;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Provides empty Product instance description
/// </summary>
public static class EmptyProductInstanceDescriptionProvider
{
    /// <summary>
    /// Tries to build empty provider for <typeparamref name="TDescription"/>. Can return false if <see cref="IProductInstanceDescription"/> has non optional member(s)
    /// </summary>
    /// <typeparam name="TDescription">No filter</typeparam>
    /// <param name="emptyProductInstanceDescriptionProvider">Resulting provider if case of success</param>
    /// <returns><see langword="true"/> if provider is correctly built, <see langword="false"/> if <typeparamref name="TDescription"/> has required members</returns>
    /// <exception cref="InvalidOperationException">Unknown <typeparamref name="TDescription"/></exception>
    public static bool TryCreate<TDescription>([MaybeNullWhen(false)] out ConcurrentEmptyProductInstanceDescriptionProvider<TDescription> emptyProductInstanceDescriptionProvider)
    where TDescription : class, IProductInstanceDescription
    {
        // The map is keyed by the exact description type, so only types with a generated entry are
        // accepted.
        if (!GeneratedDescriptionsMap<InstanceDescriptionInfo>.Map.TryGetValue(typeof(TDescription), out var descriptionInfo))
        {
            throw new InvalidOperationException($"Can't find the generated implementation of {typeof(TDescription)}, do you forget [{nameof(ProductDescriptionAttribute)}] or to reference the Eldeza.ProductDescriptions.Generation project?");
        }
        // Any member, optional or not, makes this return false, so only descriptions with no
        // members get a provider.
        if (descriptionInfo.Members.Count != 0)
        {
            emptyProductInstanceDescriptionProvider = null;
            return false;
        }
        // The creation function gets an empty argument array because the description has no
        // members to fill.
        emptyProductInstanceDescriptionProvider = new ConcurrentEmptyProductInstanceDescriptionProvider<TDescription>(id => (TDescription)descriptionInfo.CreationFunc(id, Array.Empty<object>()));
        return true;
    }
}

/// <summary>
/// Provides empty instance of <typeparamref name="TDescription"/>, the only member of optional member is the one overriden in <typeparamref name="TDescription"/>
/// </summary>
/// <remarks>No dependencies</remarks>
public sealed class ConcurrentEmptyProductInstanceDescriptionProvider<TDescription> : IConcurrentProductInstanceDescriptionProvider<TDescription>
where TDescription : class, IProductInstanceDescription
{
    /// <summary>
    /// Caches one description per product instance id, so repeated builds for an id return the same
    /// object.
    /// </summary>
    private readonly ConcurrentDictionary<ProductInstanceId, TDescription> _descriptions = new();
    private readonly Func<ProductInstanceId, TDescription> _creationFunc;

    /// <summary>
    /// Initiates the instance of <see cref="ConcurrentEmptyProductInstanceDescriptionProvider{TDescription}"/>
    /// </summary>
    public ConcurrentEmptyProductInstanceDescriptionProvider(Func<ProductInstanceId, TDescription> creationFunc)
    {
        Guard.ThrowIf.Argument.IsNull(creationFunc);

        _creationFunc = creationFunc;
    }

    /// <summary>
    /// Empty descriptions depend on no input, so nothing is ever invalidated.
    /// </summary>
    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<ProductInstanceId> invalidator)
    { }

    /// <summary>
    /// GetOrAdd may run the creation function more than once when threads race on a new id, but
    /// only one result is stored and returned to all of them; currentResult is ignored.
    /// </summary>
    public Optional<TDescription> BuildData(ProductInstanceId input, Optional<Optional<TDescription>> currentResult, IDependenciesEvaluator evaluator)
    => _descriptions.GetOrAdd(input, _creationFunc);

    public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
    { }
}
