/*
 * Pool policy for EvaluationContext: Create builds an empty context, and Return clears the context
 * and always accepts it back into the pool.
 */
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

internal sealed class EvaluationContextPooledObjectPolicy : PooledObjectPolicy<EvaluationContext>
{
    public override EvaluationContext Create()
    {
        return new EvaluationContext();
    }

    public override bool Return(EvaluationContext evaluationContext)
    {
        Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
        evaluationContext.Clear();
        return true;
    }
}
