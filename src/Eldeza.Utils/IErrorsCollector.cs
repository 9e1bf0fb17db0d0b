/*
 * Contract for accumulating error message strings and reading them back as a list.
 */
using System.Collections.Generic;

namespace Eldeza.Utils
{
    public interface IErrorsCollector
    {
        void Add(string errorMessage);
        IReadOnlyList<string> GetAll();
    }
}
