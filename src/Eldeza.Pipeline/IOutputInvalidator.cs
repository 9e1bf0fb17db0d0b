/*
 * Marks a block's outputs invalid, either for one input or for a sequence of inputs.
 */
using System.Collections.Generic;

namespace Eldeza.Pipeline;

public interface IOutputInvalidator<in TInput>
{
    void InvalidateOutput(TInput input);
    void InvalidateOutputs(IEnumerable<TInput> input);
}
