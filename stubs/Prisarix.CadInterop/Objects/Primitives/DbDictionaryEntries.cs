// Stand-in for the CAD host's interop library (Prisarix.CadInterop): new entries of a dictionary.
using System;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    public static class DbDictionaryEntries
    {
        /// <summary>
        /// The place a new custom object takes under the name in the dictionary, which must be open
        /// for write.
        /// </summary>
        public static DbDictionaryEntry<T> NewEntry<T>(this IDbDictionary dictionary, string name) where T : CadDbObjectBase
        {
            ArgumentNullException.ThrowIfNull(name);
            if (dictionary is not DbDictionary { IsWriteEnabled: true } dbDictionary)
            {
                throw new InvalidOperationException("The dictionary is not open for write.");
            }

            return new DbDictionaryEntry<T>(dbDictionary, name);
        }
    }
}
