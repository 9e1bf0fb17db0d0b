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
	internal sealed class UrlStringToStringValueTypeConverter : ValueTypeConverter<UrlString, string>
	{
		/// <summary>
		/// Конвертирует переданное значение одного типа значений в другой тип значений.
		/// </summary>
		/// <param name="context">Контекст вычисления выражения.</param>
		/// <param name="from">Конвертируемое значение.</param>
		/// <returns>Значение другого типа.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="from"/> равно <see langword="null"/>.</exception>
		public override string Convert(ExpressionEvaluationContext context, UrlString from)
		{
			// The null check runs before the property read, so a null value fails with an argument
			// exception that names the parameter instead of a null dereference.
			ThrowIf.Argument.IsNull(@from, nameof(@from));

			// The result is the stored Url text as it stands, with no escaping or reformatting
			// applied.
			return @from.Url;
		}
	}
}
