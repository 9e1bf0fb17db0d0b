/*
 * Configuration state that reports change and error flags and offers a save attempt that returns
 * success.
 */
namespace Eldeza.TemplateConfigurationTreeView;

public interface ITemplateConfigurationState
{
	bool IsChanged { get; }

	bool HasError { get; }

	bool TrySave();
}
