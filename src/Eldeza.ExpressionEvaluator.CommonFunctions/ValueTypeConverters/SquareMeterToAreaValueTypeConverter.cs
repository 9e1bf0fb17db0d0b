using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class SquareMeterToAreaValueTypeConverter : ValueTypeConverter<SquareMeter, Area>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="squareMeter">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override Area Convert(ExpressionEvaluationContext context, SquareMeter squareMeter) =>
			Area.CreateOrThrow(squareMeter);
	}
}
