using Prisarix.Common.ValueObjects.Common;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  /// <summary>
  /// A typed joint element with the geometry needed to face the terminal connections.
  /// </summary>
  internal interface ITerminalConnectionsFacingJointElement
  {
    TypedJointElement TypedJointElement { get; }
    SpaceVector StartToEndConnectionOffset { get; }
    ConnectionPointParameters EndFacingConnection { get; }
    /// <summary>
    /// Returns an element moved so its start facing connection is at the new position.
    /// </summary>
    ITerminalConnectionsFacingJointElement ChangePositionForStartFacingConnection(in Position3D newPosition);
  }
}
