/*
 * Rotates one product instance by replacing the transformation of its space graphic model inside a
 * repository transaction. The new matrix is the old one with its coordinate system rotated by the
 * given angle about the axis passing through the origin.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Rotating;

/// <summary>
/// Rotates one product instance inside a single model transaction. The transaction is labelled
/// TransactionDescription.RotatingConnectionPointAroundNormal.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentRotateProductInstanceService : IConcurrentRotateProductInstanceService
{
    readonly IConcurrentRepository _repository;

    public ConcurrentRotateProductInstanceService(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        _repository = repository;
    }

    public void Rotate(ProductInstanceId productInstanceId, Position3D origin, Angle angle, Vector3 axis)
    {
        _repository.TryExecuteTransaction(connection =>
        {
            // If the product instance is not found, the transaction body returns without changes
            // and the caller is not told.
            if (!connection.TryGetProductInstance(productInstanceId, out var productInstance))
                return;
            ProductInstancePredefinedFamily<ISpaceGraphicModel> spaceGraphicModel = default;
            // A product instance without the space graphic model family is treated as an invalid
            // state, and the exception is thrown from inside the transaction.
            if (!productInstance.TryGetPredefinedFamily<ISpaceGraphicModel>(out spaceGraphicModel))
                throw new InvalidOperationException("ISpaceGraphicModel is missing");

            // SetProperty hands the current Transformation to the lambda and stores the matrix it
            // returns.
            spaceGraphicModel.EditableFacade()
                .SetProperty<TransformationMatrix>((s) => s.Transformation,
                    transformation =>
                    {
                        // A null transformation is rejected with an argument exception rather than
                        // being rotated.
                        Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
                        return transformation.RotateCoordinateSystem(origin, axis, angle);
                    });

        }, TransactionDescription.RotatingConnectionPointAroundNormal);
    }
}
