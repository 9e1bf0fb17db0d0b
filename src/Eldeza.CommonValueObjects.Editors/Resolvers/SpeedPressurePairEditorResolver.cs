/*
 * Gives collections of SpeedPressurePair values a ChartEditor in both modes. The constructor
 * builds one ChartEditorParameters from a chart converter given four unit delegates (metres per
 * second and pascals, each way), plus two axes. Each axis check turns a raw number into a unit
 * value and asks Speed or Pressure whether it can be created. Every editor the resolver returns
 * shares those parameters and the modal window service.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Wpf;
using Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor;
using Eldeza.Xceed.Wpf.Toolkit.ChartControl;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CommonValueObjects.Editors.ExpandableObjects;
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.HVAC.ValueObjects;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    internal sealed class SpeedPressurePairEditorResolver : IEditorResolver
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these four delegates are already
        /// set when the chart converter and the axis checks capture them.
        /// </summary>
        private readonly Func<double, MeterPerSecond> _meterPerSecondFromDoubleCreator =
            ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond;

        private readonly Func<MeterPerSecond, double> _doubleFromMeterPerSecondCreator =
            ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond;

        private readonly Func<double, Pascal> _pascalFromDoubleCreator = ValueObjectsAccess.Pascal.FromPascal;
        private readonly Func<Pascal, double> _doubleFromPascalCreator = ValueObjectsAccess.Pascal.ValueInPascal;

        private readonly ChartEditorParameters _chartEditorParameters;
        private readonly IModalWindowService _modalWindowService;

        public SpeedPressurePairEditorResolver(IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            _modalWindowService = modalWindowService;

            var chartConverter = new SpeedPressurePairCollectionChartConverter(_meterPerSecondFromDoubleCreator,
                _doubleFromMeterPerSecondCreator, _pascalFromDoubleCreator, _doubleFromPascalCreator);

            // Each axis check first converts the double to the unit value, then returns whether
            // Speed.TryCreate or Pressure.TryCreate succeeds; the created value is thrown away
            // through out _.
            _chartEditorParameters = new ChartEditorParameters(chartConverter,
                new AxisInfo(Strings.Speed, value =>
                    Speed.TryCreate(_meterPerSecondFromDoubleCreator(value), out _)),
                new AxisInfo(Strings.Pressure, value =>
                    Pressure.TryCreate(_pascalFromDoubleCreator(value), out _)));
        }

        public bool IsSupport(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            // Any type assignable to IEnumerable<SpeedPressurePair> matches, for example a list or
            // an array of pairs, not just one exact collection type.
            return typeof(IEnumerable<SpeedPressurePair>).IsAssignableFrom(type);
        }

        public ITypeEditor ResolveEditor(Type type, IPropertyDescription propertyDescription)
        {
            return new ChartEditor(_chartEditorParameters, _modalWindowService);
        }

        public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
        {
            // The read-only request returns the same chart editor as the edit request, made read-only.
            return new ChartEditor(_chartEditorParameters, _modalWindowService) { IsReadOnly = true };
        }
    }
}
