/*
 * Builds the repository commands that place a table view on a sheet, all bound to the one source
 * view id given at construction. A new instance is created per request within the project lifetime
 * scope. One factory method creates an insertion at a given transformation. The other places the
 * table into a stamp identified by its family id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.CadProjectDemo.Commands.Tables
{
	/// <summary>
	/// Представляет набор команд репозитория,
	/// необходимых для размещения вида таблицы на листе.
	/// </summary>
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class TableReferencePlacementCommands: ITableReferencePlacementCommands, ITablePlacementCommands
	{
		private readonly ViewId _sourceViewId;

		/// <summary>
		/// Создаёт набор.
		/// </summary>
		/// <param name="sourceViewId">Идентификатор источника вставляемого вида таблицы.</param>
		public TableReferencePlacementCommands(ViewId sourceViewId)
		{
			_sourceViewId = sourceViewId;
		}

		/// <inheritdoc/>
		public IFallibleRepositoryCommand<EmptyOutput> CreateInsertCommand(
			ViewId sheetId,
			TransformationMatrix transformation)
		{
			// Only the transformation is checked; the view ids are passed on as given.
			Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));

			return new InsertTableReferenceCommand(_sourceViewId, sheetId, transformation);
		}

		/// <inheritdoc/>
		public IFallibleRepositoryCommand<EmptyOutput> CreatePlaceInStampCommand(ViewId sheetId, FamilyId stampId)
		{
			// The arguments go in the order sheet, stamp, then source, whereas the insert command
			// takes the source first; keep this order when editing either call.
			return new PlaceTableReferenceInStampCommand(sheetId, stampId, _sourceViewId);
		}
	}
}
