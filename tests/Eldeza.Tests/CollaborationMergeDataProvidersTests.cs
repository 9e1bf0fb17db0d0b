/*
 * Creates one product in a fresh project, then gives the merge session's overlapping-operations
 * conflict detector two one-transaction branches that set that product's name to "a" and "b". The
 * read access handed to the merge combines the real connection with a proxy that answers only the
 * data type id of the product's root object and throws NotSupportedException for anything else.
 * Exactly one conflict must be detected. The session's conflict data provider must describe it as
 * set-versus-set, with both names and the product.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Value;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Conflicts;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Collaboration.Merge.Data.Providers's conflict data in a merge session lifetime of an open project: two branches that set one product's
/// name apart are found overlapping by the session's detectors (Eldeza.Collaboration.Merge.Detectors), and Eldeza.Collaboration.Merge.Data.Providers describes both settings
/// with the product they change.
/// </summary>
public sealed class CollaborationMergeDataProvidersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Two_branches_naming_one_product_apart_give_a_conflict_whose_data_tells_both_names_and_the_product()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var product = default(ProductId);
        Assert.True(repository.TryExecuteTransaction(access => product = access.NewProduct().Id, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var connection = repository.ReadConnection();
        // The data object id of the product's root, which both set operations target.
        var root = product.AsUntyped().DataObjectId;
        // The real data type id is read from the connection and handed to the proxy, which returns
        // it for the root alone.
        var read = new MergeRepositoryReadAccess(DataTypeOf(root, connection.GetProduct(root.ModelId).GetDataTypeId()), connection);
        using var session = project.CreateLifetime<IMergeSessionLifetimeTag>();

        // Selects the single detector whose Order is the overlapping-operations category. Single
        // then requires exactly one conflict from the two settings.
        var conflict = new Factory<IEnumerable<IConcurrentMergedTransactionsConflictDetector>>().Create(session)
            .Single(d => d.Order == MergeConflictsCategory.OverlappingOperations)
            .Detect(Merge(Set(root, "a"), Set(root, "b")), read).Single();
        var data = Assert.IsType<SetVsSetValueConflictData>(new Factory<IConcurrentMergeConflictDataProvider>().Create(session).GetData(read, conflict));

        // Merge puts "a" on the local side and "b" on the other side, so the pair must come back
        // in that order.
        Assert.Equal(("a", "b"), (data.LocalOperation.ValueData.Value, data.OtherOperation.ValueData.Value));
        Assert.Equal(product, Assert.IsAssignableFrom<IProductData>(data.OtherOperation.ObjectData).Id);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A string set on the product's name field of the given object.
    /// </summary>
    private static SetValueOperation<string> Set(RepositoryObjectId product, string name) => new(product, ProductDataFieldIds.ProductName, name);

    /// <summary>
    /// Builds a session configuration with a default first member, two new commit ids, and the two
    /// branches in local-then-other order.
    /// </summary>
    private static MergeSessionConfiguration Merge(Operation local, Operation other) =>
        new(default, new CommitId(), new CommitId(), new MergedOperations(new MergedTransactions(Branch(local), Branch(other))));

    /// <summary>
    /// One branch holds a single transaction containing the single operation.
    /// </summary>
    private static ConstantList<Transaction> Branch(Operation operation) =>
        ConstantList.Create(new Transaction(new[] { operation }, new TransactionId(), TransactionDescription.Default));

    /// <summary>
    /// The project data provider's answer for the one object the merge reads the data type of.
    /// </summary>
    private static IDataProviderReadAccess DataTypeOf(RepositoryObjectId root, DataTypeId dataType)
    {
        // DispatchProxy.Create returns an object that implements the interface and derives from
        // Answering. Casting through object reaches its Answer property.
        var access = DispatchProxy.Create<IDataProviderReadAccess, Answering>();
        ((Answering)(object)access).Answer = (m, a) => m == "GetDataTypeId" && ((InstanceId)a[0]!).DataObjectId.Equals(root) ? dataType : throw new NotSupportedException(m);
        return access;
    }

    /// <summary>
    /// Left non-sealed and given a parameterless constructor, because DispatchProxy.Create requires
    /// both of its proxy base type.
    /// </summary>
    public class Answering : DispatchProxy
    {
        internal Func<string, object?[], object?> Answer { get; set; } = null!;

        /// <summary>
        /// Every interface call arrives here and is passed to Answer by method name and arguments.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => Answer(targetMethod!.Name, args!);
    }
}
