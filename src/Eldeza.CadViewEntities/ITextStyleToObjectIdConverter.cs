/*
 * Declares the conversion from an optional text style to a drawing object id.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.Drawing;

namespace Eldeza.CadViewEntities;

public interface ITextStyleToObjectIdConverter
{
    ObjectId GetTextStyleId(TextStyle? textStyle);
}
