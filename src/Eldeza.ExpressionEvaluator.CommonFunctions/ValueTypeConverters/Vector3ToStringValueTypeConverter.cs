using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class Vector3ToStringValueTypeConverter : ValueTypeConverter<Vector3, string>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="from">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override string Convert(ExpressionEvaluationContext context, Vector3 from) =>
			$"X: {from.X.ToString("0.###;-0.###;0")}, Y: {from.Y.ToString("0.###;-0.###;0")}, Z: {from.Z.ToString("0.###;-0.###;0")}";
	}
}
