using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Electricity;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class WattToPowerValueTypeConverter : ValueTypeConverter<Watt, Power>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="watt">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override Power Convert(ExpressionEvaluationContext context, Watt watt) =>
			Power.CreateOrThrow(watt);
	}
}
