/*
 * Collects error messages and drops exact ordinal duplicates, creating the set only on the first
 * Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Utils
{
    public sealed class UniqueErrorsCollector : IErrorsCollector
    {
        private HashSet<string>? _errors;

        public void Add(string errorMessage)
        {
            Guard.ThrowIf.Argument.IsNull(errorMessage, nameof(errorMessage));

            if (_errors == null)
            {
                _errors = new HashSet<string>(StringComparer.Ordinal);
            }

            _errors.Add(errorMessage);
        }

        /// <summary>
        /// Returns a new list copy, or an empty one when nothing was added; its order follows set
        /// enumeration, not insertion.
        /// </summary>
        public IReadOnlyList<string> GetAll()
            => _errors?.ToList() ?? [];
    }
}
