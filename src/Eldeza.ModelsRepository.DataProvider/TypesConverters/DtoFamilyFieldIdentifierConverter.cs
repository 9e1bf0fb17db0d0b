/*
 * Flattens a FamilyFieldIdInHierarchy into a serializable DTO holding a family Guid, a field id
 * string, a location and a level, and rebuilds it from them. The converter class only adds null
 * checks around the DTO's constructor and ToFamilyFieldIdentifier.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoFamilyFieldIdentifier
{
    public DtoFamilyFieldIdentifier() { }
    
    public DtoFamilyFieldIdentifier(FamilyFieldIdInHierarchy idInHierarchy)
    {
        ThrowIf.Argument.IsNull(idInHierarchy);
        
        FamilyId       = (Guid)idInHierarchy.FacadeId;
        // Goes through DataFieldId to reach a string; rebuilding wraps that string in a
        // DataValueFieldId.
        FieldId        = (string)(DataFieldId)idInHierarchy.FieldId;
        FamilyLocation = idInHierarchy.FamilyLocation.Location;
        Level          = idInHierarchy.FamilyLocation.Level;
    }

    public Guid                          FamilyId       { get; set; }
    public string?                       FieldId        { get; set; }
    public FamilyLocation                FamilyLocation { get; set; }
    public uint                          Level          { get; set; }

    public FamilyFieldIdInHierarchy ToFamilyFieldIdentifier(FamilyLocation? defaultLocation = null)
    {
        // A DTO made with the parameterless constructor and never given a FieldId is rejected here
        // rather than producing an id with no field.
        if (FieldId == null)
        {
            throw new DtoWasNotInitException(ToString() ?? string.Empty);
        }

        return new (new FamilyFacadeId(FamilyId),
                    new DataValueFieldId(FieldId),
                    new FamilyLocationInHierarchy(defaultLocation ?? FamilyLocation, Level));
    }
}

internal sealed class DtoFamilyFieldIdentifierConverter
    : DtoConverter<FamilyFieldIdInHierarchy, DtoFamilyFieldIdentifier>
{
    public override DtoFamilyFieldIdentifier ToDto(FamilyFieldIdInHierarchy objInstance)
    {
        ThrowIf.Argument.IsNull(objInstance);

        return new DtoFamilyFieldIdentifier(objInstance);
    }

    public override FamilyFieldIdInHierarchy FromDto(DtoFamilyFieldIdentifier dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return dtoObject.ToFamilyFieldIdentifier();
    }
}
