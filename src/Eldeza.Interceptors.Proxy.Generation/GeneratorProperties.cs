/*
 * Holds fixed identifier names and a switch shared by the proxy generator: reserved names for
 * generated code, whether generated classes get DebuggerStepThrough, and an attribute name list.
 */
using System.ComponentModel;

namespace Eldeza.Interceptors.Proxy.Generation;

/// <summary>Exposes global generator properties.</summary>
[Localizable(isLocalizable: false)]
internal static class GeneratorProperties
{
    /// <summary>"__returnValue__"</summary>
    public const string ReturnValueName = "__returnValue__";

    /// <summary>"__item"</summary>
    public const string TargetInstanceName = "__item";

    /// <summary>"__value"</summary>
    public const string ProxiedObjectArgumentName = "__value";

    /// <summary>Whether generated proxies are marked with DebuggerStepThrough.</summary>
    public static bool DebuggerStepThrowFlag { get; internal set; } = true;

    /// <summary>
    /// Two attribute type names as plain strings; readonly only fixes the array reference, so its
    /// elements can still be reassigned.
    /// </summary>
    public static readonly string[] LoggingAttributes =
    {
        "InstancePerMatchingLifetimeScopeAttribute",
        "InstancePerRequestAttribute"
    };
}
