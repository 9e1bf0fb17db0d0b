/*
 * Resolves a LineType value to a CAD ObjectId for that line type.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.Drawing;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

public interface ILineTypeToObjectIdConverter
{
	ObjectId GetLineTypeId(LineType lineType);
}
