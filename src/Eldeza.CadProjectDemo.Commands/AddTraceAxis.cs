/*
 * Adds a 3D space-view context-menu entry that, when chosen, has the base executor send the
 * ELDEZA_ADD_TRACE_AXIS command. The descriptor supplies the entry's Id, localized name and icon.
 * The attribute binds the executor to that descriptor within the project lifetime scope.
 */
using System.Drawing;
using Eldeza.CadCommands.Utils;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ContextMenu;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands;

internal sealed class AddTraceAxisDescriptor : SpaceViewCadCommandContextMenuCommandDescriptor
{
   public override string Id => "AddTraceAxis";

   public override string Name { get; } = Strings.AddTraceAxis;

   public override Bitmap Icon { get; } = Images.AddTraceAxis;
}

[ContextMenuCommand(typeof(AddTraceAxisDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class AddTraceAxis : Space3DViewCadCommandContextMenuCommandExecutor
{
   public AddTraceAxis(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
      : base(commandFromProjectExplorerExecutor)
   {
      ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor, nameof(commandFromProjectExplorerExecutor));
   }

   /// <summary>
   /// Must equal the name under which the target CAD command is registered.
   /// </summary>
   protected override string Command
      => "ELDEZA_ADD_TRACE_AXIS";
}
