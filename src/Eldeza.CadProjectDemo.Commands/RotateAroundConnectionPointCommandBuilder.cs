/*
 * Shows the ELDEZA_ROTATE_AROUND_CONNECTION_POINT menu entry only when TryGetSingle yields one
 * selected object. That object must be a SpaceRigidViewEntity that is an instance of a visible
 * product, which is the same test the command applies after selection.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;

using Prisarix.Extensions;

using System;
using System.Collections.Generic;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class RotateAroundConnectionPointCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
	public override String Name => nameof(RotateAroundConnectionPointCommandBuilder);
	
	protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
		SelectedCadObjectsCollection objects)
	{
		if (Support(objects))
		{
			yield return new MenuCommand(
				"ELDEZA_ROTATE_AROUND_CONNECTION_POINT",
				Strings.RotateAroundAlongConnectionAxis);
		}
	}

	private Boolean Support(SelectedCadObjectsCollection objects)
	{
		if (!objects.CadDbObjects.TryGetSingle(out var cadDbObject) ||
			cadDbObject is not SpaceRigidViewEntity entity)
		{
			return false;
		}

		return entity.IsEntityAnInstanceOfVisibleProduct(out _);
	}
}
