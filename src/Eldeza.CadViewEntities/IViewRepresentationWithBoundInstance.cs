/*
 * View representation that also exposes the id of its bound product instance.
 */
namespace Eldeza.CadViewEntities;

public interface IViewRepresentationWithBoundInstance : IViewRepresentation
{
	BoundProductInstanceId GetBoundProductInstanceId();
}
