/*
 * Creates a specification view under a model in one write transaction. The view gets a localized
 * name, order and type families, and an equipment-types family. That last family is imported from
 * the program repository when needed and is filled with every valid value of its range. The
 * constructor looks up the custom facade id and the EquipmentTypes field id once. Each command
 * then uses them to find the imported family description and the property to fill.
 */
namespace Eldeza.Editor.Basic.Reactors.Views
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Eldeza.CommonValueObjects;
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Editor.Basic.Events.Views;
    using Eldeza.ModelsRepository;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
    using Eldeza.ModelsRepository.Families;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.Localization;
    using Eldeza.ModelsRepository.BasicData.Specification;
    using Eldeza.ModelsRepository.ObjectsProperties;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ModelsRepository.Services;
    using Eldeza.ModelsRepository.Views;
    using Eldeza.RepositoryCommands.Base;
    using Eldeza.RepositoryCommands.Handlers.Base;
    using Eldeza.ServerUtils.ProgramRepository;
    using Eldeza.ViewDocuments;
    using Prisarix.Collections.WriteProtected.Constant.List;

    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddSpecificationViewCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, AddSpecificationViewCommand>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentProgramRepositoriesImportHelper _programRepositoriesDataProvider;
        private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;
        /// <summary>
        /// Built here rather than injected; it turns the SpecificationType enum value into the
        /// localized text used in the view name.
        /// </summary>
        private readonly IConcurrentLocalizedConverter _concurrentLocalizedConverter =
            new ConcurrentLocalizedEnumConverter<SpecificationType>();
        /// <summary>
        /// Both ids are resolved once in the constructor from the ISpecificationEquipmentTypesOrder
        /// schema and reused for every command.
        /// </summary>
        private readonly DataValueFieldId _equipmentTypesPropertyId;
        private readonly FamilyFacadeId _specificationEquipmentTypesFacadeId;

        public ConcurrentAddSpecificationViewCommandHandler(IConcurrentRepository repository,
            IConcurrentProgramRepositoriesImportHelper programRepositoriesDataProvider,
            IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider,
            IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
            IConcurrentFamilyFacadeSchema familiesSchema)
        {
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(programRepositoriesDataProvider);
            Guard.ThrowIf.Argument.IsNull(rangeValidValuesProvider);
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
            Guard.ThrowIf.Argument.IsNull(familiesSchema);

            _repository = repository;
            _programRepositoriesDataProvider = programRepositoriesDataProvider;
            _rangeValidValuesProvider = rangeValidValuesProvider;
            _specificationEquipmentTypesFacadeId = familiesSchema.GetCustomFamilyDescriptionId(typeof(ISpecificationEquipmentTypesOrder));
            _equipmentTypesPropertyId = familyFacadeFieldIdProvider
                .FromCustomFacade<ISpecificationEquipmentTypesOrder, IReadOnlyList<CustomEnumValue>>(
                    static x => x.EquipmentTypes);
        }

        /// <summary>
        /// The output carries no data; the result is the transaction's success flag.
        /// </summary>
        public bool TryHandle(AddSpecificationViewCommand input, out EmptyOutput output)
        {
            Guard.ThrowIf.Argument.IsNull(input);
            output = default;

            return _repository.TryExecuteTransaction(
                writeAccess =>
                {
                    // An unknown model id ends the delegate without creating a view.
                    if (!writeAccess.TryGetProduct(input.ModelId, out IProduct? model))
                        return;

                    var specificationView = model.NewView<ISpecificationView>();
                    var viewNameFamily = specificationView.AddPredefinedFamilyOrThrow<IViewPath>();

                    // The view name is the localized "Specification" string, a colon and a space,
                    // then the converted type text.
                    var specificationType = _concurrentLocalizedConverter.Convert(input.SpecificationType);
                    viewNameFamily.EditableFacade()
                        .SetProperty(f => f.ViewName, Resources.Strings.Specification + ": " + specificationType);

                    specificationView.AddPredefinedFamilyOrThrow<ISpecificationOrder>();
                    specificationView.AddPredefinedFamilyOrThrow<ISpecificationType>().EditableFacade()
                        .SetProperty(x => x.Type, input.SpecificationType);

                    // This runs last inside the transaction, and it throws if the equipment-types
                    // family cannot be found. The exception leaves the transaction incomplete, and
                    // the view families added above are part of that same transaction.
                    AddSpecificationEquipmentTypesFamily(writeAccess, specificationView);
                },
                TransactionDescription.AddingSpecification);
        }

        /// <summary>
        /// Adds the custom equipment-types family to the view and sets its EquipmentTypes property
        /// to the full list of valid values, never an empty one.
        /// </summary>
        private void AddSpecificationEquipmentTypesFamily(RepositoryWriteAccess writeAccess,
            ISpecificationView view)
        {
            if (!TryGetEquipmentTypesPropertyDescription(writeAccess, out var description))
                throw new InvalidOperationException("Can't find ISpecificationEquipmentTypesOrder family in program repository");

            var equipmentTypesFamily = view.AddFamilyOrThrow(description);
            var equipmentTypesProperty = equipmentTypesFamily
                .GetProperty<IReadOnlyList<CustomEnumValue>>(_equipmentTypesPropertyId);

            // Если установить пустое value, а свойство порассчитывается на сервере - ошибка валидации при применении декартова произведения на клиенте,
            // т.к. в качестве начальных значений используется максимальное количество доступных опций
            IReadOnlyList<CustomEnumValue> equipmentTypesRangeValidValues = (IReadOnlyList<CustomEnumValue>)
                _rangeValidValuesProvider.GetRangeValidValues(equipmentTypesProperty.ToReadOnly()).Values;
            equipmentTypesProperty.SetValue(equipmentTypesRangeValidValues);
        }

        /// <summary>
        /// First asks the import helper to bring the custom family into the cloning access, then
        /// looks for its description by facade id. If the import fails no lookup happens and the
        /// result is false; if several descriptions match, the first is used.
        /// </summary>
        private bool TryGetEquipmentTypesPropertyDescription(RepositoryWriteAccess writeAccess,
            [NotNullWhen(true)] out IFamilyDescription? description)
        {
            description = null;

            if (_programRepositoriesDataProvider.TryImportProgramFamily(_specificationEquipmentTypesFacadeId, writeAccess.GetCloningRepositoryAccess()))
                description = writeAccess.ReadAccess.CustomFamilyDescriptions.FirstOrDefault(f =>
                    f.FacadeId.Equals(_specificationEquipmentTypesFacadeId));

            return description != null;
        }
    }
}
