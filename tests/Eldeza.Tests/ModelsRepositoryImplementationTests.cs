using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Implementation.Connection;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 005's connections and transactions on the project's data provider (120) from the data-provider lifetime: a
/// write connection commits when it is released, and the transactions executor rolls a failing transaction back.
/// </summary>
public sealed class ModelsRepositoryImplementationTests : IDisposable
{
    private static readonly DataTypeId Fan = new("Fan");
    private static readonly DataValueFieldId Label = new("Label");
    private static readonly TransactionInfo AddingProduct = new(TransactionDescription.AddingProduct, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StartedApplication _application;

    public ModelsRepositoryImplementationTests()
    {
        _application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
    }

    [Fact]
    public void What_a_write_connection_writes_is_committed_on_release_and_read_back_after_the_project_is_opened_again()
    {
        RepositoryObjectId fan;
        using (var provider = Open(openExisting: false))
        {
            using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
            fan = NewFan(connection.WriteAccess(), "Supply");
        }

        using var reopened = Open(openExisting: true);
        using var readConnection = Connect(reopened.Value, ConnectionSpecifier.CreateReadConnectionSpecifier());

        Assert.Equal("Supply", readConnection.ReadAccess().GetValue<string>(fan, Label));
        Assert.Equal(1, readConnection.ReadAccess().UndoStackCount);
    }

    [Fact]
    public void A_failing_transaction_is_rolled_back_and_its_exception_reaches_the_caller()
    {
        using var provider = Open(openExisting: false);
        using var connection = Connect(provider.Value, ConnectionSpecifier.CreateWriteConnectionSpecifier(AddingProduct));
        var writeAccess = new ProviderWriteAccess(connection.WriteAccess());
        ModelId? model = null;

        Assert.Throws<InvalidOperationException>(() => RepositoryTransactionsExecutor.TryExecuteTransaction(
            writeAccess,
            access =>
            {
                model = NewFan(access.Write, "Exhaust").ModelId;
                throw new InvalidOperationException("failed");
            },
            provider.Value,
            new Factory<ILogger>().Create(_application.Lifetime),
            out _));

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

    private RepositoryConnection Connect(IRepositoryDataProvider provider, ConnectionSpecifier specifier) =>
        new(_application.Lifetime, provider, specifier, _ => { });

    private static RepositoryObjectId NewFan(IDataProviderWriteAccess write, string label)
    {
        var model = write.CreateModel();
        var fan = write.NewInstance(model, Fan, null);
        write.SetRootModelObjectId(model, fan);
        write.SetValue(fan, Label, label);
        return fan;
    }

    /// <summary>
    /// The project's data provider as 005's data provider creator has the data-provider lifetime build it.
    /// </summary>
    private IIsolatedLifetimeWrapper<IRepositoryDataProvider> Open(bool openExisting)
    {
        var configuration = new ProjectConfiguration(openExisting, _dataFolder, "Project1");
        var lifetime = _application.Lifetime;
        return new Factory<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider>>().Create(lifetime).Create(
            new Factory<IConcurrentBinaryDataStreamFactory>().Create(lifetime),
            new FanSchema(),
            new Factory<IConcurrentTypeDefinitionSchema>().Create(lifetime),
            new Factory<IConcurrentHttpClientProvider>().Create(lifetime),
            new Factory<IConcurrentGuidCreator>().Create(lifetime),
            configuration,
            configuration.ProjectLocation);
    }

    private sealed record ProviderWriteAccess(IDataProviderWriteAccess Write) : IRepositoryRollbackAccess, IRepositoryCleanupAccess
    {
        public void Rollback() => Write.Rollback();

        public void Cleanup()
        {
        }
    }

    private sealed record LabelField(DataValueFieldId FieldId, Type FieldType, Type? FieldCloner = null) : IDataValueFieldDescriptor;

    /// <summary>A fan with a label, the one data type the tests store.</summary>
    private sealed class FanSchema : IConcurrentRepositoryDataSchema, IDataDescriptor
    {
        public IEnumerable<IDataDescriptor> DataDescriptors => [this];
        public IDataDescriptor GetData(DataTypeId typeId) => typeId.Equals(Fan) ? this : throw new KeyNotFoundException();
        public IDataDescriptor GetData(Type ifaceType) => throw new KeyNotFoundException();
        public ConstantSet<DataTypeId> GetDataIdsOfType(Type keyType) => ConstantSet<DataTypeId>.Empty;
        public DataTypeId DataTypeId => Fan;
        public Type? WriteIfaceType => null;
        public Type? ReadIfaceType => null;
        public Type GetInterface(DataIfaceType ifaceType) => typeof(object);
        public Type ImplType => typeof(object);
        public IReadOnlyList<IDataValueFieldDescriptor> ValueFields { get; } = [new LabelField(Label, typeof(string))];
        public IReadOnlyList<IDataReferenceFieldDescriptor> OwnershipFields { get; } = [];
        public IReadOnlyList<IDataReferenceFieldDescriptor> ReferenceFields { get; } = [];
        public IReadOnlyList<IDataReferenceCollectionFieldDescriptor> ReferenceCollectionFields { get; } = [];
        public IReadOnlyList<IDataReferenceDictionaryFieldDescriptor> ReferenceDictionaryFields { get; } = [];
    }
}
