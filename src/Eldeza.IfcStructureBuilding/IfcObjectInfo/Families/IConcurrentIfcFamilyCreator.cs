using Eldeza.GraphicPrimitives.DTO;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ObjectsClassification;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo.Families;

/// <summary>
/// Creates the predefined families of imported IFC products.
/// </summary>
internal interface IConcurrentIfcFamilyCreator
{
    /// <summary>Creates the product name family.</summary>
    IfcFamilyInfo CreateProductNameFamily (string name);

    /// <summary>Creates the IFC global id family.</summary>
    IfcFamilyInfo CreateIfcGlobalIdFamily (IfcGuid ifcGlobalId);

    /// <summary>Creates the family marking the product as imported.</summary>
    IfcFamilyInfo CreateImportedProductKindFamily ();

    /// <summary>Creates the classification family.</summary>
    IfcFamilyInfo CreateClassificationFamily (Classification classification, Discipline discipline);

    /// <summary>Creates the building family.</summary>
    IfcFamilyInfo CreateBuildingFamily (string buildingName);

    /// <summary>Creates the level family.</summary>
    IfcFamilyInfo CreateLevelFamily (string levelName, string levelLabel, Boundary boundary);

    /// <summary>Creates the placement family.</summary>
    IfcFamilyInfo CreatePlacementFamily (TransformationMatrix transformation);
}
