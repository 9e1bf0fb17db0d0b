/*
 * Pairs a custom snap mode with the entity type it belongs to. The generic parameter lets the
 * container resolve the concrete mode as a constructor dependency, while consumers see it only as
 * ICustomOsnapMode.
 */
using Eldeza.CadPlatform.Osnap;

namespace Eldeza.CadPlatform.Implementation.Osnap;

internal sealed class ConcurrentCustomOsnapModeProvider<TOsnapMode>
    : IConcurrentCustomOsnapModeProvider where TOsnapMode : ICustomOsnapMode
{
    public ConcurrentCustomOsnapModeProvider(Type cadDbEntityType, TOsnapMode osnapMode)
    {

        Guard.ThrowIf.Argument.IsNull(cadDbEntityType, "cadDbEntityType");
        Guard.ThrowIf.Argument.IsNull(osnapMode, "osnapMode");

        CadDbEntityType = cadDbEntityType;
        OsnapMode = osnapMode;
    }

    public Type CadDbEntityType { get; }

    public ICustomOsnapMode OsnapMode { get; }
}
