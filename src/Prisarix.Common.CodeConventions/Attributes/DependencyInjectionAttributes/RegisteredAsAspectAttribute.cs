using System;

namespace Prisarix.Common.CodeConventions.Attributes.DependencyInjectionAttributes;

/// <summary>
/// Marks a class the container registers together with its aspects (interceptor proxies).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RegisteredAsAspectAttribute : Attribute;
