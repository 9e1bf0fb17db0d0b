/*
 * Finds or creates repeater products in a repository: a product holding one nested instance of a
 * repeated object plus prototype, axis and repeat-parameter families whose values are tied to that
 * instance by formulas. The find methods scan existing products with IsRepeaterOf. The instance
 * overload matches through the injected comparer and creates by cloning the instance; the product
 * overload creates by adding a new instance of the product. Both creation paths give the product a
 * name not yet used in the repository, then run FillRepeaterProduct, which adds the families and
 * picks one of three formula setups.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ServerUtils.Cloning;
using Eldeza.Repeater.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.Repeater.RepeaterPropertySetter;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Repeater
{
  [InstancePerRequestAttribute(typeof(IApplicationLifetimeTag))]
  sealed internal class RepeaterProvider: IRepeaterProvider
  {
    private readonly ISpaceObjectCloneService _cloneService;
    private readonly IProductInstanceComparer _productInstanceComparer;
    /// <summary>
    /// Both dependencies are required; a null for either throws before any field is set.
    /// </summary>
    public RepeaterProvider(ISpaceObjectCloneService cloneService, IProductInstanceComparer productInstanceComparer)
    {
      Guard.ThrowIf.Argument.IsNull(productInstanceComparer, nameof(productInstanceComparer));

      Guard.ThrowIf.Argument.IsNull(cloneService, nameof(cloneService));

      _cloneService = cloneService;
      _productInstanceComparer = productInstanceComparer;
    }

    // IRepeaterProvider members
    public IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProductInstance repetitiveProduct, bool forceToBeSegment, out bool newRepeaterCreated)
    {
      Guard.ThrowIf.Argument.IsNull(repetitiveProduct, nameof(repetitiveProduct));

      foreach (var product in access.GetProducts().ToReadOnly())
      {
        if (product.IsRepeaterOf(repetitiveProduct, _productInstanceComparer))
        {
          newRepeaterCreated = false;
          return product;
        }
      }

      newRepeaterCreated = true;
      return CreateRepeater(access, repetitiveProduct, forceToBeSegment);
    }

    /// <summary>
    /// Same search as the instance overload, except IsRepeaterOf is called without a comparer;
    /// creation goes through the public CreateRepeater, which does not clone.
    /// </summary>
    public IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProduct repetitiveProduct, bool forceToBeSegment, out bool newRepeaterCreated)
    {
      Guard.ThrowIf.Argument.IsNull(repetitiveProduct, nameof(repetitiveProduct));

      foreach (var product in access.GetProducts().ToReadOnly())
      {
        if (product.IsRepeaterOf(repetitiveProduct))
        {
          newRepeaterCreated = false;
          return product;
        }
      }

      newRepeaterCreated = true;

      return CreateRepeater(access, repetitiveProduct, forceToBeSegment);
    }

    /// <summary>
    /// Always creates a new product without checking for an existing repeater; the repeated product
    /// is referenced by a new nested instance rather than copied.
    /// </summary>
    public IProduct CreateRepeater(RepositoryWriteAccess access, IProduct repetitiveProduct, bool forceToBeSegment)
    {
      Guard.ThrowIf.Argument.IsNull(repetitiveProduct, nameof(repetitiveProduct));

      var newRepeaterName = GetNewRepeaterName(access, repetitiveProduct.GetProductName());
      var newRepeater = access.NewNamedProduct(newRepeaterName, null);
      var newRepeatingInstance = newRepeater.NewProductInstance(repetitiveProduct);

      FillRepeaterProduct(newRepeater, newRepeatingInstance, forceToBeSegment);
      return newRepeater;
    }

    /// <summary>
    /// Because this is an iterator, the null check and the scan run only when the result is first
    /// enumerated, not when the method is called.
    /// </summary>
    public IEnumerable<IProduct> FindRepeaters(RepositoryWriteAccess access, IProduct repetitiveProduct)
    {
      Guard.ThrowIf.Argument.IsNull(repetitiveProduct, nameof(repetitiveProduct));

      foreach (var product in access.GetProducts().ToReadOnly())
        if (product.IsRepeaterOf(repetitiveProduct))
          yield return product;
    }

    //private members
    private IProduct CreateRepeater(RepositoryWriteAccess access, IProductInstance repetitiveProduct, bool forceToBeSegment)
    {
      // The repeater name comes from the instance's name here, not from its product's name.
      var newRepeaterName = GetNewRepeaterName(access, repetitiveProduct.GetProductInstanceName());
      var newRepeater = access.NewNamedProduct(newRepeaterName, null);
      // An identity transformation clones the instance in place, into the model of the new
      // repeater product.
      var cloneInfo = new CloneSourceInfo(new(repetitiveProduct.Id), TransformationMatrix.Identity);
      var multipleCloneInfo = new CloningMultipleObjectsInfo(ConstantList.Create(cloneInfo), newRepeater.Id.ModelId);

      _cloneService.CloneObjects(access, multipleCloneInfo);

      // The clone is expected to be the new product's first nested instance; if it is missing, the
      // method throws instead of building an empty repeater.
      var newRepeatingInstance = newRepeater.NestedInstances.FirstOrDefault();

      if (newRepeatingInstance == null)
      {
        throw new InvalidOperationException("Cloned instance of repetitive object not found");
      }

      FillRepeaterProduct(newRepeater, newRepeatingInstance, forceToBeSegment);
      return newRepeater;
    }

    private void FillRepeaterProduct(IProduct repeater, IProductInstance repeatingInstance, bool forceToBeSegment)
    {
      // The || chain stops at the first family that cannot be added, and families already added
      // are not removed before the exception is thrown.
      if
      (
        !repeater.TryAddPredefinedFamily<ISpaceGraphicModel>(out var spaceGraphicFamily) ||
        !repeater.TryAddPredefinedFamily<IPrototype>(out var prototypeFamily) ||
        !repeater.TryAddPredefinedFamily<IAxis>(out var axisFamily) ||
        !repeater.TryAddPredefinedFamily<IRepeatAlongAxisParameters>(out var repeatParametersFamily)
      )
        throw new InvalidOperationException("Unable to setup repeater");

      SetDependencies(repeatingInstance, prototypeFamily, axisFamily, repeatParametersFamily, forceToBeSegment);
    }

    private static void SetDependencies(
        IProductInstance repeatingInstance,
        ProductPredefinedFamily<IPrototype> prototypeFamily,
        ProductPredefinedFamily<IAxis> axisFamily,
        ProductPredefinedFamily<IRepeatAlongAxisParameters> repeatParametersFamily,
        bool forceToBeSegment)
    {
      // The nested instance must carry a space graphic family, because every branch below sets its
      // Transformation formula.
      if (!repeatingInstance.TryGetPredefinedFamily<ISpaceGraphicModel>(out var spaceGraphicFamily))
        throw new InvalidOperationException("Unable to setup instance of repetitive product");

      var axisFamilyPresence = axisFamily.AsPresence();
      var repeatParametersFamilyPresence = repeatParametersFamily.AsPresence();

      // A linear volume family takes precedence, and forceToBeSegment matters only without one;
      // for example, an instance with no linear volume and forceToBeSegment false is set up as a
      // point object.
      if (repeatingInstance.TryGetPredefinedFamily<ILinearVolume>(out var volumeFamily))
      {
        SetDependenciesForSegmentsWithLinearVolume(
          spaceGraphicFamily,
          prototypeFamily,
          axisFamilyPresence,
          repeatParametersFamily,
          volumeFamily);
      }
      else if (forceToBeSegment)
      {
        SetDependenciesForSegmentsWithoutLinearVolume(
          spaceGraphicFamily,
          prototypeFamily,
          axisFamilyPresence,
          repeatParametersFamily);
      }
      else
      {
        SetDependenciesForPointObjects(
          spaceGraphicFamily,
          prototypeFamily,
          axisFamilyPresence,
          repeatParametersFamilyPresence);
      }
    }

    /// <summary>
    /// Both the instance's transformation and the prototype's instance count become formulas over
    /// the axis and repeat parameters, using the point-object expressions.
    /// </summary>
    private static void SetDependenciesForPointObjects(
      ProductInstancePredefinedFamily<ISpaceGraphicModel> spaceGraphicFamily,
      ProductPredefinedFamily<IPrototype> prototypeFamily,
      Presence<IAxis> axisFamilyPresence,
      Presence<IRepeatAlongAxisParameters> repeatParametersFamilyPresence)
    {
      spaceGraphicFamily.EditableFacade().SetFormulaValue(
        s => s.Transformation,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        TransformationOfPointInstanceExpression());

      prototypeFamily.EditableFacade().SetFormulaValue(
        p => p.InstancesCount,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        PointInstancesCountExpression());
    }

    /// <summary>
    /// The wiring has the same shape as for point objects, but it uses the segment transformation
    /// and segment count expressions.
    /// </summary>
    private static void SetDependenciesForSegmentsWithoutLinearVolume(
      ProductInstancePredefinedFamily<ISpaceGraphicModel> spaceGraphicFamily,
      ProductPredefinedFamily<IPrototype> prototypeFamily,
      Presence<IAxis> axisFamilyPresence,
      ProductPredefinedFamily<IRepeatAlongAxisParameters> repeatParametersFamily)
    {
      var repeatParametersFamilyPresence = repeatParametersFamily.AsPresence();

      spaceGraphicFamily.EditableFacade().SetFormulaValue(
        s => s.Transformation,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        TransformationOfSegmentWithoutLinearVolumeExpression());

      prototypeFamily.EditableFacade().SetFormulaValue(
        p => p.InstancesCount,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        SegmentsCountExpression());
    }

    /// <summary>
    /// Besides transformation and count, this ties the repeat distance to the volume's length and
    /// gives the volume formulas for its last-element flag and its target length.
    /// </summary>
    private static void SetDependenciesForSegmentsWithLinearVolume(
     ProductInstancePredefinedFamily<ISpaceGraphicModel> spaceGraphicFamily,
     ProductPredefinedFamily<IPrototype> prototypeFamily,
     Presence<IAxis> axisFamilyPresence,
     ProductPredefinedFamily<IRepeatAlongAxisParameters> repeatParametersFamily,
     ProductInstancePredefinedFamily<ILinearVolume> volumeFamily)
    {
      var repeatParametersFamilyPresence = repeatParametersFamily.AsPresence();
      // The same volume facade serves as a formula input and as the source that
      // DistanceBetweenElements follows.
      var volumeFacade = volumeFamily.Facade();
      var volumeFamilyPresence = volumeFacade.AsPresence();
      var prototypeFamilyPresence = prototypeFamily.AsPresence();

      spaceGraphicFamily.EditableFacade().SetFormulaValue(
        s => s.Transformation,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        volumeFamilyPresence,
        TransformationOfSegmentWithLinearVolumeExpression());

      prototypeFamily.EditableFacade().SetFormulaValue(
        p => p.InstancesCount,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        SegmentsCountExpression());

      // DistanceBetweenElements is set as dependent on the volume's Length instead of being given
      // its own formula.
      repeatParametersFamily.EditableFacade().SetValueDependent(
        r => r.DistanceBetweenElements,
        volumeFacade,
        v => v.Length);

      // IsLastElement is computed from the prototype family, which holds the instance count.
      volumeFamily.EditableFacade().SetFormulaValue(
        volume => volume.IsLastElement,
        prototypeFamilyPresence,
        IsLastSegmentExpression());

      volumeFamily.EditableFacade().SetFormulaValue(
        l => l.TargetLength,
        axisFamilyPresence,
        repeatParametersFamilyPresence,
        SegmentLengthExpression());
    }

    /// <summary>
    /// Collects all existing product names into a set, so duplicate names count once. It returns
    /// the base repeater name if that name is free, otherwise the numbered variant with the lowest
    /// free number from 2 up. For example, if the base name and number 2 are taken, it returns
    /// number 3.
    /// </summary>
    private static string GetNewRepeaterName(RepositoryWriteAccess access, string componentName)
    {
      var existedProductsNames = access.GetProducts().Select(p => p.GetProductName()).ToImmutableHashSet();
      var newNameBase = Strings.RepeaterProductName(componentName);

      if (!existedProductsNames.Contains(newNameBase))
        return newNameBase;

      for (int i = 2; i < int.MaxValue; ++i)
      {
        var newName = Strings.RepeaterProductNameWithNumber(i, componentName);

        if (!existedProductsNames.Contains(newName))
          return newName;
      }

      // Reached only if every number up to int.MaxValue - 1 is taken; the base name is then
      // returned even though it is already in use.
      return newNameBase;
    }
  }
}
