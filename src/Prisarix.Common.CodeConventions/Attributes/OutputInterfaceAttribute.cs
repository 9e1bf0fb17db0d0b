using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a member that hands out the interfaces of the public API to their users.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, Inherited = false)]
public sealed class OutputInterfaceAttribute : Attribute;
