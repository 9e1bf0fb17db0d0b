/*
 * A do-nothing ILineTypeToObjectIdConverter, shared through its single static Instance, that
 * returns ObjectId.Null for every line type it is given.
 */
using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

public sealed class DummyLineTypeToObjectIdConverter: ILineTypeToObjectIdConverter
{
	DummyLineTypeToObjectIdConverter() { }

	public static readonly DummyLineTypeToObjectIdConverter Instance = new DummyLineTypeToObjectIdConverter();

	public ObjectId GetLineTypeId(LineType lineType) => ObjectId.Null;
}
