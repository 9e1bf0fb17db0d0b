/*
 * Contributes one context-menu entry, ELDEZA_REVERSE_CONNECTION_POINT_NORMAL, labelled with the
 * ReverseConnectionPointNormalCommand string. The ConnectionPointCommandBuilder base class decides
 * which selections show it.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.Editor.Basic.Events.Resources;

using System;
using System.Collections.Generic;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ReverseConnectionPointNormalCommandBuilder : ConnectionPointCommandBuilder
{
	public override String Name => nameof(ReverseConnectionPointNormalCommandBuilder);
	
	protected override IEnumerable<MenuCommand> GetContextMenuCommandsInternal()
	{
		yield return new MenuCommand("ELDEZA_REVERSE_CONNECTION_POINT_NORMAL", Strings.ReverseConnectionPointNormalCommand);
	}
}
