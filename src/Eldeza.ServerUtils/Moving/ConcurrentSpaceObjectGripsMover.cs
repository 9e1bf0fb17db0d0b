/*
 * Routes a grip move to one of two movers according to the kind of id it receives.
 * Product-instance ids go to the product-instance mover together with the view, grips and
 * transform. Family ids go to the predefined-family mover with the transform and the additional
 * parameters. All argument checks run before routing, whichever branch is taken.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.ServerUtils.Moving;

[InstancePerMatchingLifetimeScope(typeof (IProjectLifetimeTag))]
internal sealed class ConcurrentSpaceObjectGripsMover : IConcurrentSpaceObjectGripsMover
{
    private readonly IConcurrentPredefinedFamilySpaceObjectGripsMover _familyMover;
    private readonly IConcurrentProductInstanceSpaceObjectGripsMover _productInstanceMover;

    public ConcurrentSpaceObjectGripsMover(
      IConcurrentPredefinedFamilySpaceObjectGripsMover familyMover,
      IConcurrentProductInstanceSpaceObjectGripsMover productInstanceMover)
    {
      Argument.IsNull<IConcurrentProductInstanceSpaceObjectGripsMover>(productInstanceMover, nameof (productInstanceMover));
      Argument.IsNull<IConcurrentPredefinedFamilySpaceObjectGripsMover>(familyMover, nameof (familyMover));
      this._familyMover = familyMover;
      this._productInstanceMover = productInstanceMover;
    }

    public void GripMoved(
      RepositoryWriteAccess repositoryAccess,
      ProductInstanceOrFamilyId id,
      ViewId viewId,
      ConstantList<InstanceGrip> grips,
      TransformationMatrix transform,
      MovedObjectAdditionalParameters additionalParameters)
    {
      Argument.IsNull<MovedObjectAdditionalParameters>(additionalParameters, nameof (additionalParameters));
      // id and grips are checked through their IsValid flags rather than for null. grips must be
      // valid even when id is a family id, whose branch never uses them.
      Argument.IsStructNotInitialized(id.IsValid, nameof (id));
      Argument.IsStructNotInitialized(grips.IsValid, nameof (grips));
      Argument.IsNull<TransformationMatrix>(transform, nameof (transform));
      // Apply is given one handler per id kind. viewId and grips reach only the product-instance
      // mover and additionalParameters only the family mover, while repositoryAccess and transform
      // go to both; viewId and repositoryAccess are not checked here.
      id.Apply((Action<ProductInstanceId>) (productInstanceId => this._productInstanceMover.GripMoved(repositoryAccess, productInstanceId, viewId, grips, transform)), (Action<FamilyId>) (familyId => this._familyMover.GripMoved(repositoryAccess, familyId, transform, additionalParameters)));
    }
}
