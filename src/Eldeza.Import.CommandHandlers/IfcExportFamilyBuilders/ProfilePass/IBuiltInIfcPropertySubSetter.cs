/*
 * Declares a setter bound to one named IFC property, for instance and type builders alike. The
 * value arrives as a Lazy, so it is computed on first access and reused afterwards.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal interface IBuiltInIfcPropertySubSetter
    {
        IfcPropertyName PropertyName { get; }

        void SetProperty(ObjectInstanceDataTransferObjectBuilder builder, Lazy<object> value);

        void SetProperty(ObjectTypeDataTransferObjectBuilder builder, Lazy<object> value);
    }
}
