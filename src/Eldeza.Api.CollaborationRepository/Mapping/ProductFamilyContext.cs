/*
 * Indexes the single families of a product or a product instance by facade id. It also indexes all
 * of their property instances by facade id plus data field id, so a property can be found without
 * walking the families. Both constructors build the same two lookups in the same way.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ProductFamilyContext
{
    public ProductFamilyContext(IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        // Families whose description is not a single family are left out. ToDictionary throws
        // ArgumentException if two kept families share a facade id.
        Families = product.Families
                          .Select(f => f.AsRepositoryObject())
                          .Where(f => f.FamilyDescription.IsSingleFamily)
                          .ToDictionary(f => f.FamilyDescription.FacadeId);

        Properties = CreateProperties(Families);
    }

    public ProductFamilyContext(IProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);

        Families = productInstance.Families
                                  .Select(f => f.AsRepositoryObject())
                                  .Where(f => f.FamilyDescription.IsSingleFamily)
                                  .ToDictionary(f => f.FamilyDescription.FacadeId);

        Properties = CreateProperties(Families);
    }

    public IReadOnlyDictionary<FamilyFacadeId, IFamily> Families { get; }

    public IReadOnlyDictionary<FamilyFacadeFieldId, IPropertyInstance> Properties { get; }

    /// <summary>
    /// Each key pairs the family's facade id with the property's data field id. The indexer
    /// overwrites, so if one family yields two properties with the same data field id, the later
    /// one is kept. Properties of different families never collide because their facade ids differ.
    /// </summary>
    private static Dictionary<FamilyFacadeFieldId, IPropertyInstance> CreateProperties(IReadOnlyDictionary<FamilyFacadeId, IFamily> families)
    {
        Dictionary<FamilyFacadeFieldId, IPropertyInstance> properties = new Dictionary<FamilyFacadeFieldId, IPropertyInstance>();
        foreach ((FamilyFacadeId familyFacadeId, IFamily family) in families)
        {
            foreach (IPropertyInstance propertyInstance in family.GetProperties())
            {
                properties[new FamilyFacadeFieldId(familyFacadeId, propertyInstance.FieldId.DataFieldId)] = propertyInstance;
            }
        }

        return properties;
    }
}
