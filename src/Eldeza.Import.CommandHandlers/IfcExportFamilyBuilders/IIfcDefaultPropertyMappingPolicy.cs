/*
 * Declares a per-field check of whether default property mapping is allowed for a family field.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IIfcDefaultPropertyMappingPolicy
    {
        bool AllowsMapping(FamilyFieldId fieldId);
    }
}
