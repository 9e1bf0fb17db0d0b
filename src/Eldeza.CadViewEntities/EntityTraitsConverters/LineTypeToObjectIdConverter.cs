/*
 * Resolves a drawing line type to an ObjectId by handing it to a shared concurrent converter,
 * together with the entity database provider given at construction. The class keeps no state
 * besides these two references, so each result is whatever that converter returns for this
 * provider.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.CadPlatform.CadObjectInheritors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

public sealed class LineTypeToObjectIdConverter: ILineTypeToObjectIdConverter
{
	public LineTypeToObjectIdConverter(IEntityDatabaseProvider               entityDatabaseProvider,
	                                   IConcurrentLineTypeToObjectIdConverter lineTypeToObjectIdConverter)
	{
		// Both dependencies are checked here, so a missing one fails at construction instead of on
		// the first GetLineTypeId call.
		Guard.ThrowIf.Argument.IsNull(lineTypeToObjectIdConverter, nameof(lineTypeToObjectIdConverter));
		Guard.ThrowIf.Argument.IsNull(entityDatabaseProvider,      nameof(entityDatabaseProvider));

		_entityDatabaseProvider      = entityDatabaseProvider;
		_lineTypeToObjectIdConverter = lineTypeToObjectIdConverter;
	}

	readonly IEntityDatabaseProvider               _entityDatabaseProvider;
	readonly IConcurrentLineTypeToObjectIdConverter _lineTypeToObjectIdConverter;

	public ObjectId GetLineTypeId(LineType lineType) =>
		_lineTypeToObjectIdConverter.Convert(_entityDatabaseProvider, lineType);
}
