/*
 * Recognises closed forms of NullableWrapperOfStruct<> and NullableWrapperOfClass<> by comparing
 * generic type definitions, so non-generic types give false; ConvertListValues uses the struct
 * check to skip converters.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class TypeExtensions
{
    public static bool IsNullableWrapperOfStruct(this Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NullableWrapperOfStruct<>);
    }

    public static bool IsNullableWrapperOfClass(this Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NullableWrapperOfClass<>);
    }
}
