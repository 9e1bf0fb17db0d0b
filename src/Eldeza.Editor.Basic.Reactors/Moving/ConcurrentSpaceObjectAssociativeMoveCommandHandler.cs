/*
 * Handles an associative move of space objects as a single repository transaction. TryHandle runs
 * a local callback under write access. For each group of transformed objects, that callback turns
 * joints into translation matrices ordered by the dependency provider, and turns traces into new
 * axis end points in each instance's own coordinates. Both results are collected into lists before
 * anything is written. Then trace interpolation points are rewritten, and each joint is
 * transformed either as a product instance or as a predefined family. The product instance
 * transformer both reads current matrices and applies new ones, while the family transformer only
 * applies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Moving;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Guard;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.ModelsRepository.ConcurrentRepositoryExtension;

namespace Eldeza.Editor.Basic.Reactors.Moving;

/// <summary>
/// The attribute ties this handler's lifetime to the container scope matching IProjectLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpaceObjectAssociativeMoveCommandHandler
	: IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AssociativeMoveSpaceObjectCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
	private readonly IConcurrentPredefinedFamilyTransformer _familyTransformer;
	private readonly IMovedObjectDependencyProvider _dependencyProvider;

	public ConcurrentSpaceObjectAssociativeMoveCommandHandler(
		IConcurrentRepository repository,
		IConcurrentProductInstanceTransformer productInstanceTransformer,
		IConcurrentPredefinedFamilyTransformer familyTransformer,
		IMovedObjectDependencyProvider dependencyProvider)
	{
		// Each dependency is checked for null before any field is assigned.
		ThrowIf.Argument.IsNull(dependencyProvider, nameof(dependencyProvider));
		ThrowIf.Argument.IsNull(familyTransformer, nameof(familyTransformer));
		ThrowIf.Argument.IsNull(productInstanceTransformer, nameof(productInstanceTransformer));
		ThrowIf.Argument.IsNull(repository, nameof(repository));

		_repository = repository;
		_productInstanceTransformer = productInstanceTransformer;
		_familyTransformer = familyTransformer;
		_dependencyProvider = dependencyProvider;
	}

	public bool TryHandle(AssociativeMoveSpaceObjectCommand input, out IFallibleCommandOutput<EmptyOutput> output)
	{
		ThrowIf.Argument.IsNull(input, nameof(input));

		// The output is set to success before the transaction runs, and the method returns the
		// transaction's own result.
		output = FallibleCommandOutput.Success();

		// Runs inside the transaction, and the connection it receives is used for both the reads
		// and the writes below.
		void OnPerformingTransaction(RepositoryWriteAccess connection)
		{
			List<NewJoint> newJoints = new();
			List<NewTrace> newTraces = new();

			foreach (TransformedObjects transformedObjects in input.TransformedObjects)
			{
				// CalculateNewJoints and CalculateNewTraces are lazy iterators, and AddRange
				// enumerates them here. So every read of current matrices and dependencies
				// finishes before UpdateTraces or UpdateJoints writes anything.
				var transformedJoints = CalculateNewJoints(connection, transformedObjects.Joints);
				newJoints.AddRange(transformedJoints);

				var transformedTraces = CalculateNewTraces(connection, transformedObjects.Traces);
				newTraces.AddRange(transformedTraces);
			}

			// Traces are written before joints are transformed. Their end points were worked out
			// from the pre-move state read inside this same transaction.
			UpdateTraces((ReadOnlyList<NewTrace>)newTraces);
			UpdateJoints(connection, (ReadOnlyList<NewJoint>)newJoints);
		}

		return _repository.TryExecuteTransaction(OnPerformingTransaction, TransactionDescription.ObjectMoving);
	}

	private void UpdateTraces(ReadOnlyList<NewTrace> newTraces)
	{
		foreach (NewTrace trace in newTraces)
		{
			var traceFamilySetter = trace.Object.GetPredefinedFamilyOrThrow<IAxis>();

			// ToList copies the points into a new list, which is written back whole by SetProperty
			// below.
			var interpolations = traceFamilySetter.Facade().InterpolationPoints.ToList();
			if (interpolations.Count == 0)
				continue;

			// Only the end points follow the move (the stretched axis); the interior interpolation
			// points and the instance's matrix are kept as they are.
			interpolations[0] = trace.BeginInProductInstanceCoordinates;

			// With a single point, lastIndex is 0, so the end position overwrites the begin just
			// set. With two or more points, both ends are replaced.
			var lastIndex = interpolations.Count - 1;
			interpolations[lastIndex] = trace.EndInProductInstanceCoordinates;

			traceFamilySetter.EditableFacade().SetProperty(p => p.InterpolationPoints, interpolations);
		}
	}

	private void UpdateJoints(RepositoryWriteAccess connection, ReadOnlyList<NewJoint> newJoints)
	{
		// Apply is given one handler for a product instance id and one for a family id.
		foreach (var newJoint in newJoints)
			newJoint.JointId
				.Apply(
					productInstanceId =>
					{
						var productToTransform = connection.GetProductInstance(productInstanceId);

						_productInstanceTransformer.TransformBy(productToTransform, newJoint.Transformation);
					},
					familyId =>
					{
						var familyToTransform = connection.GetPredefinedFamily(familyId);

						// Families also receive the provider's additional parameters and read
						// access, which the product instance path does not use.
						_familyTransformer.TransformBy(
							familyToTransform,
							newJoint.AdditionalParameters,
							connection.ReadAccess,
							newJoint.Transformation);
					});
	}

	#region Вспомогательные методы

	private IEnumerable<NewTrace> CalculateNewTraces(RepositoryWriteAccess connection,
		IReadOnlyList<TransformedTrace> traces)
	{
		foreach (TransformedTrace trace in traces)
		{
			ProductInstanceId id = trace.Id;
			var product = connection.GetProductInstance(id);
			// Inverting the instance's current matrix maps a position into that instance's
			// coordinates. For example, with an instance translated by (5,0,0) and no rotation, an
			// axis end at (7,0,0) becomes (2,0,0).
			TransformationMatrix toInstance = GetTransformationMatrix(connection, id).Inverse();

			// The moved axis' begin and end are expressed in the instance's current coordinates,
			// and these become the new first and last interpolation points.
			yield return new NewTrace(product, toInstance.Transform(trace.BeginAxis), toInstance.Transform(trace.EndAxis));
		}
	}

	private IEnumerable<NewJoint> CalculateNewJoints(RepositoryWriteAccess connection,
		IReadOnlyList<TransformedJoint> joints)
	{
		// The provider orders the moved objects and gives each its dependencies; each is moved
		// by its joint's offset.
		var movedObjectsWithDependencies = _dependencyProvider
			.GetOrderedMovedObjectsWithDependencies(
				joints.Select(j => j.Id).ToConstantList(),
				connection.ReadAccess);

		// ToDictionary throws if two joints share an Id, and the lookup below throws if the
		// provider yields an id that is not in this group.
		var jointsById = joints
			.ToDictionary(j => j.Id);

		foreach (MovedObjectWithDependencies jointWithDependency in movedObjectsWithDependencies)
		{
			var joint = jointsById[jointWithDependency.Id];
			// This is only a translation: the origin is at the offset and the unit axes are
			// unchanged. An offset of (10,0,0) moves the object 10 units along X without rotating
			// it.
			var transformation = new TransformationMatrix(Position3D.Zero + joint.Offset, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

			yield return new NewJoint(jointWithDependency.Id, transformation,
				jointWithDependency.AdditionalParameters);
		}
	}

	private TransformationMatrix GetTransformationMatrix(RepositoryWriteAccess connection,
		ProductInstanceId productInstanceId)
	{
		var unknownObject = connection
			.GetProductInstance(productInstanceId);

		// The instance is passed read-only because this path only reads its current placement.
		TransformationMatrix originalP = _productInstanceTransformer
			.GetTransformationMatrix(unknownObject.AsReadOnly());

		return originalP;
	}

	#endregion

	/// <summary>
	/// Per-joint result holding which object to move, its translation, and the provider's extra
	/// data used for families.
	/// </summary>
	private readonly record struct NewJoint(ProductInstanceOrFamilyId JointId, TransformationMatrixStruct Transformation,
		MovedObjectAdditionalParameters AdditionalParameters);

	/// <summary>
	/// Per-trace result holding the axis instance and its new end points, already expressed in that
	/// instance's coordinates.
	/// </summary>
	private readonly record struct NewTrace(IProductInstance Object,
		Position3D BeginInProductInstanceCoordinates, Position3D EndInProductInstanceCoordinates);
}
