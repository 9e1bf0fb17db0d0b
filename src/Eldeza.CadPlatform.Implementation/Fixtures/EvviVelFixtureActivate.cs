using Eldeza.CadPlatform.Fixtures;
using Eldeza.CadPlatform.Implementation.Information;
using Eldeza.CadPlatform.Information;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;


namespace Eldeza.CadPlatform.Implementation.Fixtures;

/// <summary>
///    The additional condition of activating the <see cref="IEvviVelFixture" />.
/// </summary>
[FixtureActivate]
internal sealed class EvviVelFixtureActivate : IActivate<IEvviVelFixture>
{
   public bool  Activated()
   {
      // This throws when the host process cannot be identified, so activation fails loudly instead
      // of returning false.
      var cadPlatform = CadInformation.GetPlatform();

      // HasFlag is true when the detected value contains every bit of the combined
      // EvviVelPlusAsciad value.
      return cadPlatform.HasFlag(Eldeza.CadPlatform.Information.CadPlatform.EvviVelPlusAsciad);
   }
}
