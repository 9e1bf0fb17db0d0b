/*
 * Gives each distinct input a number, counting up from 0, and keeps a reverse table. Sets can then
 * store compact integers and turn them back into inputs.
 */
namespace Eldeza.Pipeline.Implementation;

/// <summary>
/// Shared per-block registry that maps inputs to stable indexes and back.
/// </summary>
/// <typeparam name="TInput">The input type.</typeparam>
internal sealed class InputIndexRegistry<TInput>
{
    private readonly NonBlocking.ConcurrentDictionary<TInput, Int32> _indexes = new();

    private readonly ChunkedArray<TInput> _inputsByIndex = new();

    private Int32 _lastIndex = -1;

    public Int32 GetOrAdd(TInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        var index = _indexes.GetOrAdd(
            key: input,
            valueFactory: (_, registry) => Interlocked.Increment(ref registry._lastIndex),
            factoryArgument: this);

        // The reverse table is cut into chunks of 1024. Index 2050 goes to chunk 2 (2050 >> 10) at
        // slot 2 (2050 & 1023).
        _inputsByIndex.GetOrCreateChunk(index >> 10)[index & 1023] = input;

        return index;
    }

    public Boolean TryGet(TInput input, out Int32 index)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        return _indexes.TryGetValue(input, out index);
    }

    public TInput GetInput(Int32 index)
    {
        var chunk = _inputsByIndex.TryGetChunk(index >> 10);

        // Rejects indexes above the last one handed out, and indexes whose chunk has not been
        // created.
        if (chunk is null || index > Volatile.Read(ref _lastIndex))
        {
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        return chunk[index & 1023];
    }
}
