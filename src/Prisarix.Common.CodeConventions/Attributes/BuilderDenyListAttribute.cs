using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает тип, который строители (<see cref="BuilderTemplateAttribute"/>) не должны отдавать наружу.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = false)]
public sealed class BuilderDenyListAttribute : Attribute;
