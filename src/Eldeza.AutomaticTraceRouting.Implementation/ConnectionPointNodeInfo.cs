namespace Eldeza.AutomaticTraceRouting.Implementation;

/// <param name="AttachedJointElementsCount">
/// Number of joint elements attached using <see cref="Node"/>.
/// </param>
internal readonly record struct ConnectionPointNodeInfo(ConnectionPointNode Node, uint AttachedJointElementsCount);
