/*
 * Converts between enum members and their CustomEnumValue codes through one shared instance. That
 * instance creates a CustomEnumValueCache for an enum type the first time either Convert overload
 * sees the type, and reuses it afterwards. Both overloads share this per-type store, so converting
 * in one direction also prepares the other. An input missing from the mapping throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    internal sealed class CustomEnumsCache
    {
        /// <summary>
        /// Values are CustomEnumValueCache&lt;T&gt; for the key type, held as object because T
        /// differs per entry.
        /// </summary>
        private readonly Dictionary<Type, object> _caches = new();

        public static CustomEnumsCache Instance { get; } = new();

        private CustomEnumsCache() { }

        public T Convert<T>(CustomEnumValue customEnumValue) where T : Enum
        {
	        Guard.ThrowIf.Argument.IsNull(customEnumValue, nameof(customEnumValue));
            var type = typeof(T);
            if (!_caches.TryGetValue(type, out var enumCacheObject))
            {
                var cache = new CustomEnumValueCache<T>();
                _caches[type] = cache;
                enumCacheObject = cache;
            }

            // The cast holds because an entry is written only under typeof(T), and always with a
            // CustomEnumValueCache<T>.
            var enumCache = (CustomEnumValueCache<T>)enumCacheObject;
            // The match is exact on the code string, using the dictionary's default case-sensitive
            // comparison.
            if (enumCache.EnumCache.TryGetValue(customEnumValue.Value, out var result))
            {
                return result;
            }

            throw new InvalidOperationException($"Enum value '{customEnumValue.Value}' not found in cache.");
        }

        public CustomEnumValue Convert<T>(T enumValue) where T : Enum
        {
	        Guard.ThrowIf.Argument.IsNull(enumValue, nameof(enumValue));
            var type = typeof(T);
            if (!_caches.TryGetValue(type, out var enumCacheObject))
            {
                var cache = new CustomEnumValueCache<T>();
                _caches[type] = cache;
                enumCacheObject = cache;
            }

            var enumCache = (CustomEnumValueCache<T>)enumCacheObject;
            if (enumCache.ValuesCache.TryGetValue(enumValue, out var result))
            {
                return result;
            }

            throw new InvalidOperationException($"Enum value '{enumValue}' not found in cache.");
        }
    }
}
