using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

public sealed partial class EnumCollectionToSortingPriorityFunction<TCollection, TEnum>
	: ICustomFunction<TCollection, string> where TCollection : IReadOnlyCollection<TEnum>
	where TEnum : struct, Enum {
	private readonly ConstantList<TEnum> _enumValues;

	/// <summary>
	/// The enum values are read once per instance, in the order the runtime returns them. Both the
	/// selection and the priority use that order.
	/// </summary>
	public EnumCollectionToSortingPriorityFunction() {
		_enumValues = typeof(TEnum).GetEnumValues()
			.Cast<TEnum>()
			.ToConstantList();
	}

	public string Name => "ToSortingPriority";

	public string Description => Resources.Strings.CollectionToSortingPriorityDescription;

	public string Evaluate(ExpressionEvaluationContext evaluationContext, TCollection collection) {
		Guard.ThrowIf.Argument.IsNull(collection);

		// The priority is built from the enum values the collection holds. For example, an enum
		// {A, B, C} with the input {A} gives "0 1 1".
		return EnumCollectionToMaskedPriorityConverter.ToSoringPriority<TEnum>(GetCollectionInEnumOrder(collection),
				_enumValues)!;
	}

	/// <summary>
	/// Returns every enum value that is in the collection, kept in enum declaration order.
	/// </summary>
	private ReadOnlyList<TEnum> GetCollectionInEnumOrder(TCollection collection) {
		var result = new List<TEnum>();

		foreach (var enumValue in _enumValues) {
			if (collection.Contains(enumValue))
				result.Add(enumValue);
		}

		return result;
	}
}
