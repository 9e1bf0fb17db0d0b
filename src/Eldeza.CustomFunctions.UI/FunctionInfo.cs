/*
 * Immutable display record for one function. Name must be non-empty, while the parameter list,
 * return type and description may be empty but not null.
 */
using Prisarix.Common.Guard;

namespace Eldeza.CustomFunctions.UI;

public sealed class FunctionInfo
{
	public FunctionInfo(string name,
		string parameters,
		string returnType,
		string description)
	{
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		Guard.ThrowIf.Argument.IsNull(returnType, nameof(returnType));
		Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
		Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
		Name = name;
		Parameters = parameters;
		ReturnType = returnType;
		Description = description;
	}

	public string Name { get; }

	public string Parameters { get; }

	public string ReturnType { get; }

	public string Description { get; }
}
