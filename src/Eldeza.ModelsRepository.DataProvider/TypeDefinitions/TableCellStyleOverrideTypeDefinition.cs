/*
 * Defines TableCellStyleOverride as a field type kept out of custom families, with a display name,
 * its own DTO converter and a fixed type id.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class TableCellStyleOverrideTypeDefinition : ITypeDefinition
    {
        #region Implementation of ITypeDefinition

        
        public Type ValueType => typeof(TableCellStyleOverride);

	    public bool CanUseInCustomFamilies => false;

	    /// <summary>
	    /// Each call builds a new TableCellStyleOverride through its parameterless constructor, so
	    /// every field gets its own start value object.
	    /// </summary>
	    public IDataField CreateField() => new DataField<TableCellStyleOverride>(new TableCellStyleOverride());


	    public string LocalizedName { get; } = Strings.TableCellStyleOverride;

        public IDtoConverter DtoConverter { get; } = new DtoTableCellStyleOverrideConverter();
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("68CCCBBF-B70D-4EA4-82D6-FE61F77162A0"));

        #endregion
    }
}
