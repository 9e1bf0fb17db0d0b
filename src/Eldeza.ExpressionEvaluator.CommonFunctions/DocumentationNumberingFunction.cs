/*
 * Looks up a documentation number in a dictionary keyed by instance id. The key is the family id
 * carried by the evaluation context, and the work is delegated to DocumentationNumberingLookup.
 */
using System.Collections.Generic;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// DocumentationNumbering function.
    /// </summary>
    [CustomFunction]
    public sealed class DocumentationNumberingFunction : ICustomFunction<IReadOnlyDictionary<InstanceId, string>, string>
    {
        /// <inheritdoc/>
        public string Name => "DocumentationNumbering";

        /// <inheritdoc/>
        public string Description => Strings.DocumentationNumberingDescription;

        /// <inheritdoc/>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyDictionary<InstanceId, string> dictionary)
        {
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));

            // A context without a family id and a dictionary without that key are treated alike:
            // both yield an empty string rather than an error.
            return DocumentationNumberingLookup.GetValueOrEmpty(evaluationContext.FamilyId, dictionary);
        }
    }
}
