using System;

namespace Eldeza.Interceptors
{
    /// <summary>
    /// Marks a class whose interceptor proxy of the given kind (such as <see cref="CallLogger"/>) is generated.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class GeneratedProxyAttribute : Attribute
    {
        public GeneratedProxyAttribute(Type interceptorKind)
        {
            Guard.ThrowIf.Argument.IsNull(interceptorKind, nameof(interceptorKind));
            InterceptorKind = interceptorKind;
        }

        public Type InterceptorKind { get; }
    }
}
