using Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;
using Eldeza.CadPlatform.Jiging;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities;

namespace Eldeza.CadPlatform.Implementation.Jiging;

/// <summary>
///    The decorator of the <see cref="IJigWrapper" />, that corrects the Jig-projection coordinate given by client.<br />
///    The client takes into account the<br />
///    - <see cref="IProjectedPositionProvider" />
///    - osnap provider<br />
///    of projection, but EvviVel's jig does not take it into account due its implementation.
/// </summary>
/// <remarks>
///    This decorator corrects the projection by:<br />
///    - Set the filter that changes the coordinate to native according to <see cref="IProjectedPositionProvider" />
///      rules to override what given.<br />
///    - Correct the callback result to native according to <see cref="IProjectedPositionProvider" /> rules.<br />
///    After this decorator is applied the jig implementation makes the next thing:<br />
///    - The coordinate that is given by a jig is native.Thus jig does not work anymore,
///    if <see cref="IProjectedPositionProvider" /> does not return "as-is".<br />
///    - The <see cref="IJigWrapper" /> has methods for acquiring System-coordinate points only.<br />
/// </remarks>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class JigWrapperProjectionCorrectionDecorator : IDecorator<IJigWrapper>
{
   #region Fields

   private readonly IProjectedPositionProvider _projectedPositionProvider;
   private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapProvider _entity2DViewOsnapProvider;

   private readonly IConcurrentInputPointFilterConfigurator _configurator;

   #endregion Fields
   #region Construction and destruction

   public JigWrapperProjectionCorrectionDecorator(IProjectedPositionProvider projectedPositionProvider,
                                                  IConcurrentSpaceRigidViewEntity2DViewOsnapProvider entity2DViewOsnapProvider,
                                                  IConcurrentInputPointFilterConfigurator configurator)
   {
      Guard.ThrowIf.Argument.IsNull(configurator);
      Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapProvider);
      Guard.ThrowIf.Argument.IsNull(projectedPositionProvider);

      _projectedPositionProvider = projectedPositionProvider;
      _entity2DViewOsnapProvider = entity2DViewOsnapProvider;
      _configurator              = configurator;
   }

   #endregion Construction and destruction
   #region IDecorator<IJigWrapper> Interface Implementation

   /// <summary>
   /// The decorated wrapper shares this decorator's providers and filter configurator, so all jigs
   /// it creates use the same project-scoped projection rules.
   /// </summary>
   public IJigWrapper Decorate(IJigWrapper jigWrapper)
   {
      Guard.ThrowIf.Argument.IsNull(jigWrapper);

      // The wrapper is wrapped, not replaced: jigs still pass through the original wrapper first
      // and are only then given projection correction.
      return new JigWrapperWithProjectionCorrection(jigWrapper, _projectedPositionProvider, _entity2DViewOsnapProvider, _configurator);
   }

   #endregion IDecorator<IJigWrapper> Interface Implementation
}
