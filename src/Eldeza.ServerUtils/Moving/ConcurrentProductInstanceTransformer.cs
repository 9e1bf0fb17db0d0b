/*
 * Reads and changes the transformation matrix of a product instance, kept on the instance's
 * ISpaceGraphicModel predefined family. Each method first fetches that family through the OrThrow
 * lookups, or its facade in the case of GetTransformationMatrix. It then reads the Transformation
 * member, builds identifiers for it, or edits it through EditableFacade by setting, composing or
 * clearing the value. The field id of Transformation is resolved once in the constructor and
 * reused by the property and instance-field-id lookups. The editing methods name the member by
 * expression instead.
 */
using System;
using System.Linq.Expressions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.ServerUtils.Moving;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceTransformer : IConcurrentProductInstanceTransformer
{
    /// <summary>
    /// Field id of ISpaceGraphicModel.Transformation, taken from the facade field-id provider once
    /// per instance and never changed afterwards.
    /// </summary>
    private readonly DataValueFieldId _transformationFieldId;

    public ConcurrentProductInstanceTransformer(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider)
    {
      Argument.IsNull<IConcurrentFamilyFacadeFieldIdProvider>(familyFacadeFieldIdProvider, nameof (familyFacadeFieldIdProvider));
      this._transformationFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>((Expression<Func<ISpaceGraphicModel, TransformationMatrix>>) (f => f.Transformation));
    }

    public IReadOnlyPropertyInstance<TransformationMatrix> GetTransformationProperty(IReadOnlyProductInstance productInstance)
    {
      Argument.IsNull<IReadOnlyProductInstance>(productInstance, nameof (productInstance));
      return productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().GetProperty<TransformationMatrix>(this._transformationFieldId);
    }

    public InstanceFieldId GetTransformationInstanceFieldId(IReadOnlyProductInstance productInstance)
    {
      Argument.IsNull<IReadOnlyProductInstance>(productInstance, nameof (productInstance));
      // Pairs the space-graphic family's Id, the same value GetTransformationFamilyId returns,
      // with the cached field id. The result addresses the Transformation field of this instance's
      // family.
      return new InstanceFieldId(productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id, this._transformationFieldId);
    }

    public void TransformBy(IProductInstance productInstance, TransformationMatrix transformationMatrix)
    {
      // The matrix is checked before the instance, so when both are missing the matrix check comes
      // first.
      Argument.IsNull<TransformationMatrix>(transformationMatrix, nameof (transformationMatrix));
      Argument.IsNull<IProductInstance>(productInstance, nameof (productInstance));
      // The update lambda receives the stored matrix and returns transformationMatrix * value,
      // with the argument as the left operand. For example, calls with M and then N on a stored T
      // leave N * (M * T), so call order matters wherever * does not commute.
      productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty<TransformationMatrix>((Expression<Func<ISpaceGraphicModel, TransformationMatrix>>) (m => m.Transformation), (Func<TransformationMatrix, TransformationMatrix>) (value => transformationMatrix * value));
    }

    public void ClearTransformationMatrix(IProductInstance productInstance)
    {
      Argument.IsNull<IProductInstance>(productInstance, nameof (productInstance));
      // Clears through the same member expression the setters use, so set, compose and clear all
      // target the one Transformation member.
      productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().ClearValue<TransformationMatrix>((Expression<Func<ISpaceGraphicModel, TransformationMatrix>>) (m => m.Transformation));
    }

    public void SetTransformationMatrix(IProductInstance productInstance, TransformationMatrix transformationMatrix)
    {
      Argument.IsNull<TransformationMatrix>(transformationMatrix, nameof (transformationMatrix));
      Argument.IsNull<IProductInstance>(productInstance, nameof (productInstance));
      // Unlike TransformBy, this writes the given matrix as the new value without reading or
      // combining the old one.
      productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty<TransformationMatrix>((Expression<Func<ISpaceGraphicModel, TransformationMatrix>>) (m => m.Transformation), transformationMatrix);
    }

    public TransformationMatrix GetTransformationMatrix(IReadOnlyProductInstance productInstance)
    {
      Argument.IsNull<IReadOnlyProductInstance>(productInstance, nameof (productInstance));
      // Reads through the facade's Transformation member instead of through the cached field id
      // used by GetTransformationProperty.
      return productInstance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation;
    }

    public FamilyId GetTransformationFamilyId(IReadOnlyProductInstance productInstance)
    {
      Argument.IsNull<IReadOnlyProductInstance>(productInstance, nameof (productInstance));
      return productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id;
    }
}
