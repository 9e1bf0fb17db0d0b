/*
 * Base for generators that scan type definitions for collections of enum values and instantiate a
 * closed generic converter function for each one. Subclasses supply only the open generic function
 * type. Generate closes that type over the collection type and its enum element type, then returns
 * the instances in input order.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

internal abstract class EnumCollectionConvertingFunctionGenerator : ICustomFunctionGenerator
{
    /// <summary>
    /// Must be an open generic type with two type parameters: the collection type first, then the
    /// enum element type.
    /// </summary>
    protected abstract Type EnumCollectionConverterFunctionType { get; }

    public IReadOnlyList<ICustomFunction> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);

        List<ICustomFunction> functions = new();
        foreach (ITypeDefinition typeDefinition in typeDefinitions.ToReadOnly())
        {
            if (IsEnumCollection(typeDefinition, out Type? enumType))
            {
                // Activator.CreateInstance requires a public parameterless constructor on the
                // closed type and throws if there is none.
                ICustomFunction? function = (ICustomFunction?)Activator.CreateInstance(EnumCollectionConverterFunctionType
                    .MakeGenericType(typeDefinition.ValueType, enumType));

                Guard.ThrowIf.Variable.IsNull(function);

                functions.Add(function);
            }
        }

        return functions;
    }

    /// <summary>
    /// Only the first generic argument is inspected, so List&lt;MyEnum&gt; qualifies, while
    /// MyEnum[] has no generic arguments and therefore yields false.
    /// </summary>
    private static bool IsEnumCollection(ITypeDefinition typeDefinition, [MaybeNullWhen(false)] out Type underlyingType)
    {
        underlyingType = null;

        if (typeDefinition.ValueType.IsEnumerableExceptingString())
        {
            Type[] genericArguments = typeDefinition.ValueType.GenericTypeArguments;
            underlyingType = genericArguments.FirstOrDefault();
        }

        return underlyingType != null && underlyingType.IsEnum;
    }
}
