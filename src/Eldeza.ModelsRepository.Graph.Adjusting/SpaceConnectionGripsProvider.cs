/*
 * Grip provider for space connection points, whose grips and moves are computed by a calculator
 * chosen from the connection's profile. Reading grips gives local positions: the origin when the
 * family has a root path, plus corner grips when the path has exactly one level. Moving works only
 * inside a composition. There, the calculator derives new parameters from the owning graphic
 * model's transformation, and on success the graphic model's matrix and the connection's height
 * and width are written back. The local move does nothing.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Eldeza.GripsCalculators;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    /// <summary>
    /// Represents connections grip provider in repository
    /// </summary>
    [GripPointProvider]
    internal sealed class SpaceConnectionGripsProvider : GripPointProvider<ISpaceConnectionPoint>
    {
        private readonly IConcurrentSpaceConnectionCalculatorProvider _calculatorProvider;

        public SpaceConnectionGripsProvider(IConcurrentSpaceConnectionCalculatorProvider calculatorProvider)
        {
            Guard.ThrowIf.Argument.IsNull(calculatorProvider, nameof(calculatorProvider));
            _calculatorProvider = calculatorProvider;
        }

        protected override GripGroup GetGripGroup(ISpaceConnectionPoint connection, out IReadOnlyList<FamilyId> dependencies)
        {
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
            
            dependencies = null;
            var grips = new List<Position3D>();
            ISpaceConnectionCalculator calculator = _calculatorProvider.Provide(connection.Profile);

            // Example: a root path of length 0 gives no grips, length 1 gives the origin followed
            // by the corners, and length 2 or more gives only the origin.
            if (connection.FamilyId.ContextId.RootPathId.Length > 0)
            {
                grips.Add(Position3D.Zero);
            }

            if (connection.FamilyId.ContextId.RootPathId.Length == 1)
            {
                // The identity matrix keeps the corner grips in the connection's own coordinates,
                // the same as the origin grip.
                grips.AddRange(calculator.GetCornerGrips(new ConnectionPointParameters(TransformationMatrix.Identity, connection)));
            }

            return new GripGroup(grips);
        }

        protected override void MoveGripAtIndexInFamily(IRepositoryReadAccess readAccess, PredefinedFamily<ISpaceConnectionPoint> family, int gripNumber, SpaceVector shift)
        {
            return;
        }

        protected override void MoveGripAtIndexInFamilyComposition(IRepositoryReadAccess readAccess, PredefinedFamily<ISpaceConnectionPoint> facade, ProductInstancePredefinedFamily<ISpaceGraphicModel> graphicModel, int gripNumber, SpaceVector shift)
        {
            TransformationMatrix graphicModelMatrix = graphicModel.Facade().Transformation;
            ISpaceConnectionCalculator calculator = _calculatorProvider.Provide(facade.Facade().Profile);

            // The calculator interprets gripNumber; this method does no range check of its own.
            bool moved = calculator.TryGetParameters(
                new ConnectionPointParameters(graphicModelMatrix, facade.Facade()),
                gripNumber,
                shift,
                out ConnectionPointParameters newParameters
            );

            // When the calculator fails, nothing is written, so the graphic model and the
            // connection stay as they were.
            if (!moved)
            {
                return;
            }

            // All three properties are set only after the calculator succeeds, and they come from
            // the same result.
            graphicModel.EditableFacade().SetProperty(x => x.Transformation, newParameters.Matrix);
            facade.EditableFacade().SetProperty(x => x.Height, newParameters.Height);
            facade.EditableFacade().SetProperty(x => x.Width, newParameters.Width);
        }
    }
}
