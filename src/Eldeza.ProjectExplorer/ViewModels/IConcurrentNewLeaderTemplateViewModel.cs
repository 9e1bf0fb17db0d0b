using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The name and the leader type of a new leader template, as the new leader template window takes them.
/// </summary>
public interface IConcurrentNewLeaderTemplateViewModel : INotifyPropertyChanged
{
	IReadOnlyList<LeaderType> LeaderTypes { get; }

	string TemplateProductName { get; set; }

	LeaderType LeaderType { get; set; }
}
