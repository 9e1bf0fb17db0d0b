/*
 * Builds the repository data provider directly inside the application's isolated data-provider
 * lifetime, using a schema with one duct type that has a string Name. The tests exercise commit,
 * rollback, undo, checkout, templates and reopening. Each test writes models through NewDuct and
 * reads them through the provider's read access. Open creates or reads the project in the data
 * folder depending on openExisting. Reopening tests dispose the first provider before opening the
 * same folder and name again. The constructor starts the application and creates the folder;
 * Dispose tears both down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.Collaboration.VCS;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Container.Implementation;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The repository data provider (Eldeza.ModelsRepository.CollaborationDataProvider) as the data-provider lifetime builds it from the dependencies Eldeza.ModelsRepository.Implementation's creator
/// hands over: transactions, undo/redo and the project's files read back when it is opened again.
/// </summary>
public sealed class CollaborationDataProviderTests : IDisposable
{
    /// <summary>
    /// The only data type the schema knows. GetData throws KeyNotFoundException for any other id.
    /// </summary>
    private static readonly DataTypeId Duct = new("Duct");
    private static readonly DataValueFieldId Name = new("Name");
    /// <summary>
    /// The transaction info passed to every commit in these tests.
    /// </summary>
    private static readonly TransactionInfo Commit = new(TransactionDescription.Commit, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// One application per test instance. Its lifetime is the parent of every provider lifetime
    /// Open creates.
    /// </summary>
    private readonly StartedApplication _application;

    public CollaborationDataProviderTests()
    {
        _application = new StartedApplication(_dataFolder);
        // The folder must exist before Open builds a new project in it. A folder left empty is
        // what the unreadable-project test opens.
        Directory.CreateDirectory(_dataFolder);
    }

    [Fact]
    public void A_committed_value_is_read_back_when_the_project_is_opened_again()
    {
        RepositoryObjectId duct;
        // The using block ends the first provider before the reopen below uses the same folder and
        // name.
        using (var provider = Open(openExisting: false))
        {
            duct = NewDuct(provider.Value.GetWriteAccess(), "Main");
            provider.Value.GetWriteAccess().CommitTransaction(Commit);
        }

        // Uses the defaults, "Project1" in the same folder, so it reads the project written above.
        using var reopened = Open(openExisting: true);

        Assert.Equal("Main", reopened.Value.GetReadAccess().GetValue<string>(duct, Name));
    }

    [Fact]
    public void A_rolled_back_transaction_leaves_nothing_and_an_undone_one_stays_undone_after_reopening()
    {
        using (var provider = Open(openExisting: false))
        {
            var write = provider.Value.GetWriteAccess();
            var rolledBack = NewDuct(write, "Rolled back");
            // Rollback drops the uncommitted duct, so its model no longer exists for read access.
            write.Rollback();
            Assert.False(provider.Value.GetReadAccess().IsModel(rolledBack.ModelId));

            // "Kept" and "Undone" are committed as two separate transactions. Undo reverts only
            // the later one, which is why redo becomes available.
            NewDuct(write, "Kept");
            write.CommitTransaction(Commit);
            NewDuct(write, "Undone");
            write.CommitTransaction(Commit);
            write.Undo();
            Assert.True(provider.Value.GetReadAccess().CanRedo);
        }

        using var reopened = Open(openExisting: true);

        // Two commits with one undone leave one transaction on the undo stack, and the count must
        // still be 1 after reopening.
        Assert.Equal(1, reopened.Value.GetReadAccess().UndoStackCount);
    }

    [Fact]
    public void A_commit_checked_out_again_brings_its_changes_back()
    {
        using var provider = Open(openExisting: false);
        var (read, write) = (provider.Value.GetReadAccess(), provider.Value.GetWriteAccess());
        var duct = NewDuct(write, "Committed");
        write.CommitTransaction(Commit);
        // The committed state is recorded as a commit in a new branch. Its returned id is what the
        // second Checkout returns to.
        var commit = write.CreateCommitInNewBranch("First", "Main");

        // Checking out the empty commit removes the duct from the state the read access sees.
        // Checking out the saved commit must bring it back.
        write.Checkout(CommitId.EmptyId);
        Assert.False(read.IsModel(duct.ModelId));
        write.Checkout(commit);

        Assert.Equal("Committed", read.GetValue<string>(duct, Name));
    }

    [Fact]
    public void A_template_provider_s_model_is_read_in_a_new_provider_built_on_it()
    {
        using var template = Open(openExisting: false);
        var duct = NewDuct(template.Value.GetWriteAccess(), "Common");
        template.Value.GetWriteAccess().CommitTransaction(Commit);

        // The template's provider is wrapped as an external provider and appended to the
        // dependencies. "Project2" keeps the new project's files apart from the template's
        // "Project1".
        using var provider = Open(openExisting: false, "Project2", new ExternalRepositoryDataProvider(template.Value));

        Assert.Equal("Common", provider.Value.GetReadAccess().GetValue<string>(duct, Name));
    }

    [Fact]
    public void A_folder_that_holds_no_project_is_refused_as_an_unreadable_project()
    {
        // The constructor left the folder empty, so reading an existing project from it must
        // throw.
        var exception = Record.Exception(() => Open(openExisting: true));

        // Walks the InnerException chain until it reaches a CannotDeserializeException or runs
        // out. For example, a wrapper thrown while building the lifetime that holds the
        // deserialization error inside still passes.
        while (exception is not (null or CannotDeserializeException))
        {
            exception = exception.InnerException;
        }

        Assert.NotNull(exception);
    }

    public void Dispose()
    {
        // The application is disposed first, and only then are its files deleted.
        _application.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Creates a model, adds a duct instance, makes it the model's root, and sets its Name. The
    /// returned id is what tests read Name back through.
    /// </summary>
    private static RepositoryObjectId NewDuct(IDataProviderWriteAccess write, string name)
    {
        var model = write.CreateModel();
        var duct = write.NewInstance(model, Duct, null);
        write.SetRootModelObjectId(model, duct);
        write.SetValue(duct, Name, name);
        return duct;
    }

    /// <summary>
    /// The provider with the dependencies Eldeza.ModelsRepository.Implementation's ConcurrentRepositoryDataProviderCreator lists, the application's
    /// services among them.
    /// </summary>
    private IIsolatedLifetimeWrapper<IRepositoryDataProvider> Open(bool openExisting, string name = "Project1",
        params IExternalRepositoryDataProvider[] templates)
    {
        // The configuration and its ProjectLocation are both supplied, as separate dependencies.
        var configuration = new ProjectConfiguration(openExisting, _dataFolder, name);
        var lifetime = _application.Lifetime;
        // Resolves the isolated-lifetime factory from the application lifetime and creates a
        // provider from the listed objects. Any templates are appended after the fixed
        // dependencies, so an empty params array adds nothing.
        return new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider>>().Create(lifetime).Create(new object[]
        {
            new Factory<IConcurrentBinaryDataStreamFactory>().Create(lifetime),
            new Schema(),
            new Factory<IConcurrentTypeDefinitionSchema>().Create(lifetime),
            new Factory<IConcurrentHttpClientProvider>().Create(lifetime),
            new Factory<IConcurrentGuidCreator>().Create(lifetime),
            configuration,
            configuration.ProjectLocation,
        }.Concat(templates).ToArray());
    }

    /// <summary>
    /// A value field descriptor. FieldCloner defaults to null when not given.
    /// </summary>
    private sealed record Value(DataValueFieldId FieldId, Type FieldType, Type? FieldCloner = null) : IDataValueFieldDescriptor;

    /// <summary>One data type, a duct with a name.</summary>
    private sealed class Schema : IConcurrentRepositoryDataSchema, IDataDescriptor
    {
        public IEnumerable<IDataDescriptor> DataDescriptors => new[] { this };
        public IDataDescriptor GetData(DataTypeId typeId) => typeId.Equals(Duct) ? this : throw new KeyNotFoundException();
        public IDataDescriptor GetData(Type ifaceType) => throw new KeyNotFoundException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => ConstantSet<DataTypeId>.Empty;
        public DataTypeId DataTypeId => Duct;
        public Type? WriteIfaceType => null;
        public Type? ReadIfaceType => null;
        public Type GetInterface(DataIfaceType ifaceType) => typeof(object);
        public Type ImplType => typeof(object);
        public IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; } = new[] { new Value(Name, typeof(string)) };
        public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; } = Array.Empty<IDataReferenceFieldDescriptor>();
        public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; } = Array.Empty<IDataReferenceFieldDescriptor>();
        public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; } = Array.Empty<IDataReferenceCollectionFieldDescriptor>();
        public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; } = Array.Empty<IDataReferenceDictionaryFieldDescriptor>();
    }
}
