/*
 * Project-document CAD command that places a grip point. The base class supplies the product and
 * the insert position. SendInsertObjectCommandAsync then sends an AddGripPointCommand with a fixed
 * size and an unrotated placement at that position.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.Base;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Griping;

namespace Eldeza.CadProjectDemo.Commands
{
	[ProjectDocumentCadCommand("ELDEZA_COMMON", "Eldeza_AddGrip", typeof(AddGripCommandDescriptionProvider), ModalCadCommandType.Regular)]
	public sealed class AddGripCommand : DwgViewInsertObjectCommand
	{
		/// <summary>
		/// Fixed grip size of 0.02 meters, built once for the type; CreateOrThrow would fail type
		/// initialization if the value were rejected.
		/// </summary>
		private static readonly Length GripSize = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(0.02));

		private readonly IConcurrentRepositoryCommandsClient _commandsClient;

		public AddGripCommand(IConcurrentRepositoryCommandsClient commandsClient, IConcurrentModelProjectDocumentCommandExecutionValidator validator)
			: base(validator)
		{
			Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

			_commandsClient = commandsClient;
		}

		protected override CadTask SendInsertObjectCommandAsync(ModelId productId, Position3D insertPosition)
		{
			// The standard X, Y and Z axes keep the grip unrotated, so the matrix only moves it to
			// insertPosition.
			var transformationMatrix = new TransformationMatrix(insertPosition, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
			_commandsClient.SendCommand(new AddGripPointCommand(productId, transformationMatrix, GripSize));
			// No result from SendCommand is awaited; the returned task is already complete, so the
			// caller continues straight away.
			return CadTask.CompletedTask;
		}
	}
}
