/*
 * Collects built type properties for each product and family pair during the type pass and exposes
 * them read-only to the instance pass.
 */
using System.Collections.Generic;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal sealed class TypePropertiesAccumulator
    {
        private readonly Dictionary<ProductFamilyId, BuiltProperties> _builtTypeProperties = new();

        public void Add(ProductFamilyId productFamilyId, BuiltProperties builtProperties)
        {
            Guard.ThrowIf.Argument.IsNull(builtProperties);
            Guard.ThrowIf.Argument.IsNull(productFamilyId);

            // Dictionary.Add throws ArgumentException for a pair that was already added, so each
            // pair is recorded only once.
            _builtTypeProperties.Add(productFamilyId, builtProperties);
        }

        public BuiltTypesProperties AsReadOnly()
        {
            // The view wraps this same dictionary rather than a copy, so pairs added afterwards
            // still appear in it.
            return new(_builtTypeProperties);
        }
    }
}
