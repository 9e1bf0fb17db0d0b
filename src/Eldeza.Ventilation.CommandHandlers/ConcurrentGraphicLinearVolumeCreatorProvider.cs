/*
 * Chooses the graphic linear volume creator for a command by asking each specialized creator
 * whether it supports the input. No match gives the default creator, exactly one match gives that
 * creator, and more than one makes TryProvide return false, so the caller can report the
 * ambiguity.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGraphicLinearVolumeCreatorProvider : IConcurrentGraphicLinearVolumeCreatorProvider
{
	private readonly ConstantList<IConcurrentGraphicLinearVolumeCreator> _graphicLinearVolumeCreators;
	private readonly IConcurrentDefaultGraphicLinearVolumeCreator _defaultGraphicLinearVolumeCreator;

	public ConcurrentGraphicLinearVolumeCreatorProvider(
		IReadOnlyList<IConcurrentGraphicLinearVolumeCreator> graphicLinearVolumeCreators,
		IConcurrentDefaultGraphicLinearVolumeCreator defaultGraphicLinearVolumeCreator)
	{
		Guard.ThrowIf.Argument.IsNull(graphicLinearVolumeCreators);
		Guard.ThrowIf.Argument.IsNull(defaultGraphicLinearVolumeCreator);

		// The default creator may also be registered in the injected list; removing it by
		// reference keeps its unconditional Support from counting, since it would otherwise turn
		// every single specialized match into two matches.
		_graphicLinearVolumeCreators = graphicLinearVolumeCreators
			.Where(creator => creator != defaultGraphicLinearVolumeCreator)
			.ToConstantList();

		_defaultGraphicLinearVolumeCreator = defaultGraphicLinearVolumeCreator;
	}

	public bool TryProvide(CreateLinearVolumeCommand input,
		RepositoryWriteAccess access,
		[MaybeNullWhen(false)] out IConcurrentGraphicLinearVolumeCreator graphicLinearVolumeCreator)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		var supportedCreatorCount = GetSupportedLinearVolumeCreatorCount(
			input, access.ReadAccess, out var linearVolumeCreator);

		switch (supportedCreatorCount)
		{
		case 0:
			graphicLinearVolumeCreator = _defaultGraphicLinearVolumeCreator;
			return true;
		case 1:
			// With a count of 1 the loop has assigned the one match, so this guard only protects
			// that invariant.
			Guard.ThrowIf.Variable.IsNull(linearVolumeCreator, nameof(supportedCreatorCount));
			graphicLinearVolumeCreator = linearVolumeCreator;
			return true;
		// For example, two supporting creators give a count of 2, and the method returns false
		// with a null creator.
		default:
			graphicLinearVolumeCreator = null;
			return false;
		}
	}

	private int GetSupportedLinearVolumeCreatorCount(CreateLinearVolumeCommand commandParameters,
		IRepositoryReadAccess readAccess,
		out IConcurrentGraphicLinearVolumeCreator? linearVolumeCreator)
	{
		linearVolumeCreator = null;
		var result = 0;

		// Every creator is asked, with no early exit; the out value holds the last supporting
		// creator, which matters only when the count is 1.
		foreach (var creator in _graphicLinearVolumeCreators)
		{
			if (!creator.Support(commandParameters, readAccess))
				continue;

			result++;

			linearVolumeCreator = creator;
		}

		return result;
	}
}
