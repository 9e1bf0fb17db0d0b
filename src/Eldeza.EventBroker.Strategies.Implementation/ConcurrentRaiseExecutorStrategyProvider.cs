/*
 * Pairs a raise-executor strategy with the marker interface that selects it; PrepareSubscriber
 * finds a provider by comparing this MarkInterface with its TRaiseExecutorStrategy argument.
 */
namespace Eldeza.EventBroker.Strategies.Implementation;

public sealed class ConcurrentRaiseExecutorStrategyProvider<TStrategy> : IConcurrentRaiseExecutorStrategyProvider
  where TStrategy : IConcurrentRaiseExecutorStrategy
{
  public ConcurrentRaiseExecutorStrategyProvider(TStrategy strategy, Type markInterface)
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

  public IConcurrentRaiseExecutorStrategy Strategy { get; }

  public Type MarkInterface { get; }
}
