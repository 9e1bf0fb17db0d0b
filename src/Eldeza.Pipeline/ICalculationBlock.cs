/*
 * Gives calculation blocks a default readable name built from their runtime type, with generic
 * arguments written recursively inside angle brackets.
 */
namespace Eldeza.Pipeline;

public interface ICalculationBlock
{
    /// <summary>
    ///     Служебный метод.
    /// </summary>
    /// <returns>
    ///     Строковое представление вычислительного блока.
    /// </returns>
    string GetFormattedName()
    {
        return GetFormattedName(GetType());

        static string GetFormattedName(Type type)
        {
            if (type.IsGenericType)
            {
                // For example, Foo`2 with arguments int and List<string> becomes Foo<Int32,
                // List<String>>.
                var genericsArgs = type.GetGenericArguments()
                    .Select(GetFormattedName)
                    .Aggregate((x1, x2) => x1 + ", " + x2);

                var genericParametersString = $"<{genericsArgs}>";
                // A nested type inside a generic type can have no backtick in its own name, so the
                // whole name is kept in that case.
                var tickIndex = type.Name.IndexOf("`");
                return (tickIndex >= 0 ? type.Name[..tickIndex] : type.Name) + genericParametersString;
            }

            return type.Name;
        }
    }
}
