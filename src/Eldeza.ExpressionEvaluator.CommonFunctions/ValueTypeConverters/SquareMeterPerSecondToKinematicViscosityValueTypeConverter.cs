using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.HVAC;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class SquareMeterPerSecondToKinematicViscosityValueTypeConverter : ValueTypeConverter<SquareMeterPerSecond, KinematicViscosity>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="squareMeterPerSecond">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		public override KinematicViscosity Convert(ExpressionEvaluationContext context, SquareMeterPerSecond squareMeterPerSecond) =>
			KinematicViscosity.CreateOrThrow(squareMeterPerSecond);
	}
}
