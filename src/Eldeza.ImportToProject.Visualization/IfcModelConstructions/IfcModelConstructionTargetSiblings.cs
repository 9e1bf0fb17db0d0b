/*
 * Finds where a construction will be inserted relative to its owner, which is the last entry of
 * OwnersFromRoot. On success it returns the owner's placement and the target's siblings that share
 * the target's kind, in their given order. It fails, with both outputs null, when there is no
 * owner or the owner's placement is degenerate.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal static class IfcModelConstructionTargetSiblings
{
	public static bool TryCollectWithOwnerPlacement(
		IfcModelConstructionInsertionTarget target,
		[MaybeNullWhen(false)] out TransformationMatrix ownerPlacement,
		[MaybeNullWhen(false)] out List<IfcModelConstructionInfo> siblings)
	{
		Guard.ThrowIf.Argument.IsNull(target);
		ownerPlacement = null;
		siblings = null;
		var owners = target.OwnersFromRoot;
		if (owners.Count == 0)
		{
			return false;
		}

		var owner = owners[owners.Count - 1];
		if (ConstructionPlacements.IsDegeneratePlacement(owner.Placement))
		{
			return false;
		}

		var sameKindSiblings = new List<IfcModelConstructionInfo>();
		foreach (var sibling in target.Siblings)
		{
			if (sibling.Kind == target.Construction.Kind)
			{
				sameKindSiblings.Add(sibling);
			}
		}

		ownerPlacement = owner.Placement;
		siblings = sameKindSiblings;
		return true;
	}
}
