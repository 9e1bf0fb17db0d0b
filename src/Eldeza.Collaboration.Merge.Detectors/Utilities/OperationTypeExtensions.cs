using Eldeza.Collaboration.Core.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities;

internal static class OperationTypeExtensions
{
    /// <summary>
    /// The operation type detectors and dependency providers are written for: a generic operation's
    /// non-generic base (<see cref="SetValueOperation"/> for <see cref="SetValueOperation{T}"/>), else
    /// the operation's own type.
    /// </summary>
    public static Type GetOperationType(this Operation operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation);

        var type = operation.GetType();
        return type.IsGenericType ? type.BaseType! : type;
    }
}
