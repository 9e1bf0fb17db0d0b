/*
 * Hooks into resolution of the automatic trace routing view model. As each instance is resolved,
 * its state is loaded from project user data, and a save of that state is registered to run when
 * the owning lifetime is disposed. Two groups of settings travel this way: the selected joint
 * elements selection profile, and the start and end straight element cutting options, with the
 * preserved distance stored as a plain number of meters.
 */
using System;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.CadTraceRouting.Common.UserData;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.UserData;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadAutomaticTraceRouting.Commands.UserData;

/// <summary>
///     Represents implementation of component, which restores <see cref="IConcurrentAutomaticTraceRoutingViewModel"/> state from user data.
/// </summary>
[ResolveReactor(typeof(IProjectLifetimeTag))]
internal sealed class AutomaticTraceRoutingViewModelStateRestorer : ResolveReactor<IConcurrentAutomaticTraceRoutingViewModel>
{
	private readonly IConcurrentProjectUserDataManager _projectUserDataManager;

	/// <summary>
	///     Initializes a new instance of the <see cref="AutomaticTraceRoutingViewModelStateRestorer"/> class.
	/// </summary>
	/// <param name="projectUserDataManager">Concurrent project user data manager.</param>
	public AutomaticTraceRoutingViewModelStateRestorer(IConcurrentProjectUserDataManager projectUserDataManager)
	{
		Guard.ThrowIf.Argument.IsNull(projectUserDataManager);

		_projectUserDataManager = projectUserDataManager;
	}

	/// <inheritdoc cref="ResolveReactor{T}.OnPreparing"/>
	public override void OnPreparing(IComponentContext context, Type componentType)
	{
	}

	/// <inheritdoc cref="ResolveReactor{T}.OnResolving"/>
	public override void OnResolving(IComponentContext context, ILifetime lifetime, IConcurrentAutomaticTraceRoutingViewModel instance)
	{
		Guard.ThrowIf.Argument.IsNull(lifetime);
		Guard.ThrowIf.Argument.IsNull(instance);

		// The save action is registered in a finally block, so it is added even when restoring
		// throws, and the view model's state is still written back when the lifetime is disposed.
		try
		{
			RestoreViewModelState(instance);
		}
		finally
		{
			lifetime.AddDisposeAction(() => SaveViewModelState(instance));
		}
	}

	/// <summary>
	///     Restores automatic trace routing view model state from user data.
	/// </summary>
	/// <param name="traceRoutingViewModel">Automatic trace routing view model.</param>
	private void RestoreViewModelState(IConcurrentAutomaticTraceRoutingViewModel traceRoutingViewModel)
	{
		var jointElementsSelectionProfileSettings = _projectUserDataManager.GetJointElementsSelectionProfileSettings();
		traceRoutingViewModel.JointElementsSelectionProfilesViewModel.SetSelectedProfileOrDefault(jointElementsSelectionProfileSettings.ProfileId);

		// When nothing is stored, GetAutomaticTraceRoutingSettings returns new settings with
		// cutting enabled and a distance of 50 / 1000.0 = 0.05.
		var settings = _projectUserDataManager.GetAutomaticTraceRoutingSettings();
		traceRoutingViewModel.StartAndEndStraightElementCuttingSettingsViewModel.CutToNearestBoundary = settings.CutStartAndEndStraightElementsToNearestBoundary;
		// The stored double is read as meters, so 0.05 becomes a Length of 0.05 m;
		// Length.CreateOrThrow throws if the value is not accepted as a length.
		traceRoutingViewModel.StartAndEndStraightElementCuttingSettingsViewModel.PreservedDistanceFromConnectionToBoundary = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(settings.PreservedDistanceFromStartAndEndStraightElementConnectionsToBoundaryValue));
	}

	/// <summary>
	///     Saves automatic trace routing view model state to user data.
	/// </summary>
	/// <param name="traceRoutingViewModel">Automatic trace routing view model.</param>
	private void SaveViewModelState(IConcurrentAutomaticTraceRoutingViewModel traceRoutingViewModel)
	{
		var straightElementCutSettingsViewModel = traceRoutingViewModel.StartAndEndStraightElementCuttingSettingsViewModel;
		// The distance is converted back to a count of meters with ValueInMeter, so a Length of
		// 0.05 m is stored as 0.05. This matches what RestoreViewModelState reads.
		var settings = new AutomaticTraceRoutingSettings
		{
			CutStartAndEndStraightElementsToNearestBoundary = straightElementCutSettingsViewModel.CutToNearestBoundary,
			PreservedDistanceFromStartAndEndStraightElementConnectionsToBoundaryValue = ValueObjectsAccess.Meter.ValueInMeter(straightElementCutSettingsViewModel.PreservedDistanceFromConnectionToBoundary.Meter),
		};
		_projectUserDataManager.SetAutomaticTraceRoutingSettings(settings);

		// The currently selected profile's id is stored, so the next restore can select that
		// profile again.
		var settingBuilder = new JointElementsSelectionProfileSettings
		{
			ProfileId = traceRoutingViewModel.JointElementsSelectionProfilesViewModel.SelectedProfile.Id,
		};
		_projectUserDataManager.SetJointElementsSelectionProfileSettings(settingBuilder);
	}
}
