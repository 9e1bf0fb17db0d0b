/*
 * Builds a project lifetime from a new configuration, adds a product, and names it "Fan", taking
 * that naming transaction as the other branch. The local branch is built by hand from three
 * operations that create the leader-template configuration model, its instance and its root. The
 * connection's non-public data access, read by reflection, supplies the instance's data type id
 * and the read access. The merge session's operation data provider then describes every operation
 * of both branches. The checks require each local operation to describe the configuration, and the
 * other branch's first and last operations to give the predefined family and the "Fan" value.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Collaboration.Merge.Data.Providers's operation data in a merge session lifetime of an open project: a branch that made the leader template
/// configuration merged with one that gave a product a predefined family and set its value, each operation read back through
/// the session's operation data provider with the project repository's read access.
/// </summary>
public sealed class CollaborationMergeConfigurationDataTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_merge_of_a_configuration_made_and_a_predefined_family_value_set_reads_back_every_operation()
    {
        using var application = new StartedApplication(_dataFolder);
        // The folder is created before the project lifetime that will write into it.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The project lifetime is registered with both the configuration and its location as
        // instances.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var product = default(ProductId);
        // The new product's id is captured from the transaction lambda for the naming transaction
        // below.
        Assert.True(repository.TryExecuteTransaction(access => product = access.NewProduct().Id, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(product.ModelId, out var read));
            // Adding the name family and setting its value are the operations the other branch
            // will carry.
            read!.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Fan");
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        Transaction other;
        using (var vcs = repository.VCSReadConnection())
        {
            // The last local uncommitted transaction is the naming one, since it was executed
            // after the product was added.
            other = vcs.LocalUncommittedChanges().AsEnumerable().Last();
        }

        using var connection = repository.ReadConnection(false);
        // Reads the non-public ConnectionDataAccess field of the read connection to get a data
        // access that exposes data type ids.
        var dataAccess = ((IRepositoryConnectionDataAccess)typeof(RepositoryReadConnection)
            .GetField("ConnectionDataAccess", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(connection)!).ReadAccess();
        var leaderTemplates = FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId;
        var local = new Transaction(new Operation[]
        {
            new NewModelOperation(leaderTemplates.ModelId),
            new NewInstanceOperation(leaderTemplates, dataAccess.GetDataTypeId(new InstanceId(leaderTemplates))),
            new SetRootObjectInModelOperation(leaderTemplates),
        }, new TransactionId(), TransactionDescription.Default);
        // The local transaction is passed first and the other second; the merged lists keep that
        // split.
        var merged = new MergedOperations(new MergedTransactions(ConstantList.Create(local), ConstantList.Create(other)));
        using var session = project.CreateLifetime<IMergeSessionLifetimeTag>();

        var operations = new Factory<IConcurrentOperationDataProvider>().Create(session);
        var read = new MergeRepositoryReadAccess(dataAccess, connection);
        // Each branch's operations are described in order, so the indexes below follow the
        // operations' order.
        var localData = merged.LocalOperations.AsEnumerable().Select(o => operations.GetData(o.Operation, read)).ToList();
        var otherData = merged.OtherOperations.AsEnumerable().Select(o => operations.GetData(o.Operation, read)).ToList();

        // All three local operations must yield configuration data carrying the expected
        // description.
        Assert.All(new[] { ((NewModelOperationData)localData[0]).ModelData, ((NewInstanceOperationData)localData[1]).ModelData,
            ((SetRootObjectInModelOperationData)localData[2]).RootObjectData }, data =>
            Assert.Equal("Конфигурация шаблона выносок", Assert.IsAssignableFrom<IConfigurationData>(data).Description));
        Assert.IsAssignableFrom<IPredefinedFamilyData>(Assert.IsType<NewInstanceOperationData>(otherData[0]).ObjectData);
        // The last operation of the other branch sets the name, and its value must be the constant
        // string "Fan".
        Assert.Equal("Fan", Assert.IsType<ConstantValue<string>>(Assert.IsType<SetInstanceValueOperationData>(otherData[^1]).ValueData.Value).TypedValue);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            // Deletes the project files only if the folder was created.
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
