/*
 * Recomputes the geometry-derived state of every parametric graphic instance in a trace. For each
 * instance returned by GetInstancesOfFamily, it evaluates the graphic's variables and reads the
 * data of its predefined family. It passes both to the extractor, once for connection points and
 * once for surface area. The two results are stored together as a ParametricGraphicState on the
 * instance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ParametricModeling;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.Threading;

namespace Eldeza.ServerUtils.Trace
{
    [IReadOnly]
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentParametricUpdater : IConcurrentParametricUpdater
    {
        /// <summary>
        /// Does the actual extraction. The updater only feeds it evaluated variables and family
        /// data, and then stores the results.
        /// </summary>
        private readonly IConcurrentParametricModelExtractor _parametricModelExtractor;

        public ConcurrentParametricUpdater(IConcurrentParametricModelExtractor parametricModelExtractor)
        {
            Guard.ThrowIf.Argument.IsNull(parametricModelExtractor, nameof(parametricModelExtractor));
            _parametricModelExtractor = parametricModelExtractor;
        }

        public void Update(IProductInstance trace)
        {
            // Throws before the loop runs, so a null trace never leaves some graphics updated and
            // others not.
            Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));

            foreach (var parametricGraphic in trace.GetInstancesOfFamily<IParametricGraphic>(true))
            {
                // The variables are evaluated through a read-only view of the family composition,
                // so evaluating them does not edit the instance.
                var parametricGraphicVariables = parametricGraphic.AsReadOnly().AsFamilyComposition().EvaluateParametricGraphicVariables();
                var btgData = parametricGraphic.GetPredefinedFamilyOrThrow<IParametricGraphic>().Facade().Data;

                // CancellationToken.None is passed to both extraction calls, so Update cannot be
                // cancelled partway through a trace.
                var connectionPoints = _parametricModelExtractor.ExtractConnectionPoints(CancellationToken.None, btgData, parametricGraphicVariables);
                var surfaceArea = _parametricModelExtractor.ExtractSurfaceArea(CancellationToken.None, btgData, parametricGraphicVariables);

                var parametricGraphicState = new ParametricGraphicState(connectionPoints, surfaceArea);
                // GetOrAttachTransientFamily attaches the family if it is absent, so the state is
                // written on the first update and overwritten on later ones.
                parametricGraphic
                    .GetOrAttachTransientFamily<IParametricGraphic>()
                    .TransientEditableFacade()
                    .SetProperty(p => p.ParametricGraphicState, parametricGraphicState);
            }
        }
    }
}
