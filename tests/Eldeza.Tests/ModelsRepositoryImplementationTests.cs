/*
 * Each test instance runs on one StartedApplication that registers OpenProjectRepository in
 * project lifetimes. A project built through the project manager therefore records its repository
 * by file path, and a test fetches it with Of. The project tests create, close and reopen projects
 * through the manager. The lower-level tests go around it: they build the data provider from the
 * data-provider lifetime with the one-type FanSchema, connect with RepositoryConnection and write
 * raw models. Dispose disposes the application first and then deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Implementation's repository in projects that Eldeza.Project's project manager creates, closes and opens on the application lifetime built
/// as Init builds it; its connections and transactions on the project's data provider (Eldeza.ModelsRepository.CollaborationDataProvider) from the data-provider
/// lifetime: a write connection commits when it is released, and the transactions executor rolls a failing
/// transaction back.
/// </summary>
public sealed class ModelsRepositoryImplementationTests : IDisposable
{
    /// <summary>
    /// Fan is the only data type FanSchema knows, and Label is its only field.
    /// </summary>
    private static readonly DataTypeId Fan = new("Fan");
    private static readonly DataValueFieldId Label = new("Label");
    private static readonly TransactionInfo AddingProduct = new(TransactionDescription.AddingProduct, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StartedApplication _application;

    public ModelsRepositoryImplementationTests()
    {
        // The registration is passed in so that the application's project lifetimes include
        // OpenProjectRepository.
        _application = new StartedApplication(_dataFolder, OpenProjectRepository.Registration);
        // The folder exists before any test creates a project in it.
        Directory.CreateDirectory(_dataFolder);
    }

    [Fact]
    public async Task A_product_written_into_a_new_project_s_repository_is_read_back_when_the_project_is_opened_again()
    {
        var projectManager = _application.Services.ProjectManager;
        var newProject = new ProjectConfiguration(false, _dataFolder, "Project2");
        // false with NewAsync creates a new Project2 in the data folder.
        Assert.True((await projectManager.NewAsync(newProject)).IsSuccess);
        var product = default(ProductId);
        // The product's id is kept so it can be looked up after the project is reopened.
        Assert.True(OpenProjectRepository.Of(newProject).TryExecuteTransaction(access => product = access.NewProduct().Id, AddingProduct));
        Assert.True((await projectManager.CloseAsync()).IsSuccess);

        // Same folder and name, now with true to open the existing project.
        var project = new ProjectConfiguration(true, _dataFolder, "Project2");
        Assert.True((await projectManager.OpenAsync(project)).IsSuccess);

        // Of looks up by path, so it returns the entry stored last for that path, which is the
        // reopened project's.
        Assert.True(HoldsProduct(OpenProjectRepository.Of(project), product));
    }

    [Fact]
    public async Task Opening_a_folder_that_holds_no_project_is_refused_as_an_incorrect_repository_file()
    {
        // No project was created in the folder, so opening it fails with the
        // IncorrectRepositoryFile message.
        var result = await _application.Services.ProjectManager.OpenAsync(new ProjectConfiguration(true, _dataFolder, "Project2"));

        Assert.False(result.IsSuccess);
        Assert.Equal(Eldeza.Core.Container.Implementation.Resources.Strings.IncorrectRepositoryFile, result.GetErrorMessage());
    }

    [Fact]
    public async Task A_property_with_no_value_evaluates_to_a_constant_and_a_formula_on_itself_is_refused_as_cyclic()
    {
        var project = new ProjectConfiguration(false, _dataFolder, "Project2");
        Assert.True((await _application.Services.ProjectManager.NewAsync(project)).IsSuccess);

        Assert.True(OpenProjectRepository.Of(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.NewProduct().TryAddPredefinedFamily<IBuilding>(out var building));
            // The first editable property of the building family.
            var property = building.AsRepositoryObject().GetProperties().First(p => p.IsEditable);

            // Left unset, the property evaluates as a constant.
            Assert.Equal(PropertyEvaluationState.Constant, property.ToReadOnly().Evaluate().EvaluationState);
            // The formula "{0}" refers to the property's own field id, so it would depend on
            // itself and SetValueFormula throws.
            Assert.Throws<ValueCannotBeSetException>(() => property.SetValueFormula(ConstantList.Create(property.FieldId), "{0}"));
        }, AddingProduct));
    }

    [Fact]
    public async Task A_property_dependent_on_an_instance_id_that_a_nested_instance_inherits_reads_it_in_that_instance_s_context()
    {
        var project = new ProjectConfiguration(false, _dataFolder, "Project2");
        Assert.True((await _application.Services.ProjectManager.NewAsync(project)).IsSuccess);

        Assert.True(OpenProjectRepository.Of(project).TryExecuteTransaction(access =>
        {
            // The component's level is an instance inside it; the room takes the level of its instance of the component.
            var component = access.NewProduct();
            // level is the id of an instance created inside the component.
            var level = component.NewProductInstance(access.NewProduct()).Id.AsUntyped();
            component.AddFamilyOrThrow<IProductCurrentLevel>().EditableFacade().SetProperty(l => l.LevelId, level);
            var room = access.NewProduct();
            var instance = room.NewProductInstance(component);
            var roomLevel = room.AddFamilyOrThrow<IProductCurrentLevel>();
            // The room's LevelId is made dependent on the level family of the component's
            // instance.
            roomLevel.EditableFacade().SetValueDependent(l => l.LevelId, instance.GetPredefinedFamilyOrThrow<IProductCurrentLevel>().Facade());

            // Read through the room, the value is the component's level id with the instance's
            // context appended on top, so it names the level inside that instance.
            Assert.Equal(level.AppendToTop(instance.Id.ToContextId()), roomLevel.Facade().LevelId);
        }, AddingProduct));
    }

    [Fact]
    public void What_a_write_connection_writes_is_committed_on_release_and_read_back_after_the_project_is_opened_again()
    {
        RepositoryObjectId fan;
        // The write connection is disposed before the provider, and the data it committed must
        // survive closing both.
        using (var provider = Open(openExisting: false))
        {
            using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
            fan = NewFan(connection.WriteAccess(), "Supply");
        }

        // Reopens Project1 from its folder.
        using var reopened = Open(openExisting: true);
        using var readConnection = Connect(reopened.Value, ConnectionSpecifier.CreateReadConnectionSpecifier());

        Assert.Equal("Supply", readConnection.ReadAccess().GetValue<string>(fan, Label));
        // Exactly one transaction, the write connection's, is on the undo stack.
        Assert.Equal(1, readConnection.ReadAccess().UndoStackCount);
    }

    [Fact]
    public void A_failing_transaction_is_rolled_back_and_its_exception_reaches_the_caller()
    {
        using var provider = Open(openExisting: false);
        using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
        // Wrapping the raw write access gives the executor its Rollback; Cleanup does nothing
        // here.
        var writeAccess = new ProviderWriteAccess(connection.WriteAccess());
        ModelId? model = null;

        // The executor passes the lambda's exception on to the caller instead of returning false.
        Assert.Throws<InvalidOperationException>(() => RepositoryTransactionsExecutor.TryExecuteTransaction(
            writeAccess,
            access =>
            {
                // The model's id is kept before the throw, so the rollback can be checked
                // afterwards.
                model = NewFan(access.Write, "Exhaust").ModelId;
                throw new InvalidOperationException("failed");
            },
            provider.Value,
            new Factory<ILogger>().Create(_application.Lifetime),
            out _));

        // The model created in the failed transaction no longer exists after the rollback.
        Assert.False(connection.ReadAccess().IsModel(model!.Value));
    }

    public void Dispose()
    {
        _application.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static bool HoldsProduct(IConcurrentRepository repository, ProductId product)
    {
        // The read connection is disposed when the check returns.
        using var readConnection = repository.ReadConnection(false);
        return readConnection.TryGetProduct(product, out _);
    }

    /// <summary>
    /// The last argument is an empty callback.
    /// </summary>
    private RepositoryConnection Connect(IRepositoryDataProvider provider, ConnectionSpecifier specifier) =>
        new(_application.Lifetime, provider, specifier, _ => { });

    private static RepositoryObjectId NewFan(IDataProviderWriteAccess write, string label)
    {
        // Creates a model with one Fan instance as its root object and stores the label in its
        // Label field.
        var model = write.CreateModel();
        var fan = write.NewInstance(model, Fan, null);
        write.SetRootModelObjectId(model, fan);
        write.SetValue(fan, Label, label);
        return fan;
    }

    /// <summary>
    /// The project's data provider as Eldeza.ModelsRepository.Implementation's data provider creator has the data-provider lifetime build it.
    /// </summary>
    private IIsolatedLifetimeWrapper<IRepositoryDataProvider> Open(bool openExisting)
    {
        var configuration = new ProjectConfiguration(openExisting, _dataFolder, "Project1");
        var lifetime = _application.Lifetime;
        // The data-provider lifetime builds the provider from these services, with FanSchema as
        // its data schema. Callers dispose the returned wrapper with using.
        return new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider>>().Create(lifetime).Create(
            new Factory<IConcurrentBinaryDataStreamFactory>().Create(lifetime),
            new FanSchema(),
            new Factory<IConcurrentTypeDefinitionSchema>().Create(lifetime),
            new Factory<IConcurrentHttpClientProvider>().Create(lifetime),
            new Factory<IConcurrentGuidCreator>().Create(lifetime),
            configuration,
            configuration.ProjectLocation);
    }

    /// <summary>
    /// The repository each project lifetime holds, by the project's file: a test's own project component, made with each
    /// project lifetime of the application it is registered with.
    /// </summary>
    internal sealed class OpenProjectRepository
    {
        /// <summary>
        /// Static, so it is shared by all test instances and projects and keyed by the project's
        /// full path.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IConcurrentRepository> Repositories = new();

        public static IRegistration Registration => new SingletonRegistration<IProjectLifetimeTag>(typeof(OpenProjectRepository), isDefault: true);

        /// <summary>
        /// Building the component records the project's repository under its path and replaces any
        /// earlier entry for that path.
        /// </summary>
        public OpenProjectRepository(IProjectLocation location, IConcurrentRepository repository) => Repositories[location.FullPath] = repository;

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if no project lifetime at that path
        /// built the component.
        /// </summary>
        public static IConcurrentRepository Of(IProjectConfiguration project) => Repositories[project.ProjectLocation.FullPath];
    }

    /// <summary>
    /// Adapts a provider write access to the executor's rollback and cleanup interfaces.
    /// </summary>
    private sealed record ProviderWriteAccess(IDataProviderWriteAccess Write) : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        public void Rollback() => Write.Rollback();

        public void Cleanup()
        {
        }
    }

    /// <summary>
    /// FieldCloner defaults to null.
    /// </summary>
    private sealed record LabelField(DataValueFieldId FieldId, Type FieldType, Type? FieldCloner = null) : IDataValueFieldDescriptor;

    /// <summary>A fan with a label, the one data type the tests store.</summary>
    private sealed class FanSchema : IConcurrentRepositoryDataSchema, IDataDescriptor
    {
        /// <summary>
        /// The schema lists itself as its only data descriptor.
        /// </summary>
        public IEnumerable<IDataDescriptor> DataDescriptors => [this];
        /// <summary>
        /// Only Fan is known; any other type id throws.
        /// </summary>
        public IDataDescriptor GetData(DataTypeId typeId) => typeId.Equals(Fan) ? this : throw new KeyNotFoundException();
        /// <summary>
        /// Lookup by interface type always throws, and both interface types below are null.
        /// </summary>
        public IDataDescriptor GetData(Type ifaceType) => throw new KeyNotFoundException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => ConstantSet<DataTypeId>.Empty;
        public DataTypeId DataTypeId => Fan;
        public Type? WriteIfaceType => null;
        public Type? ReadIfaceType => null;
        public Type GetInterface(DataIfaceType ifaceType) => typeof(object);
        public Type ImplType => typeof(object);
        /// <summary>
        /// The only value field: Label, a string.
        /// </summary>
        public IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; } = [new LabelField(Label, typeof(string))];
        /// <summary>
        /// No ownership or reference fields, so a fan refers to nothing.
        /// </summary>
        public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; } = [];
        public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; } = [];
        public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; } = [];
        public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; } = [];
    }
}
