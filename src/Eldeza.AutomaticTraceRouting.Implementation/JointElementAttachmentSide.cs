/*
 * Names which side of a joint element an attachment uses.
 */
namespace Eldeza.AutomaticTraceRouting.Implementation
{
  internal enum JointElementAttachmentSide
  {
    From,
    To
  }
}
