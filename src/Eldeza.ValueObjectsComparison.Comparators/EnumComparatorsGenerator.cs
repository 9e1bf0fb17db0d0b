/*
 * Builds one comparator for each enum type found among the given type definitions. Generate walks
 * the list and skips any definition whose ValueType is not an enum. For each enum type it closes
 * the cached open EnumComparator<> type over that enum, creates an instance by reflection and adds
 * it to a builder that becomes the returned constant list. An empty or enum-free input yields an
 * empty list.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class EnumComparatorsGenerator : IValueObjectsComparatorsGenerator
    {
        private static readonly Type EnumComparatorType = typeof(EnumComparator<>);

        public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
        {
            // contract
            ThrowIf.Argument.IsNull(typeDefinitions, nameof(typeDefinitions));

            // body
            ConstantList<IValueObjectComparator>.Builder builder = ConstantList.CreateBuilder<IValueObjectComparator>();
            foreach (ITypeDefinition typeDefinition in typeDefinitions)
            {
                if (typeDefinition.ValueType.IsEnum)
                {
                    Type enumComparatorType = EnumComparatorType.MakeGenericType(typeDefinition.ValueType);
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // closed type; without one it throws rather than returning a comparator.
                    IValueObjectComparator comparator = (IValueObjectComparator)Activator.CreateInstance(enumComparatorType);
                    ThrowIf.Variable.IsNull(comparator, nameof(comparator));
                    builder.Add(comparator);
                }
            }
            return builder.MoveToConstant();
        }
    }
}
