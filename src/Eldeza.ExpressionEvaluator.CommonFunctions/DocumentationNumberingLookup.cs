/*
 * Finds the number stored for an optional family id in a dictionary keyed by instance ids,
 * converting the id with AsUntyped to form the key. It returns an empty string when the id is
 * absent or has no entry.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class DocumentationNumberingLookup
    {
        public static string GetValueOrEmpty(Optional<FamilyId> familyId, IReadOnlyDictionary<InstanceId, string> numbering)
        {
            Guard.ThrowIf.Argument.IsNull(numbering, nameof(numbering));

            if (!familyId.HasValue || !numbering.TryGetValue(familyId.Value.AsUntyped(), out var number))
            {
                return string.Empty;
            }

            return number;
        }
    }
}
