/*
 * Wraps a platform custom object-snap mode as an interop snap mode. Name and Tooltip are read once
 * in the constructor and kept, so later changes on the platform mode are not seen. The snap info
 * and glyph are wrapped in adapters that share the same environment factory.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomOsnapMode;

namespace Eldeza.CadPlatform.Implementation.Osnap;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadCustomOsnapMode : ICustomOsnapMode
{
    public CadCustomOsnapMode(Eldeza.CadPlatform.Osnap.ICustomOsnapMode customOsnapMode,
        IConcurrentCadEnvironmentFactory environmentFactory)
    {

        Guard.ThrowIf.Argument.IsNull(environmentFactory, "environmentFactory");
        Guard.ThrowIf.Argument.IsNull(customOsnapMode, "customOsnapMode");

        Name = customOsnapMode.Name;
        Tooltip = customOsnapMode.Tooltip;
        CustomOsnapInfo = new CadCustomOsnapInfo(customOsnapMode.CustomOsnapInfo, environmentFactory);
        Glyph = new CadGlyph(customOsnapMode.Glyph, environmentFactory);
    }

    public string Name { get; }

    public string Tooltip { get; }

    public ICustomOsnapInfo CustomOsnapInfo { get; }

    public IGlyph Glyph { get; }
}
