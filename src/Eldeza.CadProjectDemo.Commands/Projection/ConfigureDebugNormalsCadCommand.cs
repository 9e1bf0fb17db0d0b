/*
 * Configures normal debug drawing. It asks first for a winding order keyword and then for a normal
 * magnitude multiplier, and each answer updates the shared configurator's NormalDrawingSettings
 * through a record `with` copy. The two prompts are independent: cancelling or giving an invalid
 * answer to one leaves that setting unchanged and does not skip the other. The command then queues
 * REGEN so the drawing is regenerated with the new settings.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewEntities.DebugDrawing;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Services;
using InputManager = Eldeza.CadPlatform.Services.InputManager;

namespace Eldeza.CadProjectDemo.Commands.Projection
{
	[ProjectDocumentCadCommandAttribute("ELDEZA_COMMON", "ELDEZA_CONFIGURE_DEBUG_NORMALS",
		typeof(ConfigureDebugNormalsDescriptionProvider), ModalCadCommandType.None)]
	internal sealed class ConfigureDebugNormalsCadCommand : IProjectDocumentCommand
	{
		private readonly IConcurrentDebugDrawingConfigurator _debugDrawingConfigurator;

		public ConfigureDebugNormalsCadCommand(IConcurrentDebugDrawingConfigurator debugDrawingConfigurator)
		{
			Guard.ThrowIf.Argument.IsNull(debugDrawingConfigurator, nameof(debugDrawingConfigurator));

			_debugDrawingConfigurator = debugDrawingConfigurator;
		}

		public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
		{
			Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

			CadEnvironment environment = provider.CadEnvironment;

			SelectWindingOrderForNormal(environment.InputManager);
			SelectNormalMagnitudeMultiplier(environment.InputManager);

			// Queues a REGEN so the debug normals are redrawn; it runs whether or not any setting
			// changed.
			environment.DocManager.SendStringToExecute(CommandHelper.Format("REGEN"), true, false, true);
			
			return CadTask.CompletedTask;
		}

		private void SelectNormalMagnitudeMultiplier(InputManager inputManager)
		{
			if (!inputManager.TryGetReal(Resources.Strings.SelectNormalMagnitudeMultiplier,
					out double normalLengthMultiplier))
			{
				return;
			}

			// NaN and infinite values are ignored and the old multiplier is kept. Zero and
			// negative values pass through unchanged.
			if (double.IsNaN(normalLengthMultiplier) || double.IsInfinity(normalLengthMultiplier))
			{
				return;
			}

			// The `with` copy replaces only the multiplier and keeps the winding order set by the
			// earlier prompt.
			_debugDrawingConfigurator.NormalDrawingSettings = _debugDrawingConfigurator.NormalDrawingSettings with
			{
				NormalMagnitudeMultiplier = normalLengthMultiplier
			};
		}

		private void SelectWindingOrderForNormal(InputManager inputManager)
		{
			// Continues only when a keyword was actually entered. The answer is then compared
			// case-insensitively with the three winding order keywords, and an unmatched value
			// changes nothing.
			if (inputManager.TryGetKeyWord(Resources.Strings.SelectWindingOrderForNormal,
					Resources.Strings.WindingOrderKeyWords,
					TextInputOptions.NoUppercaseLetters | TextInputOptions.RejectNullInput, out string value) !=
				KeyWordStatus.KeywordEntered)
			{
				return;
			}

			if (value.Equals(Resources.Strings.WindingOrderKeyWordCounterClockWise,
					StringComparison.OrdinalIgnoreCase))
			{
				_debugDrawingConfigurator.NormalDrawingSettings = _debugDrawingConfigurator.NormalDrawingSettings with
				{
					WindingOrderForNormal = WindingOrderForNormal.CounterClockwise
				};
			}
			else if (value.Equals(Resources.Strings.WindingOrderKeyWordClockWise, StringComparison.OrdinalIgnoreCase))
			{
				_debugDrawingConfigurator.NormalDrawingSettings = _debugDrawingConfigurator.NormalDrawingSettings with
				{
					WindingOrderForNormal = WindingOrderForNormal.Clockwise
				};
			}
			else if (value.Equals(Resources.Strings.WindingOrderKeyWordBoth, StringComparison.OrdinalIgnoreCase))
			{
				_debugDrawingConfigurator.NormalDrawingSettings = _debugDrawingConfigurator.NormalDrawingSettings with
				{
					WindingOrderForNormal = WindingOrderForNormal.Both
				};
			}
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
