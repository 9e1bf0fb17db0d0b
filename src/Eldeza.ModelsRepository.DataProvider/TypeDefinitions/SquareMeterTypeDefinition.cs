/*
 * Defines SquareMeter as a field type allowed in custom families, with a display name, its own
 * converter and a fixed type id; new fields start at SquareMeter.Zero.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class SquareMeterTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(SquareMeter);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<SquareMeter>(SquareMeter.Zero);
        }

        public string LocalizedName { get; } = Strings.SquareMeter;

        /// <summary>
        /// The initializer creates the converter once per definition, so repeated reads return the
        /// same instance.
        /// </summary>
        public IDtoConverter DtoConverter { get; } = new DtoSquareMeterConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{19A43D76-0676-4F33-8EE7-04ECDC430AE3}"));
    }
}
