/*
 * Opens a modal dialog for editing the indirect formula of one family property, then sends the
 * edited formula back as a repository command. TryShowAsync first asks the commands client for the
 * editing data of the property's instance field. If the command gives no output or no data, it
 * returns false and shows nothing. Otherwise it builds the view model in a child async lifetime,
 * shows the window on its owner, and disposes that lifetime once the dialog has closed. A true
 * result means the dialog was shown, whether or not the user confirmed it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing;
using Eldeza.PropertyPage.FormulaEditing.ViewModels;
using Eldeza.Product.Gui;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using Prisarix.Common.Guard;
using Prisarix.Common.Extensions;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.PropertyPage.FormulaEditing.Views;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
	/// <summary>
	/// The container shares one instance within each scope tagged with the project lifetime tag.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentIndirectFormulaFieldSettingWindowService : IConcurrentIndirectFormulaFieldSettingWindowService
	{
		private readonly IConcurrentRepositoryCommandsClient _commandsClient;
		private readonly IReadOnlyList<IAtomicInlineDtoConverter> _serializers;
		private readonly IModalWindowService _modalWindowService;
		private readonly IFactory<IndirectFormulaFieldSettingViewModelInitialisationData, IIndirectFormulaFieldSettingViewModel> _formulaFieldSettingViewModelFactory;
		private readonly IExpressionParagraphConverter<IIndirectFormulaSubstring> _expressionParagraphConverter;
		/// <summary>
		/// Parent lifetime; each call to TryShowAsync derives its own child lifetime from it for
		/// that dialog's view model.
		/// </summary>
		private readonly IAsyncLifetime _lifetime;

		public ConcurrentIndirectFormulaFieldSettingWindowService(
			IAsyncLifetime lifetime,
			IModalWindowService modalWindowService,
			IExpressionParagraphConverter<IIndirectFormulaSubstring> expressionParagraphConverter,
			IFactory<IndirectFormulaFieldSettingViewModelInitialisationData, IIndirectFormulaFieldSettingViewModel> formulaFieldSettingViewModelFactory,
			IConcurrentRepositoryCommandsClient commandsClient,
			IReadOnlyList<IAtomicInlineDtoConverter> serializers)
		{
			Guard.ThrowIf.Argument.IsNull(serializers, nameof(serializers));
			Guard.ThrowIf.Argument.IsNull(commandsClient, nameof (commandsClient));
			Guard.ThrowIf.Argument.IsNull(expressionParagraphConverter, nameof (expressionParagraphConverter));
			Guard.ThrowIf.Argument.IsNull(lifetime, nameof (lifetime));
			Guard.ThrowIf.Argument.IsNull(formulaFieldSettingViewModelFactory, nameof (formulaFieldSettingViewModelFactory));
			Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof (modalWindowService));
			_lifetime = lifetime;
			_modalWindowService = modalWindowService;
			_expressionParagraphConverter = expressionParagraphConverter;
			_formulaFieldSettingViewModelFactory = formulaFieldSettingViewModelFactory;
			_commandsClient = commandsClient;
			_serializers = serializers;
		}

		public async Task<bool> TryShowAsync(SingleFamilyProperty property)
		{
			// The same id, built from the owning family and the property id, is used both to fetch
			// the editing data and to set the new formula.
			var instanceFieldId = new InstanceFieldId(property.OwnerFamilyId, property.PropertyDescription.PropertyId);
			// ConfigureAwait(true) resumes on the captured context, so the view model and window
			// below are created on the same context that called this method.
			var commandResult = await _commandsClient.ExecuteCommandAsync<IFallibleCommandOutput<DataForIndirectFormulaEditingWithSingleDependencyInstance>>
				(new GetDataForIndirectFormulaEditingCommand(instanceFieldId)).ConfigureAwait(true);
			// Both the command output and its data must be present; if either is missing, nothing
			// is shown and false is returned.
			if (!commandResult.TryGetOutput(out var output) ||
			    !output.TryGetData(out var dataForIndirectFormulaEditing, out var errors)) return false;
			
			// The child lifetime owns the view model created below. Disposing it at the end of the
			// block ties the view model's lifetime to this one dialog.
			var lifetime = _lifetime.CreateAsyncLifetime();
			// ConfigureAwait(false) applies only to the disposal at the end of the block, and only
			// the return follows it.
			await using (lifetime.ConfigureAwait(false))
			{
				var familyAllowabilityFilter = new FamilyAllowabilityFilter(dataForIndirectFormulaEditing.GuaranteedFamilyFacadeIdsForAllowedDependency);
				// The view model starts from the property's value type and the current
				// dependencies. It also gets the allowed product instance, the family filter and
				// the facade data, all taken from the command result.
				var initialisationData = new IndirectFormulaFieldSettingViewModelInitialisationData(property.PropertyDescription.ValueType,
					dataForIndirectFormulaEditing.InitialIndirectFormulaEvaluationDependencies,
					dataForIndirectFormulaEditing.AllowedProductInstanceIdForIndirectDependencies, familyAllowabilityFilter,
					new ActualFamilyFacadesData(dataForIndirectFormulaEditing.ActualFamilyFacadeData));
				var formulaFieldSettingViewModel = _formulaFieldSettingViewModelFactory.Create(lifetime, initialisationData);
			
				var window = new IndirectFormulaSettingWindow(formulaFieldSettingViewModel, _expressionParagraphConverter, _serializers);
				// The call returns a nullable bool. Only an explicit true counts as confirmation,
				// so false and null both discard the edits.
				var result = _modalWindowService.ShowDialogOnOwner(window);
				if (result is true)
				{
					// The view model is read after the dialog closes but before the lifetime is
					// disposed. The command is sent without waiting for a result.
					_commandsClient.SendCommand(new SetIndirectFormulaPropertyCommand(instanceFieldId,
						formulaFieldSettingViewModel.CurrentFormulaEvaluationDependencies.Dependencies,
						formulaFieldSettingViewModel.CurrentFormulaEvaluationDependencies.Expression));
				}
			}

			// Also reached when the user cancels, so true only tells the caller that the data was
			// found and the dialog was shown.
			return true;
		}
	}
}
