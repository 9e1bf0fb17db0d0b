using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a static class whose extension methods are part of the public API.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class PublicExtensionAttribute : Attribute;
