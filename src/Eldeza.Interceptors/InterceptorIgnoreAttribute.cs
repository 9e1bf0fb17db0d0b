using System;

namespace Eldeza.Interceptors
{
    /// <summary>
    /// Marks a member the call loggers do not log.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class InterceptorIgnoreAttribute : Attribute
    {
    }
}
