/*
 * Runs the property page against a started application and an open project. The first test adds a
 * product with its Comment set to "Old" and publishes the product as the selection until the
 * project grid shows a Comment row. It then checks that the row reads "Old", writes "Supply fan"
 * through it and polls the model until the family's Comment holds the new value. The second test
 * builds the merged-objects properties controller by hand, with a properties order controller that
 * blocks its composition read. While the product's calculation is held there, the selection is
 * switched to nothing, and the test checks that the selected-objects cache ends with the empty
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.EventBroker;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProductSelectionSet;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The property page in an open project: a product selected as the project explorer selects it (its id published as
/// the selection) is described on the project's property grid by Eldeza.ModelsRepository.PropertyPage's holders from what Eldeza.ModelsRepository.DataCache.Implementation's property page
/// controller and the family description caches make of the model; a value edited on the grid is written to the
/// product's family by Eldeza.Editor.Basic.Reactors's handler.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class PropertyPageTests : IDisposable
{
    /// <summary>
    /// A fresh folder under the temp path for each test class instance; xUnit builds one instance
    /// per test, so the two tests never share project data, and Dispose removes the folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_selected_product_s_properties_are_shown_on_the_property_grid_and_an_edit_is_written_to_the_model()
    {
        // Both are disposed when the test ends, the project before the application, in reverse
        // order of declaration.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId productId = default;
        FamilyId familyId = default;
        // Setting Comment in the same transaction that adds the product gives the grid a known
        // value to show before the edit; the ids are copied out because the transaction runs in a
        // lambda.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Fan", null);
            var family = product.GetOrAddFamily<ISpecificationProject>();
            family.EditableFacade().SetProperty(f => f.Comment, "Old");
            (productId, familyId) = (product.Id, family.Id);
        }, TransactionDescription.AddingProduct));
        var grid = new Factory<IConcurrentProjectPropertyGridViewModel>().Create(project);

        // The explorer's tree, rebuilt for the new product, resets the selection when it ends its change session: the
        // product is selected again until the page shows it.
        var publisher = new Factory<IConcurrentEventPublisher>().Create(project);
        // MinValue makes the first poll publish at once, since any current time is more than 2 s
        // after it.
        var selectedAt = DateTime.MinValue;
        var comment = await Poll.Value(() =>
        {
            var shown = grid.ObjectDescription?.PropertyDescriptions.FirstOrDefault(p => p.DisplayName == "Comment");
            // While the Comment row is missing, the selection is published again at most once
            // every 2 s, so a reset after an earlier publish is overcome.
            if (shown is null && DateTime.UtcNow - selectedAt > TimeSpan.FromSeconds(2))
            {
                publisher.Publish(typeof(object), new SelectionSetChangedEventArgs(productId.AsUntyped(), this));
                selectedAt = DateTime.UtcNow;
            }

            // Null means the row is not shown yet; the description itself is handed back once it
            // is present.
            return shown;
        });
        // The value is read before the edit, so the assertion below checks that "Old" travelled
        // from the model to the grid rather than the value just set.
        var shown = comment.GetValue();
        comment.SetValue("Supply fan");

        Assert.Equal("Old", shown);
        Assert.Equal("Supply fan", await Poll.Value(() =>
        {
            string? value = null;
            // The transaction's result is not checked: a failed read leaves value null, and the
            // poll simply tries again.
            repository.TryExecuteTransaction(access => value = access.GetPredefinedFamily(familyId).AsPredefined<ISpecificationProject>().Facade().Comment,
                TransactionDescription.Default);
            return value == "Supply fan" ? value : null;
        }));
    }

    [Fact]
    public async Task A_selection_changed_while_the_previous_one_is_being_pushed_is_the_one_the_page_is_left_with()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId productId = default;
        Assert.True(repository.TryExecuteTransaction(access => productId = access.NewNamedProduct("Fan", null).Id,
            TransactionDescription.AddingProduct));
        // The controller is put together from the project's own services so that the properties
        // order controller can be swapped for the holding wrapper; the selected-objects cache is
        // kept to see what the controller leaves in it.
        var selected = new Factory<IConcurrentDataCacheInternal<SelectedObjectsDescriptionData>>().Create(project);
        using var order = new HeldPropertiesOrder(new Factory<IConcurrentPropertiesOrderDataController>().Create(project));
        // A random consumer id keys this controller's entry in the selected-objects cache, apart
        // from any other consumer in the project.
        var consumerId = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        using var controller = new ConcurrentMergedObjectsPropertiesController(consumerId, repository, selected, order,
            new Factory<IConcurrentDataCacheInternal<IFamilyDescriptionData>>().Create(project),
            new Factory<IConcurrentCustomPropertyInstanceValueSetterProvider>().Create(project),
            new Factory<IConcurrentPropertyRangeValidValuesProvider>().Create(project),
            new Factory<IConcurrentAdditionalPropertiesBuilder>().Create(project),
            new Factory<IConcurrentExceptionLogger>().Create(project));
        // One tuple holding the product's untyped id, against an empty set for nothing selected.
        IReadOnlySet<SelectionSetTuple> product = new HashSet<SelectionSetTuple> { new(ConstantSet.Create(productId.AsUntyped())) };
        IReadOnlySet<SelectionSetTuple> nothing = new HashSet<SelectionSetTuple>();
        // True only when this consumer has a cached entry and it lists exactly the given tuples.
        bool Holds(IReadOnlySet<SelectionSetTuple> selection) =>
            selected.TryGetCachedData(consumerId, out var data) && data.SelectionSetTuples.SetEquals(selection);

        // The product's calculation is held past its last cancellation check, where it reads the product's properties order.
        controller.SetObjectsToCalculate(product);
        // Waits until the product's calculation reaches the composition read, failing the test
        // after 30 s.
        Assert.True(order.Entered.Wait(TimeSpan.FromSeconds(30)));
        // The switch to nothing runs on another thread, so the test can still release the held
        // read if this call waits for the first calculation.
        var change = Task.Run(() => controller.SetObjectsToCalculate(nothing));
        // Gives the empty selection up to 2 s to appear before the release; the test goes on
        // either way, and only the final check decides.
        await Task.WhenAny(Poll.Whether(() => Holds(nothing)), Task.Delay(TimeSpan.FromSeconds(2)));
        // The held product calculation now finishes its order read and can deliver its result
        // after the switch.
        order.Release.Set();
        await change;

        // The product's late result must not replace the empty selection that was set after it.
        await Poll.Until(() => Holds(nothing));
    }

    public void Dispose()
    {
        // A test that failed before the folder was made leaves nothing to delete.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The project's properties order controller, holding a composition's read until released.
    /// </summary>
    private sealed class HeldPropertiesOrder(IConcurrentPropertiesOrderDataController inner) : IConcurrentPropertiesOrderDataController, IDisposable
    {
        /// <summary>
        /// Set when a composition read starts, so the test knows the calculation has got that far.
        /// </summary>
        public ManualResetEventSlim Entered { get; } = new();
        public ManualResetEventSlim Release { get; } = new();

        /// <summary>
        /// Product synchronisation and family reads go straight to the project's controller; only
        /// composition reads are held.
        /// </summary>
        public void SynchronizeCacheForProducts(ReadOnlySet<ModelId> productIds) => inner.SynchronizeCacheForProducts(productIds);

        public bool TryGetOrAdd(IReadOnlyFamilyComposition familyComposition,
            [MaybeNullWhen(false)] out IDataCacheEntry<IPropertiesOrderData> orderEntry)
        {
            Entered.Set();
            // The 30 s timeout lets the read go on even if the test never releases it.
            Release.Wait(TimeSpan.FromSeconds(30));
            return inner.TryGetOrAdd(familyComposition, out orderEntry);
        }

        public IDataCacheEntry<IPropertiesOrderData> GetOrAdd(IReadOnlyFamily family) => inner.GetOrAdd(family);

        /// <summary>
        /// Declared before the controller in the test, the wrapper is disposed after it, so both
        /// events outlive the controller's disposal.
        /// </summary>
        public void Dispose()
        {
            Entered.Dispose();
            Release.Dispose();
        }
    }
}
