/*
 * Binds a family to a predefined description by storing only the description's facade id in the
 * data record. PredefinedFamilyDescription, which also backs FamilyDescription, looks the
 * description up again from FamilyFacadeSchema on each access. As and TryCast obtain facades
 * through ConnectionDataAccess, AsPredefined wraps this object, and the three editable methods
 * request an editable facade with different arguments.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

[DataType("PredefinedFamilyInstance")]
public sealed class PredefinedFamilyInstance : Family<PredefinedFamilyData, IPredefinedFamilyDescription>, IPredefinedFamily
{
    public PredefinedFamilyInstance(InstanceId id, 
                                    IRepositoryConnectionDataAccess connectionDataAccess,
                                    IDataDescriptor<PredefinedFamilyInstance, PredefinedFamilyData,
                                        IPredefinedFamily, IReadOnlyPredefinedFamily> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);
    }

    public IPredefinedFamilyDescription PredefinedFamilyDescription =>
        ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(FacadeId);

    /// <summary>
    /// Only FacadeId is kept from the description, so later description reads depend on the schema
    /// resolving that id.
    /// </summary>
    protected override void SetFamilyDescription(IPredefinedFamilyDescription? familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        FacadeId = familyDescription.FacadeId;
    }

    public override IFamilyDescription FamilyDescription => PredefinedFamilyDescription;

    public override TFacade As<TFacade>() => ConnectionDataAccess.GetFamilyFacade<TFacade>(this);

    public bool TryCast<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class
    {
        // The cast succeeds when the description's interface type is assignable to TFacade; for
        // example, asking for a base interface of IfaceType succeeds. Otherwise facade is null and
        // no connection call is made.
        if (typeof(TFacade).IsAssignableFrom(PredefinedFamilyDescription.IfaceType))
        {
            facade = ConnectionDataAccess.GetFamilyFacade<TFacade>(this);

            return true;
        }
        else
        {
            facade = null;
            return false;
        }
    }

    ReadOnlyPredefinedFamily<TFacade> IReadOnlyPredefinedFamily.AsPredefined<TFacade>() => new ReadOnlyPredefinedFamily<TFacade>(this);

    public PredefinedFamily<TFacade> AsPredefined<TFacade>() where TFacade : class, IPredefinedFamilyFacade
    {
        return new PredefinedFamily<TFacade>(this);
    }

    public IReadOnlyPredefinedFamily AsReadOnly() => this;
    
    /// <summary>
    /// This passes a null field set, false as the third argument and the caller's ignoreLocks.
    /// AsTransientEditable differs only by passing true as the third argument, and
    /// AsPartialEditable only by passing the given field set.
    /// </summary>
    public IFamilyFacadePropertiesSetter<TFacade> AsEditable<TFacade>(bool ignoreLocks) where TFacade : class, IPredefinedFamilyFacade
    {
        return ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, null, false, ignoreLocks);
    }

    public IFamilyFacadePropertiesSetter<TFacade> AsTransientEditable<TFacade>() where TFacade : class, IPredefinedFamilyFacade
    {
        return ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, null, true, false);
    }

    public IFamilyFacadePropertiesSetter<TFacade> AsPartialEditable<TFacade>(ISet<DataFieldId> editableFields) where TFacade : class, IPredefinedFamilyFacade
    {
        return ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, editableFields, false, false);
    }

    /// <summary>
    /// The value is stored through GetValue and SetValue on Data.FamilyId, so the id lives in the
    /// family data record rather than in a field of this class.
    /// </summary>
    private FamilyFacadeId FacadeId
    {
        get => GetValue(Data.FamilyId);
        set => SetValue(Data.FamilyId, value);
    }

    public override IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder
    {
        get => GetValue(Data.PropertiesOrder);
        set
        {
            // A null order is rejected before it reaches the data record.
            Guard.ThrowIf.Argument.IsNull(value);

            SetValue(Data.PropertiesOrder, value);
        }
    }
}
