/*
 * A thread-safe counter whose WaitForZeroAsync polls every 25 ms until increments and decrements
 * balance; it never completes while the count stays nonzero.
 */
namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class InterlockedCounter
{
  private const int BetweenZeroChecksDelayInMilliseconds = 25;

  private int _current;

  public void Increment() => Interlocked.Increment(ref _current);

  public void Decrement() => Interlocked.Decrement(ref _current);

  public async ValueTask WaitForZeroAsync()
  {
    while (Interlocked.CompareExchange(ref _current, 0, 0) != 0)
    {
      await Task
        .Delay(BetweenZeroChecksDelayInMilliseconds)
        .ConfigureAwait(false);
    }
  }
}
