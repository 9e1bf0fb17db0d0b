using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.Leaders;

/// <summary>
/// A leader's representation in a view: the commands that bind a leader to a product instance
/// or pick leaders by template find it by this interface.
/// </summary>
public interface ILeaderViewRepresentation : IViewRepresentationWithBoundInstance
{
}
