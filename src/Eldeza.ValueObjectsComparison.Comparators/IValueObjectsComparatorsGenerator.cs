using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// Makes the comparators of the value types known only from the type definitions.
    /// </summary>
    public interface IValueObjectsComparatorsGenerator
    {
        /// <summary>
        /// The comparators this generator can make for the given type definitions.
        /// </summary>
        ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
    }
}
