using System;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView
{
	/// <summary>
	/// Расширения снимка текстового стиля до учётной модели стиля таблицы.
	/// </summary>
	internal static class McTableTextStyleSnapshotExtensions
	{
		/// <summary>
		/// Маска полей семейства и шага в состоявшем pitchAndFamily.
		/// </summary>
		private const int PitchMask = 0x03;

		private const int FamilyMask = 0xF0;

		/// <summary>
		/// Преобразует снимок текстового стиля в учётный стиль таблицы.
		/// </summary>
		/// <param name="textStyle">Снимок текстового стиля table.</param>
		/// <returns>Учётный стиль таблицы.</returns>
		public static TableTemplateTextStyle ToTableTextStyle(this McTableTextStyleSnapshot textStyle)
		{
			Guard.ThrowIf.Argument.IsNull(textStyle);

			// The value packs pitch in the low two bits and family in the high four bits, e.g.
			// 0x22 is Swiss family with variable pitch.
			var pitchAndFamily = textStyle.PitchAndFamily;
			// Any bit outside the pitch and family masks is rejected up front, so the two
			// converters only see bits they know. For example 0x25 is refused because bit 0x04 is
			// set.
			if ((pitchAndFamily & ~(PitchMask | FamilyMask)) is not 0)
			{
				throw new ArgumentOutOfRangeException(nameof(textStyle), pitchAndFamily, null);
			}

			// Text size arrives in millimeters and is stored in meters; a negative size or a
			// non-positive XScale throws through CreateOrThrow.
			return new TableTemplateTextStyle
				(
					textStyle.Name,
					textStyle.FileName,
					Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(textStyle.TextSize)),
					textStyle.Bold,
					textStyle.Italic,
					textStyle.Typeface,
					textStyle.Charset,
					ConvertPitch(pitchAndFamily),
					ConvertFamily(pitchAndFamily),
					new Angle(ValueObjectsAccess.Radian.FromRadian(textStyle.ObliquingAngle)),
					textStyle.BigFontFileName,
					ValueObjectsAccess.PositiveScalar.CreateOrThrow(textStyle.XScale)
				);
		}

		/// <summary>
		/// Преобразует состоявшийся шаг текста в учётный шаг таблицы.
		/// </summary>
		/// <param name="pitchAndFamily">Состоявшийся байт шага и семейства.</param>
		/// <returns>Шаг текста.</returns>
		private static TableFontPitch ConvertPitch(int pitchAndFamily)
		{
			// Pitch value 3 passes the mask check but has no mapping, so it throws here.
			return (pitchAndFamily & PitchMask) switch
			{
				0 => TableFontPitch.Default,
				1 => TableFontPitch.Fixed,
				2 => TableFontPitch.Variable,
				_ => throw new ArgumentOutOfRangeException(nameof(pitchAndFamily), pitchAndFamily, null),
			};
		}

		/// <summary>
		/// Преобразует состоявшееся семейство текста в учётное семейство таблицы.
		/// </summary>
		/// <param name="pitchAndFamily">Состоявшийся байт шага и семейства.</param>
		/// <returns>Семейство текста.</returns>
		private static TableFontFamily ConvertFamily(int pitchAndFamily)
		{
			// Only families 0x00 to 0x50 are mapped; 0x60 and above pass the mask check and throw
			// here.
			return (pitchAndFamily & FamilyMask) switch
			{
				0 => TableFontFamily.Any,
				0x10 => TableFontFamily.Roman,
				0x20 => TableFontFamily.Swiss,
				0x30 => TableFontFamily.Modern,
				0x40 => TableFontFamily.Script,
				0x50 => TableFontFamily.Decorative,
				_ => throw new ArgumentOutOfRangeException(nameof(pitchAndFamily), pitchAndFamily, null),
			};
		}
	}
}
