/*
 * Builds pipelines on the application lifetime in which Table blocks serve fixed or
 * test-controlled data, in place of upstream providers. The block under test declares dependencies
 * on those Tables. A non-pure sink block, evaluated for listed inputs, stores what it reads into a
 * test local. Build starts a controller and WaitIdle waits until evaluation finishes.
 * NotifyExternalBlockChanged asks the given blocks which inputs changed, through each Table's
 * Changed, and recomputes what depends on them. Two short tests at the end check TinyHashSet
 * removal and FamiliesInElementDictionary equality.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Pipeline.BimBlocks's families-of-an-instance block in a pipeline of the application lifetime built as Init builds it,
/// on the product, product families and attached families the pipeline hands it, and its product-of-an-instance block on the
/// repository events the pipeline hands it.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class PipelineBimBlocksTests : IDisposable
{
    /// <summary>
    /// The data folder is unique per test instance and deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// One facade is shared by the product and the attached families, and one is attached only. The
    /// result is expected to take the product's family for the shared facade and the attached
    /// family for the other.
    /// </summary>
    [Fact]
    public void An_instance_gets_its_products_families_and_its_attached_ones_the_product_winning_a_shared_facade()
    {
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var (shared, attachedOnly) = (new FamilyFacadeId(Guid.NewGuid()), new FamilyFacadeId(Guid.NewGuid()));
        var (product, instance) = (NewId(), new ProductInstanceId(NewId()));
        var (productFamily, attachedFamily, otherAttached) = (new FamilyId(NewId()), new FamilyId(NewId()), new FamilyId(NewId()));
        // Every instance resolves to the same product, and every product has the one shared
        // family.
        var products = builder.RegisterBlock<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(
            _ => new Table<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(_ => product));
        var productFamilies = builder.RegisterBlock<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(
            _ => new Table<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(_ => Families((shared, productFamily))));
        var attached = builder.RegisterBlock<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(
            _ => new Table<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(_ => Families((shared, attachedFamily), (attachedOnly, otherAttached))));
        // The block under test combines product families, attached families and the instance's
        // product, with a journal of its own.
        var families = builder.RegisterBlock<IConcurrentFamiliesForProductInstanceProvider, ProductInstanceId, FamiliesInElementDictionary>(context => new ConcurrentFamiliesForProductInstanceProvider(
            context.DeclareDependency(productFamilies), context.DeclareDependency(attached), context.DeclareDependency(products), new ProductInstanceFamiliesChangesJournal()));
        // The sink lambda writes here, so the assertions read the last evaluated value after
        // WaitIdle.
        FamiliesInElementDictionary result = default;
        // As a non-pure block over the listed inputs, the sink is evaluated for the one instance
        // once the pipeline starts.
        builder.RegisterNonPureBlock<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>(context =>
        {
            var dependency = context.DeclareDependency(families);
            return new Table<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>((input, evaluator) => { result = evaluator.GetData(dependency, input); return None.Value; });
        }, new[] { instance });

        // Build starts evaluation, and WaitIdle returns false if the pipeline is still busy after
        // 10 seconds.
        Assert.True(builder.Build(application.Lifetime).WaitIdle(TimeSpan.FromSeconds(10)));

        // For the shared facade the product's family is kept and the attached one dropped.
        Assert.Equal(productFamily.DataObjectId, result[shared].Single().DataObjectId);
        Assert.Equal(otherAttached.DataObjectId, result[attachedOnly].Single().DataObjectId);
    }

    [Fact]
    public void An_instance_gets_the_families_of_its_product_once_it_resolves_and_of_the_product_it_changes_to()
    {
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var (facade, instance) = (new FamilyFacadeId(Guid.NewGuid()), new ProductInstanceId(NewId()));
        var (first, second) = (NewId(), NewId());
        // The keys are ModelIds because the product-families block takes the product's ModelId as
        // input.
        var familyOf = new[] { first, second }.ToDictionary(product => product.ModelId, _ => new FamilyId(NewId()));
        // The Table lambda captures this variable, so reassigning it later changes what the block
        // returns. Until then the instance has no product.
        var product = Optional<RepositoryObjectId>.None;
        var products = builder.RegisterBlock<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(
            _ => new Table<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(_ => product) { Changed = _ => new[] { instance.DataObjectId } });
        var productFamilies = builder.RegisterBlock<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(
            _ => new Table<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(model => Families((facade, familyOf[model]))));
        var attached = builder.RegisterBlock<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(
            _ => new Table<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection>>(_ => Families()));
        var families = builder.RegisterBlock<IConcurrentFamiliesForProductInstanceProvider, ProductInstanceId, FamiliesInElementDictionary>(context => new ConcurrentFamiliesForProductInstanceProvider(
            context.DeclareDependency(productFamilies), context.DeclareDependency(attached), context.DeclareDependency(products), new ProductInstanceFamiliesChangesJournal()));
        FamiliesInElementDictionary result = default;
        builder.RegisterNonPureBlock<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>(context =>
        {
            var dependency = context.DeclareDependency(families);
            // Changed forwards the inputs that changed in the dependency, so the sink recomputes
            // after each notification.
            return new Table<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>((input, evaluator) => { result = evaluator.GetData(dependency, input); return None.Value; })
                { Changed = provider => provider.GetChangedInputs(dependency) };
        }, new[] { instance });
        var controller = builder.Build(application.Lifetime);
        Assert.True(controller.WaitIdle(TimeSpan.FromSeconds(10)));
        // With no product and no attached families, the instance has no families at all.
        Assert.Empty(result);

        // Each pass sets a new product, tells the controller the products block changed, and waits
        // for recomputation.
        foreach (var next in new[] { first, second })
        {
            product = new Optional<RepositoryObjectId>(next);
            controller.NotifyExternalBlockChanged(new[] { products });
            Assert.True(controller.WaitIdle(TimeSpan.FromSeconds(10)));

            // Only the current product's family is expected, so the first product's family must be
            // replaced, not kept.
            Assert.Equal(familyOf[next.ModelId].DataObjectId, result[facade].Single().DataObjectId);
        }
    }

    [Fact]
    public async Task A_product_set_on_an_instance_by_a_repository_event_reaches_the_blocks_reading_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var (product, instance) = (NewId(), NewId());
        // The test writes events straight into this provider and then notifies the pipeline.
        var lastEvents = new ConcurrentRepoLastEventsProvider();
        // A lightweight block, registered the same way as the others but through
        // RegisterLightWeightBlock.
        var events = builder.RegisterLightWeightBlock<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>>(_ => lastEvents);
        var products = builder.RegisterLightWeightBlock<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(
            context => new ConcurrentProductOfInstanceProvider(context.DeclareDependency(events), repository));
        var result = Optional<RepositoryObjectId>.None;
        builder.RegisterNonPureBlock<IConcurrentCalculationBlock<RepositoryObjectId, None>, RepositoryObjectId, None>(context =>
        {
            var dependency = context.DeclareDependency(products);
            return new Table<IConcurrentCalculationBlock<RepositoryObjectId, None>, RepositoryObjectId, None>((input, evaluator) => { result = evaluator.GetData(dependency, input); return None.Value; })
                { Changed = provider => provider.GetChangedInputs(dependency) };
        }, new[] { instance });
        var controller = builder.Build(application.Lifetime);
        Assert.True(controller.WaitIdle(TimeSpan.FromSeconds(10)));
        // No event has named the instance's product yet.
        Assert.False(result.HasValue);

        // The event sets the Product reference field of the instance to the product id.
        lastEvents.SetNewEvents(new[] { new RepositoryEvent(new SingleReferenceFieldSetEventArgs(instance, ProductInstanceDataFieldIds.Product, product, null!), typeof(IProductInstance)) });
        controller.NotifyExternalBlockChanged(new[] { events });
        Assert.True(controller.WaitIdle(TimeSpan.FromSeconds(10)));

        // The product arrives only through the event and the notification of the events block.
        Assert.Equal(product, result.Value);
    }

    [Fact]
    public async Task An_instance_attached_by_its_data_is_detached_once_its_product_gains_a_type_level_family()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The attacher needs this project-scoped storage for pending attach and detach changes.
        var attachingFactory = new Factory<IConcurrentSingleAttachingFamilyPendingChangesStorageFactory>().Create(project);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        var (product, instance) = (NewId(), new ProductInstanceId(NewId()));
        // The product starts with no family of the single facade, and the families Table captures
        // this variable.
        IReadOnlyCollection<FamilyId> productFamilies = Array.Empty<FamilyId>();
        // The data block gives a value for every instance, so the instance qualifies for attaching
        // by its data.
        var data = builder.RegisterBlock<IConcurrentCalculationBlock<ProductInstanceId, Optional<None>>, ProductInstanceId, Optional<None>>(
            _ => new Table<IConcurrentCalculationBlock<ProductInstanceId, Optional<None>>, ProductInstanceId, Optional<None>>(_ => new Optional<None>(None.Value)));
        // On a change, the families block reports the product's ModelId.
        var families = builder.RegisterBlock<IConcurrentProductFamilyIdsProvider<ISingleFamilyFacade>, ModelId, IReadOnlyCollection<FamilyId>>(
            _ => new Table<IConcurrentProductFamilyIdsProvider<ISingleFamilyFacade>, ModelId, IReadOnlyCollection<FamilyId>>(_ => productFamilies) { Changed = _ => new[] { product.ModelId } });
        var instances = builder.RegisterBlock<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>>(
            _ => new Table<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>>(_ => new HashSet<ProductInstanceId> { instance }));
        var products = builder.RegisterBlock<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(
            _ => new Table<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(_ => product));
        // The data dependency is declared as taggable, unlike the others. The callback passed here
        // does nothing.
        var attacher = builder.RegisterBlock<IConcurrentFamilyAttacher<None, ISingleFamilyFacade>, ProductInstanceId, IAttachableFamilyProcessingContext>(context => new ConcurrentFamilyAttacher<None, ISingleFamilyFacade>(
            context.DeclareTaggableDependency(data), context.DeclareDependency(families), context.DeclareDependency(instances), context.DeclareDependency(products), (_, _) => { }, attachingFactory));
        IAttachableFamilyProcessingContext? result = null;
        builder.RegisterNonPureBlock<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>(context =>
        {
            var dependency = context.DeclareDependency(attacher);
            return new Table<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>((input, evaluator) => { result = evaluator.GetData(dependency, input); return None.Value; })
                { Changed = provider => provider.GetChangedInputs(dependency) };
        }, new[] { instance });
        var controller = builder.Build(application.Lifetime);
        Assert.True(controller.WaitIdle(TimeSpan.FromSeconds(10)));
        // With no product-level family, the instance gets an attach context.
        Assert.IsAssignableFrom<IAttachFamilyProcessingContext<ISingleFamilyFacade>>(result);

        // Giving the product one family and notifying its block should switch the instance to a
        // detach context.
        productFamilies = new[] { new FamilyId(NewId()) };
        controller.NotifyExternalBlockChanged(new[] { families });
        Assert.True(controller.WaitIdle(TimeSpan.FromSeconds(10)));

        Assert.IsAssignableFrom<IDetachFamilyProcessingContext<ISingleFamilyFacade>>(result);
    }

    [Fact]
    public void A_tiny_set_that_grew_from_an_empty_set_removes_its_only_element()
    {
        // The set starts from an empty HashSet and then grows by one element.
        var set = new TinyHashSet<int>(new HashSet<int>());
        set.Add(1);

        Assert.True(set.Remove(1));
        Assert.Empty(set);
    }

    [Fact]
    public void Families_dictionaries_holding_the_same_pairs_are_equal_and_hash_alike()
    {
        var pairs = Families((new FamilyFacadeId(Guid.NewGuid()), new FamilyId(NewId())));
        var (first, second) = (new FamiliesInElementDictionary(pairs), new FamiliesInElementDictionary(pairs));

        // Two dictionaries built from the same pairs must be equal and share a hash code.
        Assert.Equal(first, second);
        Assert.Equal(first.GetHashCode(), second.GetHashCode());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Both parts are fresh GUIDs, so every id differs from every other one in these tests.
    /// </summary>
    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// Each facade maps to a set holding one family. ToImmutableDictionary throws if two entries
    /// name the same facade.
    /// </summary>
    private static ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> Families(params (FamilyFacadeId Facade, FamilyId Family)[] families) =>
        families.ToImmutableDictionary(entry => entry.Facade, entry => new FamiliesImmutableCollection(ImmutableHashSet.Create(entry.Family)));

    /// <summary>
    /// Data the test gives for each input; it changes only for the inputs the test reports changed.
    /// </summary>
    private sealed class Table<TBlock, TInput, TOutput>(Func<TInput, IDependenciesEvaluator, TOutput> build) : IConcurrentCalculationBlock<TInput, TOutput>
    {
        /// <summary>
        /// This overload adapts a data function that needs no evaluator.
        /// </summary>
        public Table(Func<TInput, TOutput> build) : this((input, _) => build(input))
        {
        }

        /// <summary>
        /// The inputs reported changed on an invalidation; none unless the test says.
        /// </summary>
        public Func<IChangedInputsProvider, IEnumerable<TInput>> Changed { get; init; } = _ => Array.Empty<TInput>();

        /// <summary>
        /// Only the inputs that Changed reports are invalidated, so by default nothing recomputes.
        /// </summary>
        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
            => invalidator.InvalidateOutputs(Changed(changedInputsProvider));

        /// <summary>
        /// The current result is ignored, so every build calls the test function again.
        /// </summary>
        public TOutput BuildData(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator) => build(input, evaluator);

        /// <summary>
        /// Nothing is prefetched.
        /// </summary>
        public void AskForPrefetch(TInput input, IPrefetcher prefetcher)
        {
        }
    }
}
