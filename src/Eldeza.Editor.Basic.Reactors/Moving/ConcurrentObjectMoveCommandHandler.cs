/*
 * Handles a move command by checking each requested transformation matrix and then applying the
 * accepted ones to product instances or predefined families inside one repository write
 * transaction. CreateInstanceTransformationsInfo runs before the transaction: it drops matrices
 * that are not orthonormal positive bases and keeps one matrix per id.
 * ApplyTransformationsAndGetInvalidIdCount then walks the objects in the order the dependency
 * provider yields them and sends each to the product or family transformer. The rejected-matrix
 * and unresolved-id flags go into the command output, while the transaction result is the return
 * value.
 */
namespace Eldeza.Editor.Basic.Reactors.Moving;

using System.Collections.Generic;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Moving;
using ModelsRepository;
using ModelsRepository.Connection;
using ModelsRepository.DataProvider;
using ModelsRepository.PredefinedFamilies;
using ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using RepositoryCommands.Base;
using ServerUtils.Moving;
using ServerUtils.Moving.DependencyProviders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentObjectMoveCommandHandler : Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MoveSpaceObjectCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
    private readonly IConcurrentPredefinedFamilyTransformer _familyTransformer;
    /// <summary>
    /// Supplies the order in which moved objects are processed, plus the extra parameters passed to
    /// the family transformer.
    /// </summary>
    private readonly IMovedObjectDependencyProvider _dependencyProvider;

    public ConcurrentObjectMoveCommandHandler(
        IConcurrentRepository repository,
        IConcurrentProductInstanceTransformer productInstanceTransformer,
        IConcurrentPredefinedFamilyTransformer familyTransformer,
        IMovedObjectDependencyProvider dependencyProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dependencyProvider);
        Guard.ThrowIf.Argument.IsNull(familyTransformer);
        Guard.ThrowIf.Argument.IsNull(productInstanceTransformer);
        Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
        _productInstanceTransformer = productInstanceTransformer;
        _familyTransformer = familyTransformer;
        _dependencyProvider = dependencyProvider;
    }

    public bool TryHandle(MoveSpaceObjectCommand input, out IFallibleCommandOutput<EmptyOutput> output)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        output = FallibleCommandOutput.Success();
        // Validation happens outside the transaction, so rejected matrices never reach the
        // repository.
        InstanceTransformationsInfo transformationsInfo = CreateInstanceTransformationsInfo(input);
        bool invalidTransformationPresent = transformationsInfo.InvalidTransformationsCount > 0;
        // Captured by the transaction lambda, which is the only place it gets set.
        bool invalidIdPresent = false;
        bool isSuccess = _repository.TryExecuteTransaction(
            writeAccess => {
                int invalidIdCount = ApplyTransformationsAndGetInvalidIdCount(transformationsInfo, writeAccess);
                invalidIdPresent = invalidIdCount > 0;
            },
            ModelsRepository.DataProvider.TransactionDescriptions.TransactionDescription.ObjectMoving);
        // Each With call's result is reassigned to the local, so both flags accumulate before
        // Build.
        CommandOutputBuilder outputBuilder = default;
        outputBuilder = outputBuilder.WithInvalidTransformation(invalidTransformationPresent);
        outputBuilder = outputBuilder.WithInvalidIds(invalidIdPresent);
        output = outputBuilder.Build(input.Name);
        // Rejected matrices or unresolved ids do not turn this false; they are reported only
        // through the output.
        return isSuccess;
    }

    private static bool IsValidTransformation(in TransformationMatrixStruct transformation)
        => transformation.IsOrthonormalPositiveBasis();

    private static InstanceTransformationsInfo CreateInstanceTransformationsInfo(MoveSpaceObjectCommand moveCommand)
    {
        // Keyed by id, so if an id appears twice with valid matrices, the later one overwrites the
        // earlier. For example, A→M1 then A→M2 applies only M2, and only once.
        var uniqueValidTransformations = new Dictionary<ProductInstanceOrFamilyId, TransformationMatrixStruct>(moveCommand.MoveArgs.Count);
        int invalidTransformationCount = 0;
        foreach (MoveSpaceObjectEventArgs moveArgs in moveCommand.MoveArgs)
        {
            TransformationMatrixStruct transformation = moveArgs.TransformMatrix;
            // Invalid matrices are counted even when the same id also has a valid one elsewhere in
            // the command.
            if (!IsValidTransformation(transformation))
            {
                ++invalidTransformationCount;
                continue;
            }

            uniqueValidTransformations[moveArgs.DataModelId] = moveArgs.TransformMatrix;
        }

        return new(uniqueValidTransformations, invalidTransformationCount);
    }

    private int ApplyTransformationsAndGetInvalidIdCount(InstanceTransformationsInfo transformationsInfo, RepositoryWriteAccess writeAccess)
    {
        int invalidIdCount = 0;
        // Only the ids are handed to the provider; the enumerator is disposed when the method
        // exits.
        using var iterator = _dependencyProvider
             .GetOrderedMovedObjectsWithDependencies(
                  transformationsInfo.UniqueValidTransformations.ToConstantList(t => t.Key),
                  writeAccess.ReadAccess)
             .GetEnumerator();
        while (iterator.MoveNext())
        {
            MovedObjectWithDependencies objectWithDependencies = iterator.Current;
            // The dictionary indexer throws if the provider yields an id that is not one of the
            // keys passed in.
            TransformationMatrixStruct transformation = transformationsInfo.UniqueValidTransformations[objectWithDependencies.Id];
            // Dispatches on the kind of id. A false result from either branch means the object was
            // not found and counts as an invalid id.
            if (!objectWithDependencies.Id.GetResultFrom(
                     productInstanceId => TryTransformProductInstance(writeAccess, productInstanceId, transformation),
                     familyId => TryTransformFamily(writeAccess, familyId, objectWithDependencies.AdditionalParameters, transformation)))
            {
                ++invalidIdCount;
            }
        }

        return invalidIdCount;
    }

    private bool TryTransformProductInstance(
        RepositoryWriteAccess connection,
        ProductInstanceId productInstanceId,
        in TransformationMatrixStruct transformation)
    {
        // A missing instance is left untouched and reported as false rather than throwing.
        if (!connection.TryGetProductInstance(productInstanceId, out IProductInstance? productInstance))
        {
            return false;
        }

        _productInstanceTransformer.TransformBy(productInstance, transformation);
        return true;
    }

    private bool TryTransformFamily(
        RepositoryWriteAccess connection,
        FamilyId familyId,
        MovedObjectAdditionalParameters movedObjectAdditionalParameters,
        in TransformationMatrixStruct transformation)
    {
        if (!connection.TryGetPredefinedFamily(familyId, out IPredefinedFamily? family))
        {
            return false;
        }

        // Unlike the product path, families also receive the provider's additional parameters and
        // read access to the repository.
        _familyTransformer.TransformBy(family, movedObjectAdditionalParameters, connection.ReadAccess, transformation);
        return true;
    }

    private readonly record struct InstanceTransformationsInfo(
        Dictionary<ProductInstanceOrFamilyId, TransformationMatrixStruct> UniqueValidTransformations,
        int InvalidTransformationsCount);
}
