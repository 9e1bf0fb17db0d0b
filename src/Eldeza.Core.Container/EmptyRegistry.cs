/*
 * Caches, for each closed generic T, the value of a public static field that T names through
 * ProvidesEmptyViaFieldAttribute. The static constructor runs once per T on first access: it finds
 * the field, reads it and stores the value, which Empty then returns. If T lacks the attribute or
 * the named field is not public and static, the static constructor throws. The runtime then
 * reports that failure as a TypeInitializationException on this and every later access for that T.
 */
using System.Reflection;

namespace Eldeza.Core.Container
{
    public static class EmptyRegistry<T>
    {
        private static readonly T EmptyValue;

        private static System.Reflection.FieldInfo FindEmptyFieldInfoOrThrow(System.Type emptyProviderType)
        {
            var emptyProvidingAttribute = emptyProviderType.GetCustomAttribute<ProvidesEmptyViaFieldAttribute>();
            if (emptyProvidingAttribute is null)
                throw GetNotRegisteredException();

            // The search is restricted to public static fields with exactly the name given in the
            // attribute.
            var fieldInfo = emptyProviderType.GetField(emptyProvidingAttribute.EmptyFieldName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            if (fieldInfo is null)
                throw new System.InvalidOperationException($"Field {emptyProvidingAttribute.EmptyFieldName} of type {emptyProviderType} does not exist or is not static or public");

            return fieldInfo;
        }

        /// <summary>
        /// A field whose value is null also ends here, with the same not-registered message, even
        /// though the attribute is present.
        /// </summary>
        public static T Empty => EmptyValue
                                 ?? throw GetNotRegisteredException();

        private static System.InvalidOperationException GetNotRegisteredException()
        {
            return new System.InvalidOperationException($"No Empty field registered for {typeof(T)}. You can register the empty-field with adding an {nameof(ProvidesEmptyViaFieldAttribute)} to the class");
        }

        static EmptyRegistry()
        {
            var fieldInfo = FindEmptyFieldInfoOrThrow(typeof(T));
            // GetValue receives null because the field is static and no instance is needed.
            var value = fieldInfo.GetValue(null);
            // The cast throws InvalidCastException if the field's value cannot convert to T, which
            // again fails type initialization.
            EmptyValue = (T?)value!;
        }
    }
}
