using Prisarix.Common.CodeConventions.Attributes;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class UintToStringValueTypeConverter : ValueTypeConverter<uint, string>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="from">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override string Convert(ExpressionEvaluationContext context, uint from) =>
			from.ToString();
	}
}
