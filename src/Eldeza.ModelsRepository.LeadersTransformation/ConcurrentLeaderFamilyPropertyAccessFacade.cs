/*
 * Writes and clears the position and binding values of a leader family through its editable
 * facade. The constructor resolves the field ids of the five position and binding properties once,
 * and ClearPropertiesExceptPositionAndBinding uses them to decide which properties to keep. Each
 * public method acts only on the family passed in and keeps no per-family state.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System.Collections.Immutable;
using static System.Collections.Immutable.ImmutableArray;
using System.Linq.Expressions;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.LeadersTransformation;

    /// <summary>
    /// The container creates one instance per lifetime scope tagged with IProjectLifetimeTag, so
    /// the id array is built once for that scope.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentLeaderFamilyPropertyAccessFacade : IConcurrentLeaderFamilyPropertyAccessFacade
    {
        /// <summary>
        /// Holds Position, ExtensionLinePosition, PositionHeight, IdOfBoundProductInstance and
        /// PositionBindingKind ids; with five entries, the linear Contains lookup stays cheap.
        /// </summary>
        private readonly ImmutableArray<DataValueFieldId> _positionAndBindingPropertyIds;

        public ConcurrentLeaderFamilyPropertyAccessFacade(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
        {
            ThrowIf.Argument.IsNull(fieldIdProvider);
            // The ids depend only on ILeaderBase and not on any family, so resolving them here
            // spares every clear call from doing it again.
            _positionAndBindingPropertyIds = GetPositionAndBindingPropertyIds(fieldIdProvider);
        }

        public void SetPositionProperties<TLeader>(PredefinedFamily<TLeader> leaderFamily,
            LeaderFamilyPositionProperties properties)
            where TLeader : class, ILeaderBase
        {
            leaderFamily.EditableFacade()
                        .SetProperty(l => l.Position, properties.LeaderPosition)
                        .SetProperty(l => l.ExtensionLinePosition, properties.ExtensionLinePosition)
                        .SetProperty(l => l.PositionHeight, properties.LeaderPositionHeight);
        }

        public void SetBindingProperties<TLeader>(PredefinedFamily<TLeader> leaderFamily,
            LeaderFamilyBindingProperties bindingProperties)
            where TLeader : class, ILeaderBase
        {
            leaderFamily.EditableFacade()
                        .SetProperty(l => l.IdOfBoundProductInstance, bindingProperties.BoundInstanceId)
                        .SetProperty(l => l.PositionBindingKind, bindingProperties.PositionBindingKind);
        }

        /// <summary>
        /// Clears the three position values and the binding kind, but leaves
        /// IdOfBoundProductInstance as it was.
        /// </summary>
        public void ClearPositionAndBindingKindProperties<TLeader>(PredefinedFamily<TLeader> leaderFamily)
            where TLeader : class, ILeaderBase
        {
            leaderFamily.EditableFacade()
                        .ClearValue(l => l.Position)
                        .ClearValue(l => l.ExtensionLinePosition)
                        .ClearValue(l => l.PositionHeight)
                        .ClearValue(l => l.PositionBindingKind);
        }

        public void ClearPropertiesExceptPositionAndBinding<TLeader>(PredefinedFamily<TLeader> leaderFamily)
            where TLeader : class, ILeaderBase
        {
            // Walks the family's repository properties and clears the instance value of each one
            // whose id is not among the five kept ids.
            foreach (var property in leaderFamily.AsRepositoryObject().GetProperties())
            {
                if (_positionAndBindingPropertyIds.Contains(property.PropertyDescription.PropertyId))
                {
                    continue;
                }

                property.ClearInstanceValue();
            }
        }

        private static ImmutableArray<DataValueFieldId> GetPositionAndBindingPropertyIds(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
        {
            // The selectors are typed on ILeaderBase, so the ids hold for whichever TLeader the
            // generic methods receive.
            return Create(fieldIdProvider.FromMultipleFacade((ILeaderBase l) => l.Position),
                fieldIdProvider.FromMultipleFacade((ILeaderBase l) => l.ExtensionLinePosition),
                fieldIdProvider.FromMultipleFacade((ILeaderBase l) => l.PositionHeight),
                fieldIdProvider.FromMultipleFacade((ILeaderBase l) => l.IdOfBoundProductInstance),
                fieldIdProvider.FromMultipleFacade((ILeaderBase l) => l.PositionBindingKind));
        }
    }
