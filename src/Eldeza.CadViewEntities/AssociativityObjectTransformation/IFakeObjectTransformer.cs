/*
 * Maps one TransformedCadObjects value to another; visible only inside this assembly.
 */
namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

internal interface IFakeObjectTransformer
{
	TransformedCadObjects TransformObjects(TransformedCadObjects transformedObjects);
}
