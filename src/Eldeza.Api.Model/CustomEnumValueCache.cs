/*
 * Builds, once per instance, two lookups for enum T: each member to its serialized code, and the
 * inverse from code to member; two members sharing a code make ToDictionary throw during
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CommonValueObjects;

namespace Eldeza.Api.Model
{
    internal sealed class CustomEnumValueCache<T> where T: System.Enum
    {
        internal IReadOnlyDictionary<string, T> EnumCache { get; }
        internal readonly IReadOnlyDictionary<T, CustomEnumValue> ValuesCache = EnumHelper.GetEnumValuesDictionary<T>();

        public CustomEnumValueCache()
        {
	        EnumCache = ValuesCache.ToDictionary(kv => kv.Value.Value, kv => kv.Key);
        }
    }
}
