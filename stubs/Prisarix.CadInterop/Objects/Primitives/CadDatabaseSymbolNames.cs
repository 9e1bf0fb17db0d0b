// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the repair of a symbol table record's name.
using System;
using System.Linq;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The rules a database gives the names of its symbol table records (blocks, layers, styles).
    /// </summary>
    public static class CadDatabaseSymbolNames
    {
        private const char Replacement = '_';

        private static readonly char[] ForbiddenCharacters = { '<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`' };

        /// <summary>
        /// The name with each character a symbol name may not hold (and each control character) replaced by an
        /// underscore, and its outer spaces trimmed.
        /// </summary>
        public static string RepairSymbolName(this CadDatabaseCookie database, string name)
        {
            ArgumentNullException.ThrowIfNull(database);
            ArgumentNullException.ThrowIfNull(name);
            return new string(name.Trim().Select(c => char.IsControl(c) || ForbiddenCharacters.Contains(c) ? Replacement : c).ToArray());
        }
    }
}
