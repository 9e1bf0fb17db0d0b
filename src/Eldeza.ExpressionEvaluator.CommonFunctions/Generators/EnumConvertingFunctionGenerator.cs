/*
 * Base for generators that produce one function per enum type. Generate walks the type definitions
 * and, for each one whose ValueType is an enum, closes the subclass's open generic function type
 * over it and instantiates it. Non-enum definitions are skipped, so input with no enums gives an
 * empty list.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

internal abstract class EnumConvertingFunctionGenerator : ICustomFunctionGenerator
{
    /// <summary>
    /// Must be an open generic type that takes exactly one type argument, the enum type.
    /// </summary>
    protected abstract Type EnumConverterFunctionType { get; }

    public IReadOnlyList<ICustomFunction> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);

        List<ICustomFunction> functions = new();
        foreach (ITypeDefinition typeDefinition in typeDefinitions)
        {
            if (typeDefinition.ValueType.IsEnum)
            {
                ICustomFunction? function = (ICustomFunction?)Activator.CreateInstance(
                    EnumConverterFunctionType.MakeGenericType(typeDefinition.ValueType));
                Guard.ThrowIf.Variable.IsNull(function);

                functions.Add(function);
            }
        }

        return functions;
    }
}
