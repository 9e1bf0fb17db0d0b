/*
 * Resolves a LineType value to the ObjectId of a line type in a given drawing database. The
 * converter keeps no state besides an injected provider. Each Convert call asks the database
 * provider for its current database and hands it, together with the line type, to the provider's
 * GetLineTypeIdOrDefault. The provider's result is returned unchanged.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing
{
	[DocumentClass("Конвертер вида линий из енама в ObjectId.",
		"Позволяет получить ObjectId вида линии, если тот уже загружен. Если отсутствует, вернет загрузит рекомендуемый.")]
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	[TypeForActivator]
	internal sealed class ConcurrentLineTypeToObjectIdConverter : IConcurrentLineTypeToObjectIdConverter
	{
		private readonly IConcurrentLineTypeObjectIdProvider _lineTypeObjectIdProvider;

		public ConcurrentLineTypeToObjectIdConverter(IConcurrentLineTypeObjectIdProvider lineTypeObjectIdProvider)
		{
			Guard.ThrowIf.Argument.IsNull(lineTypeObjectIdProvider, nameof(lineTypeObjectIdProvider));
			_lineTypeObjectIdProvider = lineTypeObjectIdProvider;
		}
		
		public ObjectId Convert(IEntityDatabaseProvider databaseProvider, LineType lineType)
		{
			Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));
			// The database is fetched anew on every call, so one converter instance can serve any
			// number of database providers.
			return _lineTypeObjectIdProvider.GetLineTypeIdOrDefault(databaseProvider.GetDatabase(), lineType);
		}
	}
}
