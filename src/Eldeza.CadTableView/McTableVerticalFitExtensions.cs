using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView
{
	/// <summary>
	/// Расширения вертикального положения таблицы САПР на колонке.
	/// </summary>
	internal static class McTableVerticalFitExtensions
	{
		/// <summary>
		/// Преобразует вертикальное положение таблицы САПР на колонке в вертикальное положение таблицы на колонке.
		/// </summary>
		/// <param name="fit">Вертикальное положение таблицы САПР на колонке.</param>
		/// <returns>Вертикальное положение таблицы на колонке.</returns>
		public static TableVerticalFit ToTableFit(this McTableVerticalFit fit)
		{
			// Unspecified is carried over as its own value and not replaced by a concrete
			// position; unknown values throw.
			return fit switch
			{
				McTableVerticalFit.Top => TableVerticalFit.Top,
				McTableVerticalFit.Middle => TableVerticalFit.Middle,
				McTableVerticalFit.Bottom => TableVerticalFit.Bottom,
				McTableVerticalFit.Unspecified => TableVerticalFit.Unspecified,
				_ => throw new ArgumentOutOfRangeException(nameof(fit), fit, null),
			};
		}
	}
}
