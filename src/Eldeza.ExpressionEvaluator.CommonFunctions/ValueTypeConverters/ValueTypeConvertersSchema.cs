using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator.CommonFunctions.Generators;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

using System;
using System.Collections.Generic;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет схему конвертеров значений.
	/// </summary>
	[CodeKind(CodeKind.Core)]
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	internal sealed class ValueTypeConvertersSchema : IValueTypeConvertersSchema
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ValueTypeConvertersSchema"/>.
		/// </summary>
		/// <param name="valueTypeConverters">Коллекция конвертеров типов значений</param>
		/// <param name="generators">Генераторы конвертеров типов значений.</param>
		/// <param name="typeDefinitionProvider">Провайдер описаний типов.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="valueTypeConverters"/>, <paramref name="generators"/> или <paramref name="typeDefinitionProvider"/> равно <see langword="null"/>.
		/// </exception>
		public ValueTypeConvertersSchema(
			IReadOnlyList<IValueTypeConverter> valueTypeConverters,
			IReadOnlyList<IValueTypeConverterGenerator> generators,
			IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
		{
			// All three arguments are checked before any work, so a null argument fails before any
			// generator is run.
			ThrowIf.Argument.IsNull(typeDefinitionProvider, nameof(typeDefinitionProvider));
			ThrowIf.Argument.IsNull(generators, nameof(generators));
			ThrowIf.Argument.IsNull(valueTypeConverters, nameof(valueTypeConverters));

			// Copying into a new list keeps the injected collection unchanged. Explicit converters
			// come first, then generated ones in generator order, so lookups that take the first
			// match favour the explicit ones.
			var list = new List<IValueTypeConverter>(valueTypeConverters);
			// Generation runs once, in the constructor. Type definitions added later are not
			// reflected until a new instance is built. An empty generator list leaves only the
			// explicit converters.
			foreach (var generator in generators)
			{
				list.AddRange(generator.Generate(typeDefinitionProvider.TypeDefinitions));
			}

			// Duplicate converters for the same type pair are not filtered out; every one stays in
			// the list.
			Converters = list;
		}

		/// <summary>
		/// Получает коллекцию конвертеров типов значений: переданных явно
		/// и созданных генераторами по описаниям типов.
		/// </summary>
		public IReadOnlyList<IValueTypeConverter> Converters { get; }
	}
}
