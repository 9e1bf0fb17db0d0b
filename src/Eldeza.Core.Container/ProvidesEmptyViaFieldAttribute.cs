/*
 * Names the public static field that EmptyRegistry<T> reads to obtain T's empty value. Only a null
 * name is rejected here; a missing or non-public field is reported when EmptyRegistry first
 * initializes for that type.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container
{
    [System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
    public sealed class ProvidesEmptyViaFieldAttribute : System.Attribute
    {
        public ProvidesEmptyViaFieldAttribute(string emptyFieldName)
        {
            ThrowIf.Argument.IsNull(emptyFieldName, nameof(emptyFieldName));
            EmptyFieldName = emptyFieldName;
        }

        public string EmptyFieldName { get; }
    }
}
