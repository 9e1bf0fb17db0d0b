/*
 * Provides a chart-based editor for any property type usable as a sequence of
 * VolumetricFlowPressurePair. The constructor builds one ChartEditorParameters, holding a
 * converter between pairs and chart values plus two axis descriptions. Every ChartEditor this
 * resolver returns shares that instance together with the modal window service. Flow values cross
 * the chart boundary through the per-hour conversion delegates, pressure values through the pascal
 * delegates.
 */
namespace Eldeza.CommonValueObjects.Editors.Resolvers;

using global::Eldeza.CommonValueObjects.Editors.ExpandableObjects;
using global::Eldeza.CommonValueObjects.Editors.Resources;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using global::Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using global::Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor;
using global::Eldeza.Xceed.Wpf.Toolkit.ChartControl;
using global::Eldeza.Core.Wpf;
using global::Eldeza.HVAC.ValueObjects;
using global::Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using System;
using System.Collections.Generic;

[EditorResolver]
internal sealed class VolumetricFlowPressurePairEditorResolver
		: IEditorResolver
{
	/// <summary>
	/// Field initializers run before the constructor body, so these delegates are already assigned
	/// when the constructor passes them to the converter and the axis lambdas.
	/// </summary>
	private readonly Func<double, CubicMeterPerSecond> _cubicMeterPerSecondFromDoubleCreator =
			ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerHour;

	private readonly Func<CubicMeterPerSecond, double> _doubleFromCubicMeterPerSecondCreator =
			ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerHour;

	private readonly Func<double, Pascal> _pascalFromDoubleCreator = ValueObjectsAccess.Pascal.FromPascal;
	private readonly Func<Pascal, double> _doubleFromPascalCreator = ValueObjectsAccess.Pascal.ValueInPascal;
	private readonly ChartEditorParameters _chartEditorParameters;
	private readonly IModalWindowService _modalWindowService;

	public VolumetricFlowPressurePairEditorResolver(IModalWindowService modalWindowService)
	{
		ThrowIf.Argument
				.IsNull(modalWindowService, nameof(modalWindowService));

		_modalWindowService = modalWindowService;

		var converter = new VolumetricFlowPressurePairCollectionChartConverter(
				_cubicMeterPerSecondFromDoubleCreator,
				_doubleFromCubicMeterPerSecondCreator,
				_pascalFromDoubleCreator,
				_doubleFromPascalCreator);

		_chartEditorParameters = new ChartEditorParameters(
				converter,
				new AxisInfo(Strings.VolumetricFlow, d => Prisarix.Common.ValueObjects.HVAC.VolumetricFlow.TryCreate(
						_cubicMeterPerSecondFromDoubleCreator(d),
						out _)),
				new AxisInfo(Strings.Pressure, d => Prisarix.Common.ValueObjects.Common.Pressure.TryCreate(
						_pascalFromDoubleCreator(d),
						out _)));
	}

	public bool IsSupport(Type type)
	{
		ThrowIf.Argument
				.IsNull(type, nameof(type));

		// Assignability rather than equality, so arrays, lists and other types implementing
		// IEnumerable<VolumetricFlowPressurePair> all match.
		return typeof(IEnumerable<VolumetricFlowPressurePair>).IsAssignableFrom(type);
	}

	public ITypeEditor ResolveEditor(
		Type type,
		IPropertyDescription propertyDescription)
	{
		return new ChartEditor(_chartEditorParameters,
				_modalWindowService);
	}

	/// <summary>
	/// Same chart editor as the editable case, made read-only.
	/// </summary>
	public ITypeEditor ResolveReadOnlyEditor(Type type, IPropertyDescription propertyDescription)
	{
		return new ChartEditor(_chartEditorParameters,
				_modalWindowService) { IsReadOnly = true };
	}
}
