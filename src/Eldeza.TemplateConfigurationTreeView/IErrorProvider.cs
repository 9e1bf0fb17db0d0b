/*
 * Error-carrying element that adds a nullable error message to the base error-provider contract.
 */
using Eldeza.WPF.Controls;

namespace Eldeza.TemplateConfigurationTreeView;

public interface IErrorProvider : IHasErrorProvider
{
	string? Error { get; }
}
