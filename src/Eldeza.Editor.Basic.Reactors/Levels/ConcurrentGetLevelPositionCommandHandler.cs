/*
 * Reads a level's position. TryHandle opens a read connection, gets the level's global
 * transformation through the transformation provider, and returns the matrix's translation as a
 * Position3D. A level id with an empty context id yields false and Position3D.Zero; any other id
 * yields true.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Levels;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGetLevelPositionCommandHandler
	: IConcurrentRepositoryCommandHandler<Position3D, GetLevelPositionCommand>
{
	private readonly IConcurrentRepository _concurrentRepository;
	private readonly IConcurrentProductInstanceTransformationProvider _transformationProvider;

	public ConcurrentGetLevelPositionCommandHandler(
		IConcurrentRepository concurrentRepository,
		IConcurrentProductInstanceTransformationProvider transformationProvider)
	{
		Guard.ThrowIf.Argument.IsNull(transformationProvider);
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);

		_concurrentRepository = concurrentRepository;
		_transformationProvider = transformationProvider;
	}

	public bool TryHandle(GetLevelPositionCommand input, out Position3D output)
	{
		Guard.ThrowIf.Argument.IsNull(input);
		output = Position3D.Zero;

		// The connection is handed to the helper so the provider reads through it while it is
		// open; it is disposed when TryHandle returns.
		using var readConnection = _concurrentRepository.ReadConnection();

		if (!TryGetLevelGlobalTransformation(readConnection, input.LevelId, out var transformationMatrix))
			return false;

		output = transformationMatrix.Translation;
		return true;
	}

	private bool TryGetLevelGlobalTransformation(
		IRepositoryReadConnection readConnection,
		InstanceId levelId,
		out TransformationMatrixStruct transformationMatrix)
	{
		transformationMatrix = TransformationMatrixStruct.Identity;
		// Ids with an empty context id are rejected before the provider is called, so the matrix
		// stays Identity.
		if (levelId.ContextId.IsEmpty())
			return false;

		// Only the bottom instance id of the level id is used to build the ProductInstanceId.
		transformationMatrix = _transformationProvider.GetProductInstanceTransformation(
			readConnection, new ProductInstanceId(levelId.GetBottomInstanceId()));
		return true;
	}
}
