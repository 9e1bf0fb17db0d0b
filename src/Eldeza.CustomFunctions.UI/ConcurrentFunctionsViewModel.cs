/*
 * Builds, once at construction, a list of display records for every custom and built-in function,
 * sorted by name. Parameter and return types are shown by their localized type names. Functions is
 * materialized then and never rebuilt.
 */
using System.ComponentModel;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Common.Guard;

namespace Eldeza.CustomFunctions.UI;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[Localizable(false)]
internal sealed class ConcurrentFunctionsViewModel : IConcurrentFunctionsViewModel
{
	private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

	public ConcurrentFunctionsViewModel(IConcurrentCustomFunctionsSchema customFunctionsSchema,
		IConcurrentBuiltInFunctionsSchema builtInFunctionsSchema,
		IConcurrentTypeDefinitionSchema typeDefinitionSchema)
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
		Guard.ThrowIf.Argument.IsNull(customFunctionsSchema, nameof(customFunctionsSchema));
		Guard.ThrowIf.Argument.IsNull(builtInFunctionsSchema, nameof(builtInFunctionsSchema));
		_typeDefinitionSchema = typeDefinitionSchema;
		// Select in GetFunctionInfos is lazy, and ToList runs it here, so GetTypeName needs
		// _typeDefinitionSchema already assigned. That is why the assignment above comes first.
		Functions = GetFunctionInfos(customFunctionsSchema.CustomFunctions.AsReadOnly(),
			builtInFunctionsSchema.BuiltInFunctions.AsReadOnly());
	}

	public IReadOnlyList<FunctionInfo> Functions { get; }

	private IReadOnlyList<FunctionInfo> GetFunctionInfos(IEnumerable<ICustomFunction> customFunctions,
		IEnumerable<IBuiltInFunction> builtInFunctions)
	{
		var customFunctionInfos = customFunctions.Select(GetFunctionInfo);
		var builtInFunctionInfos = builtInFunctions.Select(GetFunctionInfo);
		return customFunctionInfos
			.Concat(builtInFunctionInfos)
			.OrderBy(f => f.Name)
			.ToList();
	}

	private FunctionInfo GetFunctionInfo(IDocumentableFunction function)
	{
		var parameterTypeNames = function.ParameterTypes.Select(GetTypeName);
		// Two parameter types named A and B give "A, B"; a function with no parameters gives an
		// empty string, which FunctionInfo accepts.
		var parameters = string.Join(", ", parameterTypeNames);
		var returnType = GetTypeName(function.ReturnType);
		return new FunctionInfo(function.Name, parameters, returnType, function.Description);
	}

	private string GetTypeName(Type type) => _typeDefinitionSchema.GetTypeDefinition(type).LocalizedName;
}
