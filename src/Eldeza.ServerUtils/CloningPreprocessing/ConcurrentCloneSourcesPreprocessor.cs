/*
 * Turns a multi-object clone request into the final objects and instance values to clone.
 * Preprocess first expands the requested sources breadth-first, asking ProvideAdditionalSources
 * for each dequeued source's extra sources and instance values and recording what each extra
 * source depends on. It then walks the resulting dependency graph depth-first, so each object goes
 * to ValidateObject only after the in-graph objects it depends on, and it throws on a cycle.
 * Cloneable objects and instance values are collected from the graph only after validation has
 * finished.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Cloning;
using Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;
using Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;
using Eldeza.EventBroker;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentCloneSourcesPreprocessor : IConcurrentCloneSourcesPreprocessor
{
    /// <summary>
    /// Additional-source providers, keyed by the data type id each provider reports in
    /// SourceDataTypeId.
    /// </summary>
    private readonly ConstantDictionary<DataTypeId, IConcurrentAdditionalCloneDataProvider> _additionalSources;
    private readonly IConcurrentEventPublisher _eventPublisher;
    /// <summary>
    /// Validators keyed the same way, for example the predefined-family and product-instance
    /// validators, each under its own SourceDataTypeId.
    /// </summary>
    private readonly ConstantDictionary<DataTypeId, IConcurrentCloneSourceValidator> _validators;

    public ConcurrentCloneSourcesPreprocessor(IEnumerable<IConcurrentAdditionalCloneDataProvider> additionalSourcesProviders,
        IEnumerable<IConcurrentCloneSourceValidator> validators,
        IConcurrentEventPublisher eventPublisher)
    {
        ThrowIf.Argument.IsNull(additionalSourcesProviders);
        ThrowIf.Argument.IsNull(validators);
        ThrowIf.Argument.IsNull(eventPublisher);

        _additionalSources = additionalSourcesProviders.ToConstantDictionary(p => p.SourceDataTypeId);
        _validators = validators.ToConstantDictionary(v => v.SourceDataTypeId);
        _eventPublisher = eventPublisher;
    }

    public ClonePreprocessingResult Preprocess(CloningMultipleObjectsData cloningData, IRepositoryReadAccess connection)
    {
        ThrowIf.Argument.IsNull(connection);

        // The graph must be complete first, because validation and both collection calls read the
        // finished, constant graph.
        var dependencyGraph = BuildDependencyGraph(cloningData, connection);
        // Throws InvalidOperationException here if the dependencies form a cycle, so no result is
        // built for a cyclic request.
        ValidateInTopologicalOrder(dependencyGraph, cloningData.DestinationProduct.AsReadOnly(), cloningData.ViewsCloningContext, connection);
        var sourcesToClone = dependencyGraph.CollectCloneableObjects();
        var instanceValuesToClone = dependencyGraph.CollectCloneableInstanceValues();

        return new ClonePreprocessingResult(sourcesToClone, instanceValuesToClone);
    }

    private CloneDependencyGraph BuildDependencyGraph(CloningMultipleObjectsData cloningData, IRepositoryReadAccess connection)
    {
        // Keyed by repository object, so a source that is requested twice or reached from several
        // parents shares one context.
        var dependencyGraph =
            ConstantDictionary.CreateBuilder<IReadOnlyRepositoryObject, CloneableObjectContext>(cloningData.CloneSources.Count);
        var instanceValues = ConstantList.CreateBuilder<InstanceValuesToCloneWithDependency>(0);
        // Holds the sources whose additional sources have not been requested yet. An object is
        // enqueued only when its context is first created, so each object is expanded once and the
        // loop ends even if sources refer to each other.
        var sourcesQueue = new Queue<CloneSourceWithTransformation>(cloningData.CloneSources.Count);

        foreach (var cloneSource in cloningData.CloneSources)
        {
            // A duplicate in CloneSources reuses the existing context, passes its transformation
            // to ValidateTransformation, and is not enqueued again.
            if (dependencyGraph.TryAddCloneableObjectContext(cloneSource, out _))
                sourcesQueue.Enqueue(cloneSource);
        }

        // Expansion is breadth-first. For example, if A yields B and B yields C, then B is
        // appended while A is expanded and C while B is, and the graph ends up with A, B and C.
        while (sourcesQueue.TryDequeue(out var currentSource))
        {
            var (additionalSources, additionalInstanceValues) =
                ProvideAdditionalSources(currentSource, cloningData.ViewsCloningContext, connection);

            foreach (var additionalSource in additionalSources)
            {
                if (dependencyGraph.TryAddCloneableObjectContext(additionalSource.Source, out var context))
                    sourcesQueue.Enqueue(additionalSource.Source);

                // This runs for new and existing contexts alike, so an object reached from two
                // parents collects both dependencies. A null dependency marks the object as
                // independent instead.
                if (additionalSource.CloneDependency is null)
                    context.MarkAsIndependent();
                else
                    context.AddDependency(additionalSource.CloneDependency);
            }

            // Instance values are not graph nodes; they are kept in a flat list, each with the
            // object it depends on.
            foreach (var additionalValues in additionalInstanceValues)
            {
                instanceValues.Add(new InstanceValuesToCloneWithDependency(additionalValues.InstanceValuesToClone,
                    additionalValues.CloneDependency));
            }
        }

        // Both builders become constant collections, so the graph cannot change during validation.
        return new CloneDependencyGraph(dependencyGraph.MoveToConstant(), instanceValues.MoveToConstant());
    }

    private void ValidateInTopologicalOrder(CloneDependencyGraph dependencyGraph, IReadOnlyProduct destinationProduct,
        ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
        // Holds the objects whose traversal has started. The set is shared by all roots, so each
        // object is validated once.
        var visited = new HashSet<IReadOnlyRepositoryObject>();
        // Holds the objects that have been entered but not yet validated. Meeting one of them
        // again on a pending entry means there is a dependency cycle.
        var processing = new HashSet<IReadOnlyRepositoryObject>();
        // Each entry pairs an object with a flag telling whether its dependencies are already
        // pushed; true marks the post-order step that validates it.
        var stack = new Stack<(CloneableObjectContext Context, bool DependenciesVisited)>();

        // Every graph object is tried as a root; objects already reached from an earlier root are
        // skipped.
        foreach (var cloneableObject in dependencyGraph.GetCloneableObjects())
        {
            if (!visited.Contains(cloneableObject.SourceToClone))
                ValidateInTopologicalOrder(cloneableObject, dependencyGraph, stack, visited, processing,
                    destinationProduct, viewsCloningContext, connection);
        }
    }

    private void ValidateInTopologicalOrder(CloneableObjectContext targetCloneableObject, CloneDependencyGraph dependencyGraph,
        Stack<(CloneableObjectContext Context, bool DependenciesVisited)> stack,
        HashSet<IReadOnlyRepositoryObject> visited, HashSet<IReadOnlyRepositoryObject> processing,
        IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext, IRepositoryReadAccess connection)
    {
        // Example where A depends on B: popping (A,false) pushes (A,true) and then (B,false), so B
        // is validated first and A after it. If B also depended on A, popping the second (A,false)
        // would find A still in processing and throw.
        stack.Push((targetCloneableObject, false));

        while (stack.Count > 0)
        {
            var (context, dependenciesVisited) = stack.Pop();

            // Every in-graph dependency pushed above this entry has been validated by now, so this
            // object can be validated.
            if (dependenciesVisited)
            {
                processing.Remove(context.SourceToClone);
                ValidateObject(context, dependencyGraph, destinationProduct, viewCloningContext, connection);
                continue;
            }

            if (processing.Contains(context.SourceToClone))
                throw new InvalidOperationException($"Cyclic dependency detected: {context}");

            // Visited and no longer processing means the object was already validated through
            // another parent or root.
            if (!visited.Add(context.SourceToClone))
                continue;

            processing.Add(context.SourceToClone);
            // Pushed before the dependencies so that it pops after all of them.
            stack.Push((context, true));

            foreach (var dependency in context.Dependencies)
            {
                // Dependencies that are not objects in this graph are skipped and are not
                // validated here.
                if (dependencyGraph.TryGetCloneableObject(dependency, out var dependencyContext))
                    stack.Push((dependencyContext, false));
            }
        }
    }
}
