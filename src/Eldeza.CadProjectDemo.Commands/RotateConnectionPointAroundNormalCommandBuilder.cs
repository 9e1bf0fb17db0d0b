/*
 * Contributes the ELDEZA_ROTATE_CONNECTION_POINT_AROUND_NORMAL context-menu entry with the
 * RotateConnectionPointAroundNormalCommand label. As with the reverse-normal builder, the
 * ConnectionPointCommandBuilder base decides when it is shown.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.Editor.Basic.Events.Resources;

using System;
using System.Collections.Generic;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class RotateConnectionPointAroundNormalCommandBuilder : ConnectionPointCommandBuilder
{
	public override String Name => nameof(RotateConnectionPointAroundNormalCommandBuilder);
	
	protected override IEnumerable<MenuCommand> GetContextMenuCommandsInternal()
	{
		yield return new MenuCommand(
			"ELDEZA_ROTATE_CONNECTION_POINT_AROUND_NORMAL", Strings.RotateConnectionPointAroundNormalCommand);
	}
}
