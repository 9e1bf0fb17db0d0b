/*
 * Defines the task types returned by async methods that use CadTaskMethodBuilder. The builder
 * hands a task out only after the method body has run to its end, so the task holds either a
 * result or a captured exception. Status starts as finished, and only SetException moves it to
 * Failed.
 */
using JetBrains.Annotations;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Eldeza.CadPlatform.Tasks;

[AsyncMethodBuilder(typeof(CadTaskMethodBuilder<>))]
public sealed class CadTask<T> : CadTask
{
    [UsedImplicitly(ImplicitUseKindFlags.Access)]
    internal T Result { get; set; } = default!;

    public CadTaskAwaiter<T> GetAwaiter() => new(this);
}

[AsyncMethodBuilder(typeof(CadTaskMethodBuilder))]
public class CadTask
{
    public static CadTask CompletedTask { get; } = new();

    private ExceptionDispatchInfo? _exception;

    public static CadTask<TResult> FromResult<TResult>(TResult result) => new() { Result = result };

    internal void SetException(ExceptionDispatchInfo exception)
    {
        Guard.ThrowIf.Argument.IsNull(exception);

        // Only the first exception is kept; later calls leave both the status and the stored
        // exception unchanged.
        if (_exception is null)
        {
            Status = CadTaskStatus.Failed;
            _exception = exception;
        }
    }

    internal CadTaskStatus Status { get; private set; } = CadTaskStatus.SuccessfullyFinished;

    internal ExceptionDispatchInfo GetException()
    {
        Guard.ThrowIf.Field.IsNull(_exception);
        return _exception;
    }

    public CadTaskAwaiter GetAwaiter() => new(this);
}
