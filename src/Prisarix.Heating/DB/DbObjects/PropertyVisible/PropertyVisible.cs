/*
 * Groups nested filter providers, each of which wraps one item and reports through Visible whether
 * a dependent property should be shown. Visibility is recomputed on every read from the wrapped
 * item's current state. Changing a strategy, choke id, parent or child therefore flips it without
 * rebuilding the filter. Two pairs are exact complements, bottom versus non-bottom chokes and
 * bypass versus non-bypass parent, so exactly one of two alternative properties shows.
 */
using Prisarix.Extensions;
using Prisarix.Heating.DbObjects;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Heating.DB.DbObjects.PropertyVisible
{
    public class PropertyVisible
    {
        #region Nested Classes
        /// <summary>
        /// Shows its property only for the Manually strategy; Wheelbase and NotSet hide it.
        /// </summary>
        public sealed class ChokePositionStrategyIsManually : IFilterPropertyProvider
        {
            private readonly IDbSpaceHeater _heater;

            public ChokePositionStrategyIsManually(IDbSpaceHeater heater)
            {
                // Every filter rejects a null wrapped item at construction, so Visible never has
                // to check for null.
                Guard.ThrowIf.Argument.IsNull(heater, nameof(heater));
                this._heater = heater;
            }

            #region IFilterPropertyProvider Members
            public bool Visible
            {
                get
                {
                    return this._heater.HorizontalChokePositionStrategy == ChokePositionStrategy.Manually;
                }
            }
            #endregion
        }

        /// <summary>
        /// Counterpart for Wheelbase; with NotSet, neither this filter nor the Manually filter
        /// shows its property.
        /// </summary>
        public sealed class ChokePositionStrategyIsWheelbase : IFilterPropertyProvider
        {
            private readonly IDbSpaceHeater _heater;

            public ChokePositionStrategyIsWheelbase(IDbSpaceHeater heater)
            {
                Guard.ThrowIf.Argument.IsNull(heater, nameof(heater));
                this._heater = heater;
            }

            #region IFilterPropertyProvider Members
            public bool Visible
            {
                get
                {
                    return this._heater.HorizontalChokePositionStrategy == ChokePositionStrategy.Wheelbase;
                }
            }
            #endregion
        }

        /// <summary>
        /// Visible for six of the eight choke ids, hiding only the two bottom ones; it is the exact
        /// complement of DbChokeIsFirstBottomOrSecondBottom.
        /// </summary>
        public sealed class DbChokeIsNotFirstBottomAndNotSecondBottom : IFilterPropertyProvider
        {
            private readonly IDbChoke _choke;

            public DbChokeIsNotFirstBottomAndNotSecondBottom(IDbChoke choke)
            {
                Guard.ThrowIf.Argument.IsNull(choke, nameof(choke));
                this._choke = choke;
            }

            #region IFilterPropertyProvider Members
            public bool Visible
            {
                get
                {
                    return this._choke.ChokeId != ChokeIds.FirstBottom && this._choke.ChokeId != ChokeIds.SecondBottom;
                }
            }
            #endregion
        }

        public sealed class DbChokeIsFirstBottomOrSecondBottom : IFilterPropertyProvider
        {
            private readonly IDbChoke _choke;

            public DbChokeIsFirstBottomOrSecondBottom(IDbChoke choke)
            {
                Guard.ThrowIf.Argument.IsNull(choke, nameof(choke));
                this._choke = choke;
            }

            #region IFilterPropertyProvider Members
            public bool Visible
            {
                get
                {
                    // The id is read once, so both comparisons see the same value.
                    ChokeIds chokeId = this._choke.ChokeId;
                    return chokeId == ChokeIds.FirstBottom ||
                        chokeId == ChokeIds.SecondBottom;
                }
            }
            #endregion
        }

        /// <summary>
        /// Used on DbHtDeviceNode.BypassDbPipe; it becomes true as soon as the node has any
        /// DbBypass child, and the lookup runs on every read.
        /// </summary>
        public sealed class DbHtDeviceNodeHasBypass : IFilterPropertyProvider
        {
            private readonly IDbHtDeviceNode _node;
            public DbHtDeviceNodeHasBypass(IDbHtDeviceNode node)
            {
                Guard.ThrowIf.Argument.IsNull(node, nameof(node));
                this._node = node;
            }

            #region IFilterPropertyProvider Members

            public bool Visible => this._node.GetChild<DbBypass>() != null;

            #endregion
        }

        public sealed class ParentIsBypass : IFilterPropertyProvider
        {
            private readonly IDbRadiatorFixture _fixture;

            public ParentIsBypass(IDbRadiatorFixture fixture)
            {
                Guard.ThrowIf.Argument.IsNull(fixture, nameof(fixture));
                this._fixture = fixture;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// A fixture with no parent is not a DbBypass, so this is false for it and
            /// ParentIsNotBypass is true.
            /// </summary>
            public bool Visible => this._fixture.Parent is DbBypass;

            #endregion
        }

        public sealed class ParentIsNotBypass : IFilterPropertyProvider
        {
            private readonly IDbRadiatorFixture _fixture;

            public ParentIsNotBypass(IDbRadiatorFixture fixture)
            {
                Guard.ThrowIf.Argument.IsNull(fixture, nameof(fixture));
                this._fixture = fixture;
            }

            #region IFilterPropertyProvider Members

            public bool Visible => this._fixture.Parent is not DbBypass;

            #endregion
        }

        /// <summary>
        /// Hides the property for section-type radiators and shows it for every other type.
        /// </summary>
        public sealed class RadiatorTypeIsNotSection : IFilterPropertyProvider
        {
            private readonly IDbRadiator _radiator;

            public RadiatorTypeIsNotSection(IDbRadiator radiator)
            {
                Guard.ThrowIf.Argument.IsNull(radiator, nameof(radiator));
                this._radiator = radiator;
            }

            #region IFilterPropertyProvider Members
            public bool Visible
            {
                get
                {
                    return this._radiator.RadiatorType != RadiatorType.Section;
                }
            }
            #endregion
        }

        public sealed class SideChokePositionSameLevel : IFilterPropertyProvider
        {
            private readonly IDbSpaceHeater _heater;

            public SideChokePositionSameLevel(IDbSpaceHeater heater)
            {
                Guard.ThrowIf.Argument.IsNull(heater, nameof(heater));
                this._heater = heater;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Requires a chosen strategy (not NotSet) and lower and upper axis positions equal
            /// within a tolerance of 1e-05. For example, lower 0 and upper 500 hide the property,
            /// and so does NotSet even with both axes at 300.
            /// </summary>
            public bool Visible => this._heater.HorizontalChokePositionStrategy != ChokePositionStrategy.NotSet &&
                    this._heater.LowerAxisPosition.EqualsWithEpsilon(this._heater.UpperAxisPosition, 1e-05);

            #endregion
        }
        #endregion
    }
}
