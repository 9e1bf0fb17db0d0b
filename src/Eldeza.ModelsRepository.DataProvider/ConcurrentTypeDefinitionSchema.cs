/*
 * Builds the full, fixed list of type definitions once, in the constructor. It starts with the
 * supplied definitions and expands them through every generator for two rounds. It then adds one
 * definition per aggregating generator and expands each the same way. Each aggregating generator
 * receives a serializer built from everything gathered before it. The finished list is indexed by
 * definition id and by value type, and the lookups only read these collections.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System;
using System.Collections.Generic;
using System.Linq;

using static Prisarix.Common.Guard.ThrowIf;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider
{
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	internal sealed class ConcurrentTypeDefinitionSchema :
		IConcurrentTypeDefinitionSchema
	{
		/// <summary>
		/// Number of expansion rounds: each round applies every generator to the definitions added
		/// in the previous round, so with 2 a definition yields generated definitions and
		/// definitions generated from those.
		/// </summary>
		private const int MaxGenericTypeDefinitionNesting = 2;

		public ConstantList<ITypeDefinition> TypeDefinitions { get; }

		private readonly ConstantDictionary<TypeDefinitionId, ITypeDefinition> _typeDefinitionIdDictionary;
		private readonly ConstantDictionary<Type, ITypeDefinition> _typeDefinitionDictionary;

		public ConcurrentTypeDefinitionSchema(
			IEnumerable<ITypeDefinition> typeDefinitions,
			IEnumerable<ITypeDefinitionGenerator> typeDefinitionGenerators,
			IEnumerable<IAggregatingTypeDefinitionGenerator> aggregatingTypeDefinitionGenerators,
			IConcurrentCustomTypeSerializerFactory customTypeSerializerFactory)
		{
			Argument.IsNull(typeDefinitions, nameof(typeDefinitions));
			Argument.IsNull(typeDefinitionGenerators, nameof(typeDefinitionGenerators));
			Argument.IsNull(aggregatingTypeDefinitionGenerators, nameof(aggregatingTypeDefinitionGenerators));
			Argument.IsNull(customTypeSerializerFactory, nameof(customTypeSerializerFactory));

			// The enumerables are materialized once so each is enumerated a single time and can be
			// counted for the capacity estimate.
			var generators = typeDefinitionGenerators.ToList().ToReadOnly();
			var aggregatingTypeDefinitionsGenerators = aggregatingTypeDefinitionGenerators.ToList().ToReadOnly();

			TypeDefinitions = GenerateTypeDefinitions(
				typeDefinitions.ToList().ToReadOnly(),
				aggregatingTypeDefinitionsGenerators,
				generators,
				customTypeSerializerFactory);

			// Both indexes are built from the finished list, so generated and aggregated
			// definitions are findable by id and by value type.
			_typeDefinitionIdDictionary = TypeDefinitions.ToConstantDictionary(x => x.TypeDefinitionId);
			_typeDefinitionDictionary = TypeDefinitions.ToConstantDictionary(x => x.ValueType);
		}

		/// <summary>
		/// Определение типа данных по его идентификатору; неизвестный идентификатор — ошибка.
		/// </summary>
		public ITypeDefinition GetTypeDefinition(TypeDefinitionId typeDefinitionId)
		{
			Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));

			return _typeDefinitionIdDictionary.TryGetValue(typeDefinitionId, out var typeDefinition)
				? typeDefinition!
				: throw new KeyNotFoundException($"Type definition {typeDefinitionId} is not in the schema.");
		}

		/// <summary>
		/// Определение типа данных по типу значения; неизвестный тип — ошибка.
		/// </summary>
		public ITypeDefinition GetTypeDefinition(Type type)
		{
			Argument.IsNull(type, nameof(type));

			return _typeDefinitionDictionary.TryGetValue(type, out var typeDefinition)
				? typeDefinition!
				: throw new KeyNotFoundException($"Type definition of {type} is not in the schema.");
		}

		/// <summary>
		/// Определение типа данных по типу значения, если оно есть в схеме.
		/// </summary>
		public bool TryGetTypeDefinition(Type type, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out ITypeDefinition typeDefinition)
		{
			Argument.IsNull(type, nameof(type));

			return _typeDefinitionDictionary.TryGetValue(type, out typeDefinition);
		}

		private static ConstantList<ITypeDefinition> GenerateTypeDefinitions(
			ReadOnlyList<ITypeDefinition> typeDefinitions,
			ReadOnlyList<IAggregatingTypeDefinitionGenerator> aggregatingTypeDefinitionsGenerators,
			ReadOnlyList<ITypeDefinitionGenerator> generators,
			IConcurrentCustomTypeSerializerFactory customTypeSerializerFactory)
		{
			// Aggregating generators are counted with the base definitions because each adds one
			// definition that is expanded the same way; with 3 definitions, 1 aggregating
			// generator and 2 generators the capacity is 4 + 8 + 16 = 28.
			var definitionsBuilder = ConstantList
				.CreateBuilder<ITypeDefinition>(EvaluateTypeDefinitionCount(
					typeDefinitions.Count + aggregatingTypeDefinitionsGenerators.Count,
					generators.Count,
					MaxGenericTypeDefinitionNesting));

			definitionsBuilder.AddRangeReadOnly(typeDefinitions);

			// Passing the full current count expands every supplied definition.
			GenerateAndAddTypeDefinitionsBasedOnLastAlreadyGeneratedDefinitions(
				definitionsBuilder,
				definitionsBuilder.Count,
				MaxGenericTypeDefinitionNesting,
				generators);

			// The enumerable reads the builder live, so the factory sees whatever the builder
			// holds at the time it enumerates.
			var customTypeSerializer = customTypeSerializerFactory.Create(AsEnumerable(definitionsBuilder));

			foreach (var aggregatingTypeDefinitionGenerator in aggregatingTypeDefinitionsGenerators)
			{
				var createdTypeDefinition = aggregatingTypeDefinitionGenerator.CreateTypeDefinition(customTypeSerializer);
				definitionsBuilder.Add(createdTypeDefinition);

				// A count of 1 expands only the definition just added, leaving earlier expansions
				// alone.
				GenerateAndAddTypeDefinitionsBasedOnLastAlreadyGeneratedDefinitions(
					definitionsBuilder,
					lastDefinitionCount: 1,
					MaxGenericTypeDefinitionNesting,
					generators);
			}

			return definitionsBuilder.MoveToConstant();
		}

		/// <summary>
		/// Starts at the last lastDefinitionCount entries; with one entry, 2 generators and depth
		/// 2, round 0 processes index 0 and adds 2 (count 3), and round 1 processes indices 1–2 and
		/// adds 4 (count 7).
		/// </summary>
		private static void GenerateAndAddTypeDefinitionsBasedOnLastAlreadyGeneratedDefinitions(
			ConstantList<ITypeDefinition>.Builder definitionsBuilder,
			int lastDefinitionCount,
			int maxNestingDepth,
			ReadOnlyList<ITypeDefinitionGenerator> generators)
		{
			int index = definitionsBuilder.Count - lastDefinitionCount;

			for (int nestingDepthIndex = 0; nestingDepthIndex < maxNestingDepth; ++nestingDepthIndex)
			{
				// The bound is captured before adding because this round appends to the same
				// builder; without it the loop would also process entries meant for the next
				// round.
				var currentBuilderCountBeforeAdding = definitionsBuilder.Count;

				for (int i = index; i < currentBuilderCountBeforeAdding; ++i)
				{
					GenerateAndAddTypeDefinitions(definitionsBuilder[i], generators, definitionsBuilder);
				}

				index = currentBuilderCountBeforeAdding;
			}
		}

		/// <summary>
		/// Each generator adds exactly one definition, so every target adds generators.Count
		/// entries, matching the capacity estimate.
		/// </summary>
		private static void GenerateAndAddTypeDefinitions(
			ITypeDefinition targetTypeDefinition,
			ReadOnlyList<ITypeDefinitionGenerator> generators,
			ConstantList<ITypeDefinition>.Builder definitionsBuilder)
		{
			var wrapper = CreateWrapper(targetTypeDefinition);

			foreach (var generator in generators)
			{
				definitionsBuilder.Add(wrapper.GenerateTypeDefinition(generator));
			}
		}

		/// <summary>
		/// Sums typeDefinitionsCount × generatorsCount^k for k =
		/// 0..maxGenericTypeDefinitionNesting, the size of the full expansion tree per base
		/// definition.
		/// </summary>
		private static int EvaluateTypeDefinitionCount(int typeDefinitionsCount, int generatorsCount, int maxGenericTypeDefinitionNesting)
		{
			int typeDefinitionCount = typeDefinitionsCount;

			for (int nestingIndex = 0; nestingIndex < maxGenericTypeDefinitionNesting; ++nestingIndex)
			{
				typeDefinitionCount += typeDefinitionsCount * Power(generatorsCount, nestingIndex + 1);
			}

			return typeDefinitionCount;
		}

		/// <summary>
		/// Repeated multiplication; exp 0 returns 1, and a negative exp is rejected by the guard.
		/// </summary>
		private static int Power(int value, int exp)
		{
			Argument.Negative(exp, nameof(exp));

			int result = 1;

			for (int i = 0; i < exp; ++i)
			{
				result *= value;
			}

			return result;
		}

		/// <summary>
		/// Closes the wrapper over the definition's value and DTO types by reflection, so
		/// generators can be applied through the non-generic interface.
		/// </summary>
		private static ITypeDefinitionWrapper CreateWrapper(ITypeDefinition typeDefinition)
		{
			var wrapperType = typeof(TypeDefinitionWrapper<,>).MakeGenericType(
				typeDefinition.ValueType,
				typeDefinition.DtoConverter.DtoType);

			var wrapper = (ITypeDefinitionWrapper)Activator.CreateInstance(wrapperType, typeDefinition)!;
			Variable.IsNull(wrapper, nameof(wrapper));

			return wrapper;
		}

		/// <summary>
		/// Count is re-read on every step, so items appended during enumeration are also yielded.
		/// </summary>
		private static IEnumerable<ITypeDefinition> AsEnumerable(ConstantList<ITypeDefinition>.Builder definitionsBuilder)
		{
			for (int i = 0; i < definitionsBuilder.Count; ++i)
			{
				yield return definitionsBuilder[i];
			}
		}
	}
}
