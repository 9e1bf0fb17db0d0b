using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class ZeroToOneScalarToDoubleValueTypeConverter : ValueTypeConverter<ZeroToOneScalar, double>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="scalar">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override double Convert(ExpressionEvaluationContext context, ZeroToOneScalar scalar) =>
			(double)scalar;
	}
}
