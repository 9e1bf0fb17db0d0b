using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The second argument of the data enum attribute differs from other data enums here; member values
/// are the implicit 0 and 1, matching their constant names.
/// </summary>
[DataEnum("{C0C003B6-DA37-44A4-8737-DCA02777E08C}", true)]
[LocalizeEnum(typeof(Strings), "ResizeMode")]
[PublicAPI]
public enum GraphicSymbolResizeMode
{
	/// <summary>
	/// Specify to resize a graphic symbol initialized from a block to the same dimensions as an object.
	/// </summary>
	[DataEnumConstantName(0)]
	[LocalizeEnumMember("MatchObjectDimensions")]
	MatchObjectDimensions,

	/// <summary>
	/// This mode is used in case of a 2D product, a wired connecting point as a geometrical block,
	/// and a tracing axis of an object sample. Align two connecting points of the block
	/// with the ends of the specified axis of the object sample.
	/// </summary>
	[DataEnumConstantName(1)]
	[LocalizeEnumMember("MatchConnectionPoints")]
	MatchConnectionPoints
}
