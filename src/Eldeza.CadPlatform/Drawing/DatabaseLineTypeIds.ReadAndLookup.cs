using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadPlatform.Drawing;

public sealed partial class DatabaseLineTypeIds
{
	/// <summary>
	/// The ids of the database's line types: those loaded from a file as far as the line type table holds
	/// them, the host's own ones by their getters.
	/// </summary>
	public static DatabaseLineTypeIds Read(OpenCadObjectService openService, CadDatabaseReadonlyCookie database)
	{
		Guard.ThrowIf.Argument.IsNull(database);

		using var lineTypeTable = openService.OpenLineTypeTableOrThrow(database, OpenMode.ForRead);
		var lineTypeIds = ConstantDictionary.CreateBuilder<LineType, ObjectId>(FileLineTypes.Count + PredefinedLineTypeIdGetters.Count);
		foreach (var fileLineType in FileLineTypes)
		{
			if (lineTypeTable.Object.Has(fileLineType.Attribute.Name))
				lineTypeIds.Add(fileLineType.Value, lineTypeTable.Object.GetAt(fileLineType.Attribute.Name, false));
		}

		foreach (var predefinedLineType in PredefinedLineTypeIdGetters)
			lineTypeIds.Add(predefinedLineType.Key, predefinedLineType.Value(database));

		return new DatabaseLineTypeIds(lineTypeIds.MoveToConstant(), database.GetLineTypeContinuousId());
	}

	/// <summary>
	/// The line type's id, or the continuous line type's where the database lacks it.
	/// </summary>
	public ObjectId GetIdOrContinuous(LineType lineType) =>
		_lineTypeIds.TryGetValue(lineType, out ObjectId lineTypeId) ? lineTypeId : _continuousId;
}
