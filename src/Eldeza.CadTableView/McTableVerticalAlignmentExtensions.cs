using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView
{
	/// <summary>
	/// Расширения вертикального положения текста ячеек в таблице САПР.
	/// </summary>
	internal static class McTableVerticalAlignmentExtensions
	{
		/// <summary>
		/// Преобразует вертикальное положение текста ячеек в таблице САПР в вертикальное положение текста ячеек в таблице.
		/// </summary>
		/// <param name="alignment">Вертикальное положение текста ячеек в таблице САПР.</param>
		/// <returns>Вертикальное положение текста ячеек в таблице.</returns>
		public static TableVerticalAlignment ToTableAlignment(this McTableVerticalAlignment alignment)
		{
			// Any value outside Top, Middle and Bottom throws rather than falling back to a
			// default alignment.
			return alignment switch
			{
				McTableVerticalAlignment.Top => TableVerticalAlignment.Top,
				McTableVerticalAlignment.Middle => TableVerticalAlignment.Middle,
				McTableVerticalAlignment.Bottom => TableVerticalAlignment.Bottom,
				_ => throw new ArgumentOutOfRangeException(nameof(alignment), alignment, null),
			};
		}
	}
}
