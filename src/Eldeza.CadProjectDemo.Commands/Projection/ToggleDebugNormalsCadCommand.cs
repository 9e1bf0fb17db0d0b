/*
 * Registers a project-document command that toggles whether debug normals are drawn. It replaces
 * the shared debug drawing configurator's normal settings with a copy whose ShowNormals is
 * negated, then queues a view regeneration. The command keeps no state of its own: the
 * configurator passed to the constructor carries the setting between runs. Execution is never
 * refused.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadViewEntities.DebugDrawing;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands.Projection
{
	[ProjectDocumentCadCommandAttribute("ELDEZA_COMMON", "ELDEZA_TOGGLE_DEBUG_NORMALS",
		typeof(ToggleDebugNormalsDescriptionProvider), ModalCadCommandType.None)]
	internal sealed class ToggleDebugNormalsCadCommand : IProjectDocumentCommand
	{
		private readonly IConcurrentDebugDrawingConfigurator _debugDrawingConfigurator;

		public ToggleDebugNormalsCadCommand(IConcurrentDebugDrawingConfigurator debugDrawingConfigurator)
		{
			Guard.ThrowIf.Argument.IsNull(debugDrawingConfigurator, nameof(debugDrawingConfigurator));

			_debugDrawingConfigurator = debugDrawingConfigurator;
		}

		/// <summary>
		/// Completes synchronously and never reads parameters; a null provider throws before any
		/// setting changes.
		/// </summary>
		public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

			// Only ShowNormals is flipped; the winding order and multiplier set by the configure
			// command are kept.
			_debugDrawingConfigurator.NormalDrawingSettings = _debugDrawingConfigurator.NormalDrawingSettings with
			{
				ShowNormals = !_debugDrawingConfigurator.NormalDrawingSettings.ShowNormals
			};
			
			// Queued REGEN redraws the view after the command returns so the change becomes
			// visible.
			provider.CadEnvironment.DocManager.SendStringToExecute(CommandHelper.Format("REGEN"), true, false, true);

			return CadTask.CompletedTask;
		}

		/// <summary>
		/// The error string stays empty because this check always returns true.
		/// </summary>
		public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
		{
			errorString = string.Empty;
			return true;
		}
	}
}
