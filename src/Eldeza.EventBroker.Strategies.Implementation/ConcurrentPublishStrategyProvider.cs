/*
 * Pairs a publish strategy instance with the marker interface type that identifies it, rejecting
 * null for either. Both values are fixed at construction and exposed read-only.
 */
namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentPublishStrategyProvider<TStrategy> : IConcurrentPublishStrategyProvider
  where TStrategy : IConcurrentPublishStrategy
{

  public ConcurrentPublishStrategyProvider(TStrategy strategy, Type markInterface)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(strategy);

    Guard
      .ThrowIf
      .Argument
      .IsNull(markInterface);

    Strategy = strategy;
    MarkInterface = markInterface;
  }

  public IConcurrentPublishStrategy Strategy { get; }

  public Type MarkInterface { get; }
}
