using System;
using Eldeza.ModelsRepository.BasicData.Common.Enums;

namespace Eldeza.CadViewEntities.EntityTraitsConverters;

static class LineTypeToCadConverter
{
	/// <summary>
	/// Maps each model line type to the drawing line type of the same name. Any other value,
	/// including an undefined cast integer, throws ArgumentOutOfRangeException.
	/// </summary>
	public static Eldeza.CadPlatform.Drawing.LineType Convert(LineType lineType) => lineType switch
	{
		LineType.Continuous      => CadPlatform.Drawing.LineType.Continuous,
		LineType.AlternateDashed => CadPlatform.Drawing.LineType.AlternateDashed,
		LineType.AlternateDotted => CadPlatform.Drawing.LineType.AlternateDotted,
		LineType.VariableDashed  => CadPlatform.Drawing.LineType.VariableDashed,
		_                        => throw new ArgumentOutOfRangeException(nameof(lineType), lineType, null),
	};
}
