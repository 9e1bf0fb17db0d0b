using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The add specification window's view model: every specification type is offered, and the one
/// chosen is read by the command that adds the view.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddSpecificationViewModel : IConcurrentAddSpecificationViewModel
{
	private static readonly IReadOnlyList<SpecificationType> AllSpecificationTypes = Enum.GetValues<SpecificationType>();

	private volatile object? _selectedSpecificationType;

	public IReadOnlyList<SpecificationType> SpecificationTypes => AllSpecificationTypes;

	public SpecificationType? SelectedSpecificationType
	{
		get => (SpecificationType?)_selectedSpecificationType;
		set => _selectedSpecificationType = value;
	}
}
