/*
 * Orders class translation rules by serial number and breaks ties by name, using an ordinal
 * natural-sort comparison so that, for example, "Rule2" precedes "Rule10". Null rules sort before
 * non-null ones.
 */
using System.Collections.Generic;
using NaturalSort.Extension;
using Eldeza.ModelsRepository.IfcMapping;

namespace Eldeza.IfcMapping.DataBuilding
{
    internal sealed class ClassTranslationRulesBySerialNumberComparer : IComparer<IIfcMappingClassTranslationRule>
    {
        public int Compare(IIfcMappingClassTranslationRule x, IIfcMappingClassTranslationRule y)
        {
            // The same reference, including two nulls, compares equal before any null check runs.
            if (ReferenceEquals(x, y))
                return 0;
            if (y is null)
                return 1;
            if (x is null)
                return -1;

            var result = x.SerialNumber.CompareTo(y.SerialNumber);
            if (result != 0)
                return result;

            return _stringComparer.Compare(x.Name, y.Name);
        }

        private readonly NaturalSortComparer _stringComparer = new(System.StringComparison.Ordinal);
    }
}
