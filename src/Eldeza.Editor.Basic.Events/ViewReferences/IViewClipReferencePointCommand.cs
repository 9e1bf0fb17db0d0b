using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Events.ViewReferences;

/// <summary>
/// A command on one point of a view clip reference.
/// </summary>
public interface IViewClipReferencePointCommand
{
    /// <summary>
    /// The view clip reference whose point the command works on.
    /// </summary>
    FamilyId ViewClipReferenceId { get; }

    /// <summary>
    /// The point's position.
    /// </summary>
    Position3D Position { get; }
}
