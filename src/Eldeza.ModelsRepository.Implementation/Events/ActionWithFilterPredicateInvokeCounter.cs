/*
 * Pairs a filtered action with a settable invocation count and a settable invoke flag. A new
 * instance starts with a count of 0 and CanInvoke set to true.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.Events;

[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal sealed class ActionWithFilterPredicateInvokeCounter <T>
    where T : EventArgs
{
    internal ActionWithFilterPredicateInvokeCounter(ActionWithFilterPredicate<T> action)
    {
        Action = action;
        CanInvoke = true;
    }

    internal ActionWithFilterPredicate<T> Action { get; }
    internal int InvokeCount { get; set; }
    internal bool CanInvoke { get; set; }
}
