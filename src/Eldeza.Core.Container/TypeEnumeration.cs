/*
 * Wraps a sequence of types and narrows it with LINQ filters. Each filter replaces the wrapped
 * sequence and returns the same instance, so calls chain but also change the object they are
 * called on. Filtering is deferred: nothing runs, and ThrowIfNotAssignableTo throws nothing, until
 * the enumeration is iterated. Each iteration reruns all filters.
 */
using System.Linq;
using System.Reflection;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container
{
    public sealed class TypeEnumeration : System.Collections.Generic.IEnumerable<System.Type>
    {
        private System.Collections.Generic.IEnumerable<System.Type> _types;

        public TypeEnumeration(System.Collections.Generic.IEnumerable<System.Type> types)
        {
            ThrowIf.Argument.IsNull(types, nameof(types));
            _types = types;
        }

        public System.Collections.Generic.IEnumerator<System.Type> GetEnumerator()
        {
            return _types.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public TypeEnumeration WithAttribute<TAttribute>() where TAttribute : System.Attribute
        {
            // false limits the search to attributes declared on the type itself, matching the
            // Inherited = false usage of the attributes in this namespace.
            _types = _types.Where(static t => t.GetCustomAttribute<TAttribute>(false) is not null);

            return this;
        }

        public TypeEnumeration WhereAssignableTo<T>()
        {
            return WhereAssignableTo(typeof(T));
        }

        public TypeEnumeration WhereAssignableTo(System.Type type)
        {
            // For an unsealed type, IsAssignableFrom keeps each type assignable to it: the type
            // itself, its subclasses and, for an interface, its implementers.
            ThrowIf.Argument.IsNull(type, nameof(type));

            // A sealed type has no subtypes, so the result is at most that type, when it is
            // present in the scanned list.
            _types = type.IsSealed //optimization
                ? _types.Where(t => t == type)
                : _types.Where(type.IsAssignableFrom);

            return this;
        }

        public TypeEnumeration ThrowIfNotAssignableTo<T>()
        {
            // The check runs per element during iteration. The exception is raised at the first
            // offending type reached, after earlier types have already been yielded.
            _types = _types.Select(type =>
                                   {
                                       ThrowIfTypeIsNotAssignableTo<T>(type);
                                       return type;
                                   });
            return this;
        }

        private static void ThrowIfTypeIsNotAssignableTo<T>(System.Type type)
        {
            // Unlike WhereAssignableTo, this throws instead of dropping the type, and the message
            // names both types by FullName.
            if (type.IsAssignableTo(typeof(T)) == false)
                throw new System.InvalidOperationException("Type " + type.FullName + " missing required base " + typeof(T).FullName);
        }
    }
}
