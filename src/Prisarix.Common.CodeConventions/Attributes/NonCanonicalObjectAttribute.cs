using System;

namespace Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Помечает класс-объект значения, не являющийся каноническим (пара к
/// <see cref="NonCanonicalStructureAttribute"/> для классов и записей).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class NonCanonicalObjectAttribute : Attribute;
