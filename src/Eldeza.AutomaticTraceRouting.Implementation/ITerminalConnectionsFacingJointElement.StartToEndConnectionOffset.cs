/*
 * Adds the offset from the start connection to the end connection as a SpaceVector to this partial
 * interface.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;


namespace Eldeza.AutomaticTraceRouting.Implementation
{
  internal partial interface ITerminalConnectionsFacingJointElement
  {
    SpaceVector StartToEndConnectionOffset { get; }
  }
}
