/*
 * Uses reflection to find the single public instance generic method of a given name that has one
 * of two shapes. The first shape is TTo M<TFrom, TTo>(TFrom). The second, with a context, is TTo
 * M<TFrom, TTo>(ExpressionEvaluationContext, TFrom). ValueTypeConvertersCollection.Convert in this
 * document has the second shape.
 */
using System.Linq;
using System.Reflection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.Implementation;

internal static class TypeMemberAccessHelper
{
        internal static MethodInfo GetGenericConvertMethodWithContextArgument(Type type, string methodName)
        {
            Guard.ThrowIf.Argument.IsNull(methodName, nameof(methodName));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Single throws InvalidOperationException when no public method matches or when more
            // than one does. A second method with the same name and shape therefore makes the
            // lookup fail.
            return type.GetMethods().ToReadOnly().Single(info => info.Name == methodName && CheckWithContextArgument(info));
        }

        internal static MethodInfo GetGenericConvertMethod(Type type, string methodName)
        {
            Guard.ThrowIf.Argument.IsNull(methodName, nameof(methodName));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            return type.GetMethods().ToReadOnly().Single(info => info.Name == methodName && Check(info));
        }
        internal static bool CheckWithContextArgument(MethodInfo info)
        {
            if (info.IsStatic)
            {
                return false;
            }

            // GetGenericArguments returns an empty array for a non-generic method, so such a
            // method fails the length check below.
            var types = info.GetGenericArguments();
            var parameters = info.GetParameters();
            var returnType = info.ReturnType;

            // Comparing parameter types with the method's own type parameters works because both
            // come from the same generic definition.
            return types.Length == 2 && parameters.Length == 2 &&
                   parameters[0].ParameterType == typeof(ExpressionEvaluationContext) &&
                   (parameters[1].ParameterType == types[0]) &&
                   (returnType == types[1]);
        }
        internal static bool Check(MethodInfo info)
        {
            if (info.IsStatic)
            {
                return false;
            }

            var types = info.GetGenericArguments();
            var parameters = info.GetParameters();
            var returnType = info.ReturnType;

            return types.Length == 2 && parameters.Length == 1 &&
                   (parameters[0].ParameterType == types[0]) &&
                   (returnType == types[1]);
        }
}
