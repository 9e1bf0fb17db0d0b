using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Extensions;

/// <summary>
/// Reflection over constructors and delegates.
/// </summary>
public static class MemberReflectionExtensions
{
    /// <summary>
    /// The parameters of every constructor the flags select, constructor after constructor.
    /// </summary>
    public static IEnumerable<ParameterInfo> GetParametersFromAllConstructors(this Type type, BindingFlags bindingFlags)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        return type.GetConstructors(bindingFlags).SelectMany(c => c.GetParameters());
    }

    /// <summary>
    /// The return type of a delegate type's Invoke method.
    /// </summary>
    public static Type GetDelegateReturnType(this Type delegateType)
    {
        Guard.ThrowIf.Argument.IsNull(delegateType);
        var invoke = delegateType.GetMethod("Invoke")
                     ?? throw new ArgumentException($"{delegateType} is not a delegate type", nameof(delegateType));
        return invoke.ReturnType;
    }
}
