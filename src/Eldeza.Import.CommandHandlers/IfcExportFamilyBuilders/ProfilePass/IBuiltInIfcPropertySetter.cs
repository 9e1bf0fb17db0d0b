/*
 * Declares setting a built-in IFC property on instance or type builders. The value comes from a
 * factory, so it is produced only if and when the setter invokes it.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal interface IBuiltInIfcPropertySetter
    {
        void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Func<object> valueFactory);

        void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Func<object> valueFactory);
    }
}
