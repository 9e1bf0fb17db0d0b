/*
 * Base for rows that show a source object group and its target. It holds the source name and path
 * and raises property-change notifications. Derived rows supply status, target, reason and choice
 * state.
 */
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Eldeza.Constructions.ClientCommands.ObjectGroups;
public abstract class GroupRowViewModel : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler? PropertyChanged;
	public string SourceName { get; }
	public string SourceFullPath { get; }
	public virtual string ProductName => string.Empty;
	public virtual bool IsChanged => false;
	public abstract bool HasConstructionTree { get; }
	public abstract GroupRowStatus Status { get; }
	public abstract TextWithNames TargetName { get; }
	public abstract string TargetFullPath { get; }
	public abstract TextWithNames ReasonText { get; }
	public abstract bool HasChoice { get; }
	private protected GroupRowViewModel(string sourceName, string sourceFullPath)
	{
		Guard.ThrowIf.Argument.IsNull(sourceName, "sourceName");
		Guard.ThrowIf.Argument.IsNull(sourceFullPath, "sourceFullPath");
		SourceName = sourceName;
		SourceFullPath = sourceFullPath;
	}
	/// <summary>
	/// Picks the row the dialog should focus. That is the first ambiguous or not-found choice row
	/// that has candidates. Failing that it is the first row, or null for an empty list.
	/// </summary>
	internal static GroupRowViewModel? FindFirstRequiringDecision(IReadOnlyList<GroupRowViewModel> rows)
	{
		Guard.ThrowIf.Argument.IsNull(rows, "rows");
		foreach (var row in rows)
		{
			if (row.Status is GroupRowStatus.Ambiguous or GroupRowStatus.NotFound && row is GroupChoiceRowViewModel { HasCandidates: true })
			{
				return row;
			}
		}
		if (rows.Count <= 0)
		{
			return null;
		}
		return rows[0];
	}
	/// <summary>
	/// No-op by default; derived rows override it to recompute their displayed state.
	/// </summary>
	internal virtual void Refresh()
	{
	}
	private protected void OnAllPropertiesChanged()
	{
		// An empty property name tells listeners that all properties may have changed.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
	}
	private protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
