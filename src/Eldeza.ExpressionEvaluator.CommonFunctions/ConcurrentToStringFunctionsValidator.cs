/*
 * Checks at construction, once per application lifetime scope, that every defined value type
 * except string can be turned into text. It first collects the types that a converter to string
 * accepts. It then scans custom functions named ToString that return string and whose extra
 * parameters are all strings, and compares their first parameter types with the type definitions.
 * The constructor throws ArgumentException listing the types if a one-parameter ToString has no
 * string converter for its type, or if a defined type has no qualifying ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentToStringFunctionsValidator
    {
        /// <summary>
        /// string values are skipped because they are already text.
        /// </summary>
        private readonly HashSet<Type> _exceptionalTypes = new () { typeof(string) };
        public ConcurrentToStringFunctionsValidator(
            IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider,
            IConcurrentCustomFunctionsSchema customFunctionsSchema,
            IValueTypeConvertersSchema valueTypeConvertersSchema)
        {
            ThrowIf.Argument.IsNull(valueTypeConvertersSchema, nameof(valueTypeConvertersSchema));
            ThrowIf.Argument.IsNull(typeDefinitionProvider, nameof(typeDefinitionProvider));
            ThrowIf.Argument.IsNull(customFunctionsSchema, nameof(customFunctionsSchema));
            // The converter set has to be built first, because the function scan checks
            // single-parameter ToString overloads against it and may throw before type definitions
            // are examined.
            var typesWithConverter = GetTypesWithConverter(valueTypeConvertersSchema.Converters);
            var typesWithToStringFunction = GetTypesWithToStringFunction(customFunctionsSchema.CustomFunctions, typesWithConverter);
            // All missing types are gathered first, so one exception names every one of them
            // rather than only the first found.
            List<Type> typesWithoutToStringFunction = new List<Type>();
            foreach (ITypeDefinition t in typeDefinitionProvider.TypeDefinitions)
            {
                if (_exceptionalTypes.Contains(t.ValueType))
                {
                    continue;
                }

                if (!typesWithToStringFunction.Contains(t.ValueType))
                {
                    typesWithoutToStringFunction.Add(t.ValueType);
                }
            }

            if (typesWithoutToStringFunction.Any())
            {
                // Types are joined with a bare comma and no space, each written by Type.ToString.
                string types = string.Join(",", typesWithoutToStringFunction);
                throw new ArgumentException($"ToString function for {types} not found");
            }
        }

        /// <summary>
        /// A function qualifies only if its name is exactly "ToString" (ordinal, case-sensitive)
        /// and its return type is string. The qualifying type is its first parameter.
        /// </summary>
        private HashSet<Type> GetTypesWithToStringFunction(
            ReadOnlyList<ICustomFunction> customFunctions,
            HashSet<Type> typesWithConverter)
        {
            HashSet<Type> typesWithToStringFunction = new ();
            List<Type> typesWithoutConverter = new ();
            foreach (ICustomFunction c in customFunctions)
            {
                if (!string.Equals(c.Name, "ToString", StringComparison.Ordinal))
                {
                    continue;
                }

                Type[] parameterTypes = c.ParameterTypes;
                if (c.ReturnType != typeof(string))
                {
                    continue;
                }

                // Extra parameters, such as a unit name, must all be strings. A ToString taking
                // any other extra type is ignored and does not count for its first parameter's
                // type.
                if (parameterTypes.Skip(1).Any(t => t != typeof(string)))
                {
                    continue;
                }

                // A ToString with no parameters passes the checks above, and First then throws
                // InvalidOperationException.
                var parameterType = parameterTypes.First();
                typesWithToStringFunction.Add(parameterType);
                // Only a single-parameter overload needs a string converter for its type.
                // Overloads with extra string arguments are accepted without one.
                if (parameterTypes.Length == 1 && !typesWithConverter.Contains(parameterType))
                {
                    typesWithoutConverter.Add(parameterType);
                }
            }

            if (typesWithoutConverter.Any())
            {
                string types = string.Join(",", typesWithoutConverter);
                throw new ArgumentException($"To string converter for {types} not found");
            }

            return typesWithToStringFunction;
        }

        /// <summary>
        /// The result holds the source types of converters whose target is string. Converters to
        /// any other type are ignored.
        /// </summary>
        private HashSet<Type> GetTypesWithConverter(IReadOnlyList<IValueTypeConverter> converters)
        {
            HashSet<Type> typesWithConverter = new ();
            foreach (IValueTypeConverter c in converters)
            {
                if (c.To == typeof(string))
                {
                    typesWithConverter.Add(c.From);
                }
            }

            return typesWithConverter;
        }
    }
}
