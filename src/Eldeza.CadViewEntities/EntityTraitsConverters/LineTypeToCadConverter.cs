using System;
using Eldeza.ModelsRepository.BasicData.Common.Enums;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

static class LineTypeToCadConverter
{
	/// <summary>
	/// Maps each model line type to the drawing line type in the same place. Any other value,
	/// including an undefined cast integer, throws ArgumentOutOfRangeException.
	/// </summary>
	public static Eldeza.CadPlatform.Drawing.LineType Convert(LineType lineType) => lineType switch
	{
		LineType.Continuous      => CadPlatform.Drawing.LineType.Continuous,
		LineType.Dashed          => CadPlatform.Drawing.LineType.DashedLine,
		LineType.DashDotThin     => CadPlatform.Drawing.LineType.ChainThinLine,
		LineType.DashDotThick    => CadPlatform.Drawing.LineType.ChainThickLine,
		_                        => throw new ArgumentOutOfRangeException(nameof(lineType), lineType, null),
	};
}
