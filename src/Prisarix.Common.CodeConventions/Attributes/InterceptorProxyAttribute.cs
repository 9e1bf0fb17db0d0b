using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a registered service whose calls go through its generated interceptor proxy.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
public sealed class InterceptorProxyAttribute : Attribute;
