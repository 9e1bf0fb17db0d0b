using Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Implementation.Jiging;

/// <summary>
///    Creates the jigs that do projection correction according to <see cref="IProjectedPositionProvider" />.<br />
///    After this decorator is applied the jig implementation makes the next thing:<br />
///    - The coordinate that is given by a jig is native. Thus jig does not work anymore,
///    if <see cref="IProjectedPositionProvider" /> does not return "as-is".<br />
///    - The <see cref="IJigWrapper" /> has methods for acquiring System-coordinate points only.<br />
/// </summary>
/// <returns>An instance of jig that support projection correction for the jig given by client.</returns>
/// <seealso cref="JigWrapperProjectionCorrectionDecorator" />
internal sealed class JigWrapperWithProjectionCorrection : IJigWrapper
{
   #region Fields

   private readonly IJigWrapper _jigWrapper;
   private readonly IProjectedPositionProvider _projectedPositionProvider;
   private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapProvider _entity2DViewOsnapProvider;

   private readonly IConcurrentInputPointFilterConfigurator _configurator;

   #endregion Fields
   #region Construction and destruction

   public JigWrapperWithProjectionCorrection(IJigWrapper jigWrapper,
                                             IProjectedPositionProvider projectedPositionProvider,
                                             IConcurrentSpaceRigidViewEntity2DViewOsnapProvider entity2DViewOsnapProvider,
                                             IConcurrentInputPointFilterConfigurator configurator)
   {
      Guard.ThrowIf.Argument.IsNull(jigWrapper);
      Guard.ThrowIf.Argument.IsNull(configurator);
      Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapProvider);
      Guard.ThrowIf.Argument.IsNull(projectedPositionProvider);

      _jigWrapper                = jigWrapper;
      _projectedPositionProvider = projectedPositionProvider;
      _entity2DViewOsnapProvider = entity2DViewOsnapProvider;

      _configurator = configurator;
   }

   #endregion Construction and destruction
   #region IJigWrapper Interface Implementation

   /// <summary>
   /// Order matters here. The inner wrapper wraps the jig first, and the correcting jig goes
   /// outermost, so clients see only WCS points while everything inside works in DCS.
   /// </summary>
   public Eldeza.CadPlatform.Jiging.IJig<T> Wrap<T>(Prisarix.CadInterop.Jiging.IJig<T> jig) where T : class, ICadDbEntity
   {
      Guard.ThrowIf.Argument.IsNull(jig);

      return new JigWithProjectionCorrection<T>(_jigWrapper.Wrap(jig), _projectedPositionProvider, _entity2DViewOsnapProvider, _configurator);
   }

   #endregion IJigWrapper Interface Implementation
}
