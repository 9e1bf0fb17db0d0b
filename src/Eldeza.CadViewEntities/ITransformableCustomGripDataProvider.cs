/*
 * Grip data provider whose transform methods return a provider; keep the returned instance, not
 * the original.
 */
namespace Eldeza.CadViewEntities;

internal interface ITransformableCustomGripDataProvider : ICustomGripDataProvider
{
	ITransformableCustomGripDataProvider SetTransformation(ITransformationService transformationService);
	ITransformableCustomGripDataProvider DropTransformation();
}
