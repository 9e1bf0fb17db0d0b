/*
 * Toggles bounding-box debug drawing. Each run inverts ShowBoundingBoxes on the shared debug
 * drawing configurator, so two runs restore the original state. It then queues REGEN so the change
 * appears in the drawing. The command needs no user input and can always run.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadViewEntities.DebugDrawing;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands.Projection
{
	[ProjectDocumentCadCommandAttribute("ELDEZA_COMMON", "ELDEZA_TOGGLE_DEBUG_BOUNDING_BOXES",
		typeof(ToggleDebugBoundingBoxesDescriptionProvider), ModalCadCommandType.None)]
	internal sealed class ToggleDebugBoundingBoxesCadCommand : IProjectDocumentCommand
	{
		private readonly IConcurrentDebugDrawingConfigurator _debugDrawingConfigurator;

		public ToggleDebugBoundingBoxesCadCommand(IConcurrentDebugDrawingConfigurator debugDrawingConfigurator)
		{
			Guard.ThrowIf.Argument.IsNull(debugDrawingConfigurator, nameof(debugDrawingConfigurator));

			_debugDrawingConfigurator = debugDrawingConfigurator;
		}

		public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
			
			// The state lives in the configurator rather than in the command, so every run flips
			// the current shared value.
			_debugDrawingConfigurator.ShowBoundingBoxes = !_debugDrawingConfigurator.ShowBoundingBoxes;
			
			// Without a regeneration the drawing would keep showing the old bounding-box state.
			provider.CadEnvironment.DocManager.SendStringToExecute(CommandHelper.Format("REGEN"), true, false, true);

			return CadTask.CompletedTask;
		}

		/// <summary>
		/// The command can always run, with an empty error string.
		/// </summary>
		public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
		{
			errorString = string.Empty;
			return true;
		}
	}
}
