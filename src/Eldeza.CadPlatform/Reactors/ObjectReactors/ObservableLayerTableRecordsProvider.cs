/*
 * Feeds every layer table record of a database to database object reactors.
 * IsObjectAssumingSubscription accepts any record without looking at its arguments.
 * ForeachObjectAssumingSubscription opens the layer table, walks its records and invokes the
 * action for each one that opens for read.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.Cookies;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
	[DocumentClass("Провайдер акутальных объектов таблицы слоев.",
		"Возвращает все слои таблицы.")]
	[TypeForActivator]
	public sealed class ObservableLayerTableRecordsProvider : IDbObjectReactorObservableObjectsProvider<IDbLayerTableRecord>
	{
		public bool IsObjectAssumingSubscription(CadEnvironment cadEnvironment,
			CadDatabaseReadonlyCookie database, IDbLayerTableRecord objectToCheck)
		{
			// No argument is used, so none is checked, and every record passes, null included.
			return true;
		}

		public void ForeachObjectAssumingSubscription(CadEnvironment cadEnvironment,
			CadDatabaseReadonlyCookie database, CadEnvironmentAction<IDbLayerTableRecord> objectAssumingSubscriptionAction)
		{
			Guard.ThrowIf.Argument.IsNull(objectAssumingSubscriptionAction, nameof(objectAssumingSubscriptionAction));
			Guard.ThrowIf.Argument.IsNull(database, nameof(database));
			Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

			using var layerTable = cadEnvironment.OpenCadObjectService.OpenLayerTableOrThrow(database);
			var enumerator = layerTable.Object.GetTableRecords(false);
			// The loop variable is typed explicitly as ObjectId, so each element of the
			// enumeration is cast to it.
			foreach (ObjectId dbId in enumerator)
			{
				// Records that can't be opened for read are skipped rather than aborting the walk.
				if (!cadEnvironment.OpenCadObjectService.TryOpen<IDbLayerTableRecord>(dbId,
					OpenMode.ForRead, true, out var entity))
					continue;

				// The cookie lives for one iteration only, so the entity given to the action
				// shouldn't be kept after the action returns.
				using var cadObjectCookie = entity.ToCookie();
				objectAssumingSubscriptionAction.Invoke(cadEnvironment, entity);
			}
		}
	}
}
