/*
 * Expression function "ToSortingPriority" that maps one enum value to an int priority. The
 * priorities come from EnumValuesOrderProvider.GetOrder, which the constructor fetches once per
 * instance.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

public sealed partial class EnumToSortingPriorityFunction<TEnum>
	: ICustomFunction<TEnum, int> where TEnum : struct, Enum {
	private readonly ConstantDictionary<TEnum, int> _priorities;

	/// <summary>
	/// Built here once, so each evaluation is a single dictionary lookup.
	/// </summary>
	public EnumToSortingPriorityFunction() {
		_priorities = EnumValuesOrderProvider.GetOrder<TEnum>();
	}

	public string Name => "ToSortingPriority";

	public string Description => Resources.Strings.ToSortingPriorityDescription;

	/// <summary>
	/// The value's position in the enum's declared order.
	/// </summary>
	public int Evaluate(ExpressionEvaluationContext evaluationContext, TEnum value) => _priorities[value];
}
