/*
 * Decides which entities of type TEntity a database object reactor should follow: those whose
 * block id equals the record id taken from the database's block table.
 * IsObjectAssumingSubscription tests one entity that way. ForeachObjectAssumingSubscription walks
 * the model space record of the same database and calls the action for each object that opens as
 * TEntity. Both methods open the block table themselves and dispose it on return.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.ObjectReactors
{
	[DocumentClass("Провайдер акутальных графических объектов.", "Возвращает графические объекты из пространства модели.")]
	[TypeForActivator]
	public sealed class
		ObservableDbEntitiesInModelSpaceProvider<TEntity> : IDbObjectReactorObservableObjectsProvider<TEntity>
		where TEntity : class, ICadDbEntity
	{
		public bool IsObjectAssumingSubscription(CadEnvironment cadEnvironment,
			CadDatabaseReadonlyCookie database, TEntity objectToCheck)
		{
			Guard.ThrowIf.Argument.IsNull(objectToCheck, nameof(objectToCheck));
			Guard.ThrowIf.Argument.IsNull(database, nameof(database));
			// cadEnvironment is a struct, so it is checked for initialization rather than for
			// null.
			Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

			using var blockTable = cadEnvironment.OpenCadObjectService.OpenBlockTableOrThrow(database);
			var modelSpaceId = objectToCheck.BlockId();
			// The local holds the entity's own block id, and it is compared with SpaceRecordId of
			// the opened table. The table stays open until the method returns.
			return modelSpaceId.Equals(blockTable.Object.SpaceRecordId());
		}

		public void ForeachObjectAssumingSubscription(CadEnvironment cadEnvironment,
			CadDatabaseReadonlyCookie database, CadEnvironmentAction<TEntity> objectAssumingSubscriptionAction)
		{
			Guard.ThrowIf.Argument.IsNull(objectAssumingSubscriptionAction, nameof(objectAssumingSubscriptionAction));
			Guard.ThrowIf.Argument.IsNull(database, nameof(database));
			Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

			var openCadObjectService = cadEnvironment.OpenCadObjectService;
			using var blockTable = openCadObjectService.OpenBlockTableOrThrow(database);
			using var modelSpaceCookie = openCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
			// The iterator comes from the model space record opened just above, so it must be
			// consumed before modelSpaceCookie is disposed at method end.
			var enumerator = modelSpaceCookie.Object.NewIterator(false);
			foreach (var dbId in enumerator)
			{
				// Ids that TryOpen can't open as TEntity for reading are skipped without error, so
				// the action sees only matching entities.
				if (!openCadObjectService.TryOpen<TEntity>(dbId, OpenMode.ForRead, true, out var entity))
					continue;

				// The cookie is scoped to one iteration and disposed right after the action
				// returns, so the action shouldn't keep the entity past its call.
				using var cadObjectCookie = entity.ToCookie();
				objectAssumingSubscriptionAction.Invoke(cadEnvironment, entity);
			}
		}
	}
}
