/*
 * Runs three ventilation calculations over the system structure that the project router supplies
 * and writes the results back onto product instances as attached descriptions. Subscribe builds
 * one shared system-structure router. From it, three pipelines each pair the structure with the
 * instance descriptions they need, call one injected calculator for the whole set, and split the
 * returned per-instance dictionary into separate instance entries. The Fill methods then attach
 * each value through the static expression accessors built in the static constructor. The
 * calculators are stored once in the constructor and read by every pipeline.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Ventilation.RouterProviders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.Ventilation.Descriptions;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Eldeza.Ventilation.Reactors;

/// <summary>
/// Контроллер вычислений характеристик систем вентиляции.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
  ConcurrentVentilationCalculationController : IConcurrentRepositoryDescriptionRouterSubscriber
{
  public ConcurrentVentilationCalculationController(
    IAerodynamicCalculator aerodynamicCalculator, IVentilationSystemPressureLossCalculator pressureLossCalculator,
    IColorByVelocityCalculator colorByVelocityCalculator)
  {
    // Each calculator is checked for null before it is stored, so a missing dependency fails at
    // construction instead of inside a pipeline callback.
    Guard.ThrowIf.Argument.IsNull(colorByVelocityCalculator, nameof(colorByVelocityCalculator));
    Guard.ThrowIf.Argument.IsNull(pressureLossCalculator, nameof(pressureLossCalculator));
    Guard.ThrowIf.Argument.IsNull(aerodynamicCalculator, nameof(aerodynamicCalculator));

    _aerodynamicCalculator = aerodynamicCalculator;
    _pressureLossCalculator = pressureLossCalculator;
    _colorByVelocityCalculator = colorByVelocityCalculator;
  }

  #region Метод IConcurrentRepositoryDescriptionRouterSubscriber.Subscribe(IRepositoryDescriptionRouterWithNoneData router)

  /// <summary>
  /// Registers the pipelines on the router. A null router is rejected before anything is built.
  /// </summary>
  public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
  {
    Guard.ThrowIf.Argument.IsNull(router, nameof(router));

    // This router is reused as the source of all three pipelines below, so each of them reads the
    // same structure data.
    var systemStructureRouter = router
      .From<IConnectionTreeProductRouterProvider, IProductDescriptionRouter<ProductVentilationSystemStructure>>()
      .SelectLightweight(data => data.SystemStructure);

    // Aerodynamic pipeline. In each pair, Item1 is the instance collection and Item2 is the
    // structure, so the arguments are passed in swapped order. The results are matched to
    // instances by id, and only instances with exactly one ventilation equipment entry get the
    // three attached descriptions.
    systemStructureRouter
      .With<IInstanceWithEditableAirConsumption>(selector => selector.SelectInstances<IInstanceWithEditableAirConsumption>())
      .Select(data => CalculateAerodynamicResult(data.Item2, data.Item1))
      .ForInstanceEntries<AerodynamicCalculationResult, IInstanceWithVentilationEquipment>(
        results => results)
      .WhereLightweight(data => data.Item2.VentilationEquipment.Count == 1)
      .SelectLightweight(data => data.Item1)
      .Attach<ICalculatedAirConsumption>(FillAirConsumption)
      .Attach<ICalculatedSpeed>(FillCalculatedSpeed)
      .Attach<IMinimumAllowableCrossSectionalArea>(FillMinimumAllowableCrossSectionalArea);

    // Pressure-loss pipeline. The Count == 1 filter ensures that every selected instance has a
    // single air consumption entry, which GetElementsParameters reads with First().
    systemStructureRouter
      .With<IInstanceForPressureLossCalculation>(
        selector => selector
          .SelectInstances<IInstanceForPressureLossCalculation>()
          .WhereLightweight(data => data.AirConsumption.Count == 1))
      .Select(data => CalculatePressureLoss(data.Item2, data.Item1))
      .ForInstanceEntries<PressureLossCalculationResult, IInstanceForPressureLossCalculation>(
        results => results)
      .SelectLightweight(data => data.Item1)
      .Attach<ITotalPressureLoss>(FillTotalPressureLoss)
      .Attach<IPressureLoss>(FillPressureLoss);

    // Color pipeline. It needs only the tree roots from the structure and the calculated speed of
    // each selected instance.
    systemStructureRouter
      .With<IInstanceWithCalculatedVelocity>(
        selector => selector.SelectInstances<IInstanceWithCalculatedVelocity>())
      .Select(data => CalculateColorByVelocity(data.Item2.TreeStructure.GoodRoots, data.Item1))
      .ForInstanceEntries<Color, IInstanceWithCalculatedVelocity>(
        colors => colors)
      .SelectLightweight(data => data.Item1)
      .Attach<IColorByVelocity>(FillColor);
  }

  #endregion

  #region Методы

  /// <summary>
  /// Turns each editable instance into an id and air consumption pair, which the calculator takes
  /// as fixed input alongside the tree roots and areas. The result is keyed by instance id.
  /// </summary>
  private ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> CalculateAerodynamicResult(
    VentilationSystemStructure systemStructure, IReadOnlyCollection<IInstanceWithEditableAirConsumption> editableAirConsumptions) =>
    _aerodynamicCalculator.Calculate(systemStructure.TreeStructure.GoodRoots, systemStructure.Areas,
                                     editableAirConsumptions.Select(
                                       d => new IdentifiedAirConsumption(d.Id, d.AirConsumption.AirConsumption)));

  /// <summary>
  /// The tree roots and the parameter dictionary built below go to the calculator, which returns
  /// results keyed by instance id.
  /// </summary>
  private ConstantDictionary<ProductInstanceId, PressureLossCalculationResult> CalculatePressureLoss(
    VentilationSystemStructure systemStructure, IReadOnlyCollection<IInstanceForPressureLossCalculation> descriptions) =>
    _pressureLossCalculator.CalculatePressureLoss(systemStructure.TreeStructure.GoodRoots,
                                                  GetElementsParameters(systemStructure, descriptions));

  /// <summary>
  /// Builds the per-instance input for the pressure-loss calculator. Instances with no entry in the
  /// structure's Areas are skipped. For example, three descriptions of which two have areas give a
  /// dictionary of two entries.
  /// </summary>
  private static Dictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> GetElementsParameters(
    VentilationSystemStructure systemStructure, IReadOnlyCollection<IInstanceForPressureLossCalculation> descriptions)
  {
    var result = new Dictionary<ProductInstanceId, ElementParametersForPressureLossCalculation>();

    foreach (var description in descriptions)
    {
      if (systemStructure.Areas.TryGetValue(description.Id, out var areas))
      {
        // First() returns the only entry, which the Count == 1 filter in Subscribe guarantees.
        var airConsumption = description.AirConsumption.First().AirConsumption;
        var calculatedSpeed = description.Speed.CalculatedSpeed;

        // Dictionary.Add throws if two descriptions share an id.
        result.Add(description.Id, new ElementParametersForPressureLossCalculation(airConsumption, calculatedSpeed, areas));
      }
    }

    return result;
  }

  private ConstantDictionary<ProductInstanceId, Color> CalculateColorByVelocity(ConstantList<IConnectionTreeItem> roots,
    IReadOnlyCollection<IInstanceWithCalculatedVelocity> descriptions)
  {
    // ToDictionary throws if two descriptions share an id. Each instance contributes one speed.
    var calculatedSpeedByInstanceId = descriptions.ToDictionary(d => d.Id, d => d.Speed.CalculatedSpeed);

    return _colorByVelocityCalculator.Calculate(roots, calculatedSpeedByInstanceId);
  }

  /// <summary>
  /// For instances whose air consumption is editable, nothing is attached. Their consumption was
  /// already given to the calculator as input, so no calculated value is written over it.
  /// </summary>
  private static void FillAirConsumption(AerodynamicCalculationResult result,
                                         IAttachable<ICalculatedAirConsumption> attachable)
  {
    if (!result.IsAirConsumptionEditable)
    {
      attachable.EnsureAttached().SetProperty(AirConsumptionAccessor, result.AirConsumption);
    }
  }

  private static void FillCalculatedSpeed(AerodynamicCalculationResult result,
                                          IAttachable<ICalculatedSpeed> attachable)
  {
    // Speed is attached for every instance that passed the single-equipment filter, with no
    // condition.
    attachable.EnsureAttached().SetProperty(CalculatedSpeedAccessor, result.Speed);
  }

  private static void FillMinimumAllowableCrossSectionalArea(AerodynamicCalculationResult result,
                                                             IAttachable<IMinimumAllowableCrossSectionalArea> attachable)
  {
    // When the calculator gives no minimum area, the description is neither attached nor changed.
    if (result.MinimumAllowableCrossSectionalArea is not null)
    {
      attachable.EnsureAttached().SetProperty(MinimumAllowableCrossSectionalAreaAccessor,
                                              result.MinimumAllowableCrossSectionalArea.Value);
    }
  }

  private static void FillTotalPressureLoss(PressureLossCalculationResult result,
                                            IAttachable<ITotalPressureLoss> attachable)
  {
    // The same rule applies here: a missing total pressure loss leaves the description untouched,
    // while PressureLoss below is always written.
    if (result.TotalPressureLoss.HasValue)
    {
      attachable.EnsureAttached().SetProperty(TotalPressureLossAccessor, result.TotalPressureLoss.Value);
    }
  }

  private static void FillPressureLoss(PressureLossCalculationResult result,
                                       IAttachable<IPressureLoss> attachable)
  {
    // Always attached, unlike the total pressure loss.
    attachable.EnsureAttached().SetProperty(PressureLossAccessor, result.PressureLoss);
  }

  private static void FillColor(Color color,
                                IAttachable<IColorByVelocity> attachable)
  {
    // Every instance in the color dictionary gets its color attached.
    attachable.EnsureAttached().SetProperty(ColorAccessor, color);
  }
  #endregion

  #region Поля

  /// <summary>
  /// Set once in the constructor and shared by every pipeline registered in Subscribe.
  /// </summary>
  private readonly IAerodynamicCalculator _aerodynamicCalculator;
  private readonly IVentilationSystemPressureLossCalculator _pressureLossCalculator;
  private readonly IColorByVelocityCalculator _colorByVelocityCalculator;

  #endregion

  #region Accessors

  /// <summary>
  /// These expression trees name the target property for SetProperty in the Fill methods. They are
  /// static, so they are built once for the type.
  /// </summary>
  private static readonly Expression<Func<ICalculatedAirConsumption, VolumetricFlow>> AirConsumptionAccessor;
  private static readonly Expression<Func<ICalculatedSpeed, Speed>> CalculatedSpeedAccessor;
  private static readonly Expression<Func<IMinimumAllowableCrossSectionalArea, Area>> MinimumAllowableCrossSectionalAreaAccessor;
  private static readonly Expression<Func<ITotalPressureLoss, Pascal>> TotalPressureLossAccessor;
  private static readonly Expression<Func<IPressureLoss, Pascal>> PressureLossAccessor;
  private static readonly Expression<Func<IColorByVelocity, Color>> ColorAccessor;

  /// <summary>
  /// Assigns each accessor once, before any instance exists. Every Fill method depends on these
  /// being non-null.
  /// </summary>
  static ConcurrentVentilationCalculationController()
  {
    AirConsumptionAccessor = (ICalculatedAirConsumption a) => a.AirConsumption;
    CalculatedSpeedAccessor = (ICalculatedSpeed a) => a.CalculatedSpeed;
    MinimumAllowableCrossSectionalAreaAccessor =
      (IMinimumAllowableCrossSectionalArea a) => a.MinimumAllowableCrossSectionalArea;
    TotalPressureLossAccessor = (ITotalPressureLoss p) => p.TotalPressureLoss;
    PressureLossAccessor = (IPressureLoss p) => p.PressureLoss;
    ColorAccessor = (IColorByVelocity p) => p.Color;
  }

  #endregion
}
