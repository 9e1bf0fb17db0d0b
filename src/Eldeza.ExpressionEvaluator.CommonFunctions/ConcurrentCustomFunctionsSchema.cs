/*
 * Builds the custom function list once per application lifetime scope. The injected functions come
 * first, then whatever each generator produces from the current type definitions. The result is
 * frozen into one constant list.
 */
using System.Collections.Generic;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator.CommonFunctions.Generators;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

using static Prisarix.Collections.WriteProtected.Constant.List.ConstantList;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentCustomFunctionsSchema : IConcurrentCustomFunctionsSchema
    {
        public ConcurrentCustomFunctionsSchema(
            IReadOnlyList<ICustomFunction> customFunctions,
            IReadOnlyList<ICustomFunctionGenerator> generators,
            IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
        {
            // Null arguments throw here, before any generator runs.
            ThrowIf.Argument.IsNull(typeDefinitionProvider, nameof(typeDefinitionProvider));
            ThrowIf.Argument.IsNull(generators, nameof(generators));
            ThrowIf.Argument.IsNull(customFunctions, nameof(customFunctions));
            // The builder is seeded with the injected functions, so they stay ahead of the
            // generated ones. Generators then append in their injected order.
            ConstantList<ICustomFunction>.Builder builder = CreateBuilder(customFunctions);
            foreach (ICustomFunctionGenerator g in generators)
            {
                builder.AddRange(g.Generate(typeDefinitionProvider.TypeDefinitions));
            }

            // The type definitions are read only during construction, so definitions added later
            // never reach this list.
            CustomFunctions = builder.MoveToConstant();
        }

        public ConstantList<ICustomFunction> CustomFunctions { get; }
    }
}
