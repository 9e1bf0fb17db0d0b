/*
 * Builds a pipeline in the application lifetime from stub blocks that answer from fixed tables.
 * The real top-instances-inside-instance provider sits on top of these stubs and is driven by one
 * non-pure block registered for a single instance. Once the pipeline is idle, the captured result
 * must list one context-bound copy of the nested instance for each prototype index. The second
 * test builds a selection from a dictionary that holds one family under the first predefined
 * facade. An absence member must select nothing and a full-content member must select something.
 * Selection derives from the provider base to reach SelectedFamilies, and Table adapts a delegate
 * to a calculation block with no invalidation or prefetch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Eldeza.Container.Implementation;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The blocks Eldeza.DescriptionRouters.PipelineImplementation's router pipeline hands the routers' top content selectors, in a pipeline of the application
/// lifetime built as Init builds it, and the presence rule its description providers select families by.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class DescriptionRoutersPipelineTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void An_instance_with_a_prototype_holds_each_copy_of_its_products_top_instances_in_its_context()
    {
        using var application = new StartedApplication(_dataFolder);
        var builder = new Factory<IPipelineBuilder>().Create(application.Lifetime);
        // The instance's product is a random id; nested lives in that product's model and is
        // listed under nestedProduct in the nested-instances table.
        var (product, instance) = (NewId(), new ProductInstanceId(NewId()));
        var nested = new RepositoryObjectId(product.ModelId, new ModelObjectId(Guid.NewGuid()));
        var nestedProduct = new ModelId(Guid.NewGuid());
        var products = Register<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(builder, _ => product);
        // Only the product's model has nested instances: for any other model the Where leaves the
        // array empty, which gives an empty dictionary.
        var nestedInstances = Register<IConcurrentNestedInstancesOfProductProvider, ModelId, NestedInstancesGroupedByProduct>(builder, model =>
            new(new[] { nestedProduct }.Where(_ => model.Equals(product.ModelId)).ToConstantDictionary(key => key, _ => new[] { nested }.ToConstantList())));
        var topOfProduct = Register<IConcurrentTopInstancesOfProductProvider, ModelId, ConstantList<RepositoryObjectId>>(builder, _ => ConstantList<RepositoryObjectId>.Empty);
        // The instance has a prototype count of two; every other instance gets null.
        var prototypes = Register<IConcurrentPrototypeCountProvider, ProductInstanceId, uint?>(builder, id => id == instance ? 2u : null);
        var top = builder.RegisterBlock<IConcurrentTopInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>(context =>
            new ConcurrentTopInstancesInsideInstanceProvider(context.DeclareDependency(products), context.DeclareDependency(nestedInstances),
                context.DeclareDependency(topOfProduct), context.DeclareDependency(prototypes), new InstancesAffectedByModelsProvider()));
        // Written when the non-pure block evaluates; it stays empty if the block never runs.
        IReadOnlyCollection<ProductInstanceId> result = [];
        // The non-pure block is registered with the instance as its only input, so building the
        // pipeline evaluates it and captures the provider's output for that instance.
        builder.RegisterNonPureBlock<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>(context =>
        {
            var dependency = context.DeclareDependency(top);
            return new Table<IConcurrentCalculationBlock<ProductInstanceId, None>, ProductInstanceId, None>((input, evaluator) => { result = evaluator.GetData(dependency, input); return None.Value; });
        }, new[] { instance });

        // The result is read only after the pipeline reports idle within ten seconds.
        Assert.True(builder.Build(application.Lifetime).WaitIdle(TimeSpan.FromSeconds(10)));

        // A count of two gives indices 0 and 1. Each copy keeps nested's model and object ids,
        // takes its index, and is bound to the instance's context id.
        Assert.Equal(new uint[] { 0, 1 }.Select(index => new ProductInstanceId(new RepositoryObjectId(nested.ModelId, nested.Id, index), instance.ToContextId())), result);
    }

    [Fact]
    public void A_description_gets_no_families_when_an_absence_member_finds_one_and_gets_them_for_a_full_content_member()
    {
        using var application = new StartedApplication(_dataFolder);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        // Any predefined facade serves; the dictionary puts one new family under that facade's id.
        var facade = schema.PredefinedFamilyDescriptions[0];
        var families = new FamiliesInElementDictionary(ImmutableDictionary.CreateRange(new[] { KeyValuePair.Create(facade.FacadeId,
            new FamiliesImmutableCollection(ImmutableHashSet.Create(new FamilyId(NewId()))) ) }));

        // A family of that facade is present, so the absence member selects nothing while the
        // full-content member selects it.
        Assert.False(Selection.Selects(families, new DescriptionMember(facade.FamilyType, PresenceType.Absence), schema));
        Assert.True(Selection.Selects(families, new DescriptionMember(facade.FamilyType, PresenceType.FullContent), schema));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// Registers a stub block that answers each input from build; the evaluator is ignored because
    /// these stubs declare no dependencies.
    /// </summary>
    private static IRegistration<TBlock, TInput, TOutput> Register<TBlock, TInput, TOutput>(IPipelineBuilder builder, Func<TInput, TOutput> build)
        where TBlock : IConcurrentCalculationBlock<TInput, TOutput> =>
        builder.RegisterBlock<TBlock, TInput, TOutput>(_ => new Table<TBlock, TInput, TOutput>((input, _) => build(input)));

    /// <summary>
    /// Reaches the description providers' family selection by their members' presence.
    /// </summary>
    private abstract class Selection : ConcurrentDescriptionProviderBase
    {
        /// <summary>
        /// Builds the selection for a single member and reports whether anything was selected; the
        /// selection is disposed after the check.
        /// </summary>
        public static bool Selects(FamiliesInElementDictionary families, DescriptionMember member, IConcurrentFamilyFacadeSchema schema)
        {
            using var selected = SelectedFamilies.Build(families, new[] { member }.ToConstantList(), schema);
            return !selected.IsNone();
        }
    }

    /// <summary>
    /// Data the test gives for each input; it never changes.
    /// </summary>
    private sealed class Table<TBlock, TInput, TOutput>(Func<TInput, IDependenciesEvaluator, TOutput> build) : IConcurrentCalculationBlock<TInput, TOutput>
    {
        /// <summary>
        /// Left empty because the test's data never changes, so no input is ever invalidated.
        /// </summary>
        public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator, IOutputInvalidator<TInput> invalidator)
        {
        }

        /// <summary>
        /// currentResult is ignored, and the data is rebuilt from the delegate on every call.
        /// </summary>
        public TOutput BuildData(TInput input, Optional<TOutput> currentResult, IDependenciesEvaluator evaluator) => build(input, evaluator);

        public void AskForPrefetch(TInput input, IPrefetcher prefetcher)
        {
        }
    }
}
