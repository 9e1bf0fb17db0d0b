using System;

namespace Eldeza.Interceptors.Enhancement.ConcurrentFoundation;

/// <summary>
/// Marks a service contract whose implementations serve calls from several threads at once.
/// </summary>
[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
public sealed class ConcurrentAttribute : Attribute;
