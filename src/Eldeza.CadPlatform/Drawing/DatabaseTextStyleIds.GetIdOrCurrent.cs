using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Drawing;

public sealed partial class DatabaseTextStyleIds
{
	/// <summary>
	/// The text style's id, or the database's current text style's where there is no style or the
	/// database lacks it.
	/// </summary>
	public ObjectId GetIdOrCurrent(TextStyle? textStyle) =>
		textStyle is { } style && _textStyleIds.TryGetValue(style, out ObjectId textStyleId) ? textStyleId : _currentTextStyleId;
}
