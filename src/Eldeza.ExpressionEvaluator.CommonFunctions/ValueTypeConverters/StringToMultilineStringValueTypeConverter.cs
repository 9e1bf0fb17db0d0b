using Eldeza.CommonValueObjects;

using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет конвертер перевода величины из одного типа значений в другой тип значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[ValueTypeConverter]
	internal sealed class StringToMultilineStringValueTypeConverter : ValueTypeConverter<string, MultilineString>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="from">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="from"/> равно <see langword="null"/>.</exception>
		public override MultilineString Convert(ExpressionEvaluationContext context, string from)
		{
			// Null is rejected here, before construction, so a missing text fails with an
			// exception naming the argument rather than producing a multiline value. Any string,
			// including an empty one, is passed on unchanged.
			ThrowIf.Argument.IsNull(@from, nameof(@from));

			// No splitting or trimming happens here; the text goes to the new MultilineString as
			// it came.
			return new MultilineString(@from);
		}
	}
}
