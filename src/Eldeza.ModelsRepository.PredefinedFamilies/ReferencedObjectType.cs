/*
 * Three kinds of object a reference can point to.
 */
namespace Eldeza.ModelsRepository.PredefinedFamilies;

public enum ReferencedObjectType
{
    Product,
    ProductInstance,
    FamilyInstanceOfProductInstance
}
