/*
 * Two callback delegate types that receive a CadEnvironment; the generic one also takes one
 * argument and is contravariant in it.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadPlatform
{
    [SuppressMessage("ReSharper", "TypeParameterCanBeVariant")]
    public delegate void CadEnvironmentAction(CadEnvironment value);

    [SuppressMessage("ReSharper", "TypeParameterCanBeVariant")]
    public delegate void CadEnvironmentAction<in TArg>(CadEnvironment value, TArg arg);
}
