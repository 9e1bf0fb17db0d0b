/*
 * Wraps a CAD-interop jig in the platform's Jig<T> type. A null jig is rejected, and a new wrapper
 * is created on each call.
 */
using Eldeza.CadPlatform.Jiging;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Implementation.Jiging;

/// <summary>
///    Default jig-wrapper.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class JigWrapper : IJigWrapper
{
   public Eldeza.CadPlatform.Jiging.IJig<T> Wrap<T>(Prisarix.CadInterop.Jiging.IJig<T> jig)
      where T : class, ICadDbEntity
   {
      Guard.ThrowIf.Argument.IsNull(jig);

      // Nothing is cached, so wrapping the same jig twice gives two separate wrapper objects.
      return new Jig<T>(jig);
   }
}
