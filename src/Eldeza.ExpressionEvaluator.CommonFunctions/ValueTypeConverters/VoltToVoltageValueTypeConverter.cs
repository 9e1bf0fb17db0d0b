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
	internal sealed class VoltToVoltageValueTypeConverter : ValueTypeConverter<Volt, Voltage>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="volt">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override Voltage Convert(ExpressionEvaluationContext context, Volt volt) =>
			Voltage.CreateOrThrow(volt);
	}
}
