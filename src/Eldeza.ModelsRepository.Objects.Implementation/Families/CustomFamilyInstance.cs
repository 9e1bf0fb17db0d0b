/*
 * Represents a family instance built from a custom family description. Its data record stores a
 * reference to that description and a map that orders properties by field id.
 * SetFamilyDescription, an override of the base class hook, writes the reference.
 * FamilyDescription reads it back as a read-only object and throws if it resolves to null. As
 * forwards facade requests to the connection.
 */
namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

[DataType("CustomFamilyInstance")]
public sealed class CustomFamilyInstance : Family<CustomFamilyData, IReadOnlyCustomFamilyDescription>, ICustomFamily, IReadOnlyCustomFamily
{
    public CustomFamilyInstance(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<CustomFamilyInstance, CustomFamilyData, ICustomFamily, IReadOnlyCustomFamily> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    }

    private IReadOnlyCustomFamilyDescription CustomFamilyDescription
    {
        get
        {
            // The reference is resolved with the empty context id, so the same description is read
            // regardless of instance context.
            var familyDescriptionRead = GetReadOnlyReferenceObject<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription>(Data.CustomFamilyDescription, InstanceContextId.EmptyContextId);
            Guard.ThrowIf.Variable.IsNull(familyDescriptionRead);

            return familyDescriptionRead;
        }
        set => SetReferenceObject<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription>(Data.CustomFamilyDescription, value);
    }

    protected override void SetFamilyDescription(IReadOnlyCustomFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);

        this.CustomFamilyDescription = familyDescription;
    }

    public override IReadOnlyCustomFamilyDescription FamilyDescription => this.CustomFamilyDescription;

    /// <summary>
    /// The map gives each property field id an integer position. The setter rejects a null map.
    /// </summary>
    public override IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder
    {
        get => this.GetValue<IReadOnlyDictionary<DataValueFieldId, int>>(Data.PropertiesOrder);
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            this.SetValue(Data.PropertiesOrder, value);
        }
    }

    public override TFacade As<TFacade>()
    {
        // Facade lookup is left entirely to the connection, which receives this instance.
        return ConnectionDataAccess.GetFamilyFacade<TFacade>(this);
    }

    public IReadOnlyCustomFamily AsReadOnly() => this;
}
