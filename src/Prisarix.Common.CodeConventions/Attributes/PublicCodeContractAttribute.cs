using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Marks a type whose members form a code contract for other modules: its shape is kept stable.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = false)]
public sealed class PublicCodeContractAttribute : Attribute;
