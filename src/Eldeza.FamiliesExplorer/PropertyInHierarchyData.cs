/*
 * Pairs a facade and one of its properties with the place in the family hierarchy where the
 * property applies, and rejects null arguments at construction.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.FamiliesExplorer
{
    public sealed class PropertyInHierarchyData
    {
        public PropertyInHierarchyData(IFamilyFacadeData familyData, 
                                       IPropertyData propertyData, 
                                       FamilyLocationInHierarchy familyLocation)
        {
            ThrowIf.Argument.IsNull(familyLocation, nameof (familyLocation));
            ThrowIf.Argument.IsNull(propertyData, nameof (propertyData));
            ThrowIf.Argument.IsNull(familyData, nameof (familyData));

            FamilyData = familyData;
            PropertyData = propertyData;
            // The location and level are stored separately. Unlike the facade and property, they
            // can still be changed after construction.
            FamilyLocation = familyLocation.Location;
            FamilyLocationLevel = familyLocation.Level;
        }

        public IFamilyFacadeData FamilyData { get; }

        public IPropertyData PropertyData { get; }

        public FamilyLocation FamilyLocation { get; set; }

        public uint FamilyLocationLevel { get; set; }
    }
}
