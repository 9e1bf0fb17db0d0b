/*
 * Runs one repository transaction that visits every product and gives a default color table to
 * each system-enter family whose color table is empty. Products without that family are skipped,
 * and tables that already hold entries are kept. The output carries no data, so the returned flag,
 * which is the transaction's own result, is all the caller learns.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Extensions;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConvertVentilationSystemEntersHandler
	: IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertVentilationSystemEntersCommand>
{
	private readonly IConcurrentRepository _repository;

	public ConcurrentConvertVentilationSystemEntersHandler(IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository);

		_repository = repository;
	}

	public bool TryHandle(ConvertVentilationSystemEntersCommand input, out EmptyOutput output)
	{
		var succeeded = _repository.TryExecuteTransaction(access =>
		{
			// Declared once outside the loop and overwritten by each TryGetPredefinedFamily call;
			// it is read only after that call has succeeded.
			ProductPredefinedFamily<ISystemEnterVentilationEquipment> systemEnterFamily;
			foreach (var product in access.GetProducts())
			{
				if (!product.TryGetPredefinedFamily(out systemEnterFamily))
					continue;

				// Only empty tables are replaced, so any colors already set on a family survive
				// the conversion.
				if (systemEnterFamily.Facade().ColorTable.IsEmpty())
				{
					systemEnterFamily.EditableFacade().SetProperty(
						d => d.ColorTable,
						ColorTableDefaultValueProvider.DefaultTable);
				}
			}
		},
		TransactionDescription.ConvertVentilationSystemEnter);

		// The handler reports success only when the transaction succeeded.
		output = default;
		return succeeded;
	}
}
