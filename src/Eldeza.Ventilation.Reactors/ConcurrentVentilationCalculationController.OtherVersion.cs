/*
 * Connects a ventilation system structure router to three calculators and writes their results
 * back onto product instances as attached properties. Subscribe sets up three independent
 * pipelines from the same structure source: aerodynamic results, pressure losses and
 * velocity-based colors. Each pipeline collects the relevant instance descriptions, runs one
 * calculator over the whole structure to get a dictionary keyed by ProductInstanceId, then matches
 * entries to instances by id and calls the Fill methods. The calculators are injected once in the
 * constructor and shared by every pipeline.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.Ventilation.Descriptions;
using Eldeza.Ventilation.RouterProviders;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CommonValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Ventilation.Reactors
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentVentilationCalculationController : Eldeza.DescriptionRouters.IConcurrentRepositoryDescriptionRouterSubscriber
    {
        /// <summary>
        /// All three calculators are required; a null argument throws before any field is assigned.
        /// </summary>
        public ConcurrentVentilationCalculationController(IAerodynamicCalculator aerodynamicCalculator,
                                                          IVentilationSystemPressureLossCalculator pressureLossCalculator,
                                                          IColorByVelocityCalculator colorByVelocityCalculator)
        {
            ThrowIf.Argument.IsNull(colorByVelocityCalculator, nameof(colorByVelocityCalculator));
            ThrowIf.Argument.IsNull(pressureLossCalculator, nameof(pressureLossCalculator));
            ThrowIf.Argument.IsNull(aerodynamicCalculator, nameof(aerodynamicCalculator));

            _aerodynamicCalculator = aerodynamicCalculator;
            _pressureLossCalculator = pressureLossCalculator;
            _colorByVelocityCalculator = colorByVelocityCalculator;
        }

        /// <summary>
        /// Registers the pipelines; the calculation methods only run when the router delivers data.
        /// </summary>
        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            ThrowIf.Argument.IsNull(router, nameof(router));

            // The structure is projected to its SystemStructure once and reused by all three
            // pipelines below.
            var structureRouter = router.From<IConnectionTreeProductRouterProvider, IProductDescriptionRouter<ProductVentilationSystemStructure>>()
                                        .SelectLightweight(data => data.SystemStructure);

            // Air consumption from every editable instance feeds one aerodynamic calculation, but
            // results are only written to instances whose VentilationEquipment count is exactly
            // one.
            structureRouter
                .With(selector => selector.SelectInstances<IInstanceWithEditableAirConsumption>())
                    .Select(data => CalculateAerodynamicResult(data.Item2, data.Item1))
                    .ForInstances<IInstanceWithVentilationEquipment>()
                    .WhereLightweight(data => data.Item2.VentilationEquipment.Count == 1)
                    .SelectMatchingInstanceDataById()
                    .Attach<ICalculatedAirConsumption>(FillAirConsumption)
                    .Attach<ICalculatedSpeed>(FillCalculatedSpeed)
                    .Attach<IMinimumAllowableCrossSectionalArea>(FillMinimumAllowableCrossSectionalArea);

            // Filtering to instances with exactly one AirConsumption entry lets
            // GetElementsParameters take the first entry without losing data.
            structureRouter
                .With(selector => selector.SelectInstances<IInstanceForPressureLossCalculation>().WhereLightweight(data => data.AirConsumption.Count == 1))
                    .Select(data => CalculatePressureLoss(data.Item2, data.Item1))
                    .ForInstances<IInstanceForPressureLossCalculation>()
                    .SelectMatchingInstanceDataById()
                    .Attach<ITotalPressureLoss>(FillTotalPressureLoss)
                    .Attach<IPressureLoss>(FillPressureLoss);

            // Speeds from each instance with a calculated velocity are mapped to colors over the
            // tree's good roots.
            structureRouter
                .With(selector => selector.SelectInstances<IInstanceWithCalculatedVelocity>())
                    .Select(data => CalculateColorByVelocity(data.Item2.TreeStructure.GoodRoots, data.Item1))
                    .ForInstances<IInstanceWithCalculatedVelocity>()
                    .SelectMatchingInstanceDataById()
                    .Attach<IColorByVelocity>(FillColor);
        }

        /// <summary>
        /// Each editable instance becomes an IdentifiedAirConsumption pairing its Id with its
        /// current value, passed with the roots and areas so the calculator can derive values for
        /// the rest of the tree.
        /// </summary>
        private ConstantDictionary<ProductInstanceId, AerodynamicCalculationResult> CalculateAerodynamicResult
            (VentilationSystemStructure systemStructure, IReadOnlyCollection<IInstanceWithEditableAirConsumption> editableAirConsumptions) 
            => _aerodynamicCalculator.Calculate
            (
                systemStructure.TreeStructure.GoodRoots,
                systemStructure.Areas,
                editableAirConsumptions.Select(d => new IdentifiedAirConsumption(d.Id, d.AirConsumption.AirConsumption))
            );

        /// <summary>
        /// The pressure loss calculator only receives parameters for elements that have a known
        /// area.
        /// </summary>
        private ConstantDictionary<ProductInstanceId, PressureLossCalculationResult> CalculatePressureLoss
            (VentilationSystemStructure systemStructure, IReadOnlyCollection<IInstanceForPressureLossCalculation> descriptions)
        {
            return _pressureLossCalculator.CalculatePressureLoss
            (
                systemStructure.TreeStructure.GoodRoots,
                GetElementsParameters(systemStructure, descriptions)
            );
        }

        /// <summary>
        /// Builds per-element inputs of air consumption, speed and area. Example: if descriptions
        /// hold ids A and B but Areas holds only A, the result has one entry for A. Two
        /// descriptions sharing an Id make Add throw.
        /// </summary>
        private static Dictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> GetElementsParameters
            (VentilationSystemStructure systemStructure, IReadOnlyCollection<IInstanceForPressureLossCalculation> descriptions)
        {
            var elementParameters = new Dictionary<ProductInstanceId, ElementParametersForPressureLossCalculation>();

            foreach (var d in descriptions)
            {
                if (systemStructure.Areas.TryGetValue(d.Id, out var area))
                {
                    // First() depends on the Subscribe filter guaranteeing one AirConsumption
                    // entry.
                    elementParameters.Add(d.Id, new ElementParametersForPressureLossCalculation(d.AirConsumption.First().AirConsumption, d.Speed.CalculatedSpeed, area));
                }
            }

            return elementParameters;
        }

        /// <summary>
        /// ToDictionary maps each Id to its calculated speed and throws if two descriptions share
        /// an Id.
        /// </summary>
        private ConstantDictionary<ProductInstanceId, Color> CalculateColorByVelocity(ConstantList<IConnectionTreeItem> roots, IReadOnlyCollection<IInstanceWithCalculatedVelocity> descriptions) 
            => _colorByVelocityCalculator.Calculate(roots, descriptions.ToDictionary(d => d.Id, d => d.Speed.CalculatedSpeed));

        private static void FillAirConsumption(AerodynamicCalculationResult result, IAttachable<ICalculatedAirConsumption> attachable)
        {
            // When the result says the air consumption is editable, the calculated value is not
            // written, so the instance keeps its own value.
            if (!result.IsAirConsumptionEditable)
            {
                attachable.EnsureAttached().SetProperty(a => a.AirConsumption, result.AirConsumption); 
            }
        }

        private static void FillCalculatedSpeed(AerodynamicCalculationResult result, IAttachable<ICalculatedSpeed> attachable)
            => attachable.EnsureAttached().SetProperty(a => a.CalculatedSpeed, result.Speed);

        /// <summary>
        /// A null minimum area leaves the property untouched instead of setting it to null.
        /// </summary>
        private static void FillMinimumAllowableCrossSectionalArea(AerodynamicCalculationResult result, IAttachable<IMinimumAllowableCrossSectionalArea> attachable)
        {
            if (!(result.MinimumAllowableCrossSectionalArea is null))
            {
                attachable.EnsureAttached().SetProperty(a => a.MinimumAllowableCrossSectionalArea, result.MinimumAllowableCrossSectionalArea);
            }
        }

        private static void FillTotalPressureLoss(PressureLossCalculationResult result, IAttachable<ITotalPressureLoss> attachable)
        {
            // Without a total value nothing is attached or set for this instance.
            if (result.TotalPressureLoss.HasValue)
            {
                attachable.EnsureAttached().SetProperty(p => p.TotalPressureLoss, result.TotalPressureLoss.Value);
            }
        }

        /// <summary>
        /// Unlike the total, the per-element loss is always written.
        /// </summary>
        private static void FillPressureLoss(PressureLossCalculationResult result, IAttachable<IPressureLoss> attachable)
            => attachable.EnsureAttached().SetProperty(p => p.PressureLoss, result.PressureLoss);

        /// <summary>
        /// The color is written as calculated, with no filtering.
        /// </summary>
        private static void FillColor(Color color, IAttachable<IColorByVelocity> attachable)
            => attachable.EnsureAttached().SetProperty(p => p.Color, color);
    }
}
