using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// Класс, представляющий данные о зависимости процесса экспорта в формате IFC мэппинг свойств экземпляров фасадов семейств
/// </summary>
[Serializable, UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public sealed class DtoIfcMappingExportMaskDependency
{
    /// <summary>
    /// Идентификатор поля, который используется в выражениях
    /// </summary>
    [NotNull]
    public DtoDataValueFieldId FieldId { get; [UsedImplicitly] init; }

    /// <summary>
    /// Идентификатор свойства фасада семейства
    /// </summary>
    [NotNull]
    public string FamilyFacadeId { get; [UsedImplicitly] init; }
}

/// <summary>
/// Класс, который описывает порядок конвертации классов с информацией о зависимости процесса экспорта свойств экземпляров фасадов семейств в классы, описывающие эти данные для передачи
/// по сети клиент-серверу
/// </summary>
[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToSwitchStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToConditionalTernaryExpression")]
public sealed class DtoIfcMappingExportMaskDependencyConverter : DtoConverter<IfcMappingExportMaskDependency, DtoIfcMappingExportMaskDependency>
{
    /// <summary>
    /// The nested converter is created per instance and kept for the converter's lifetime; it
    /// carries the facade id to and from its string form in both directions.
    /// </summary>
    private readonly IDtoConverter<FamilyFacadeId, string> _familyFacadeIdConverter = new DtoFamilyFacadeIdConverter();

    /// <inheritdoc />
    [PublicAPI]
    public override DtoIfcMappingExportMaskDependency ToDto(IfcMappingExportMaskDependency objInstance)
    {
        // Rejects a null source before any property is read, so the error names the argument
        // instead of surfacing as a NullReferenceException.
        Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
        // The field id is wrapped in a new DtoDataValueFieldId each call, while the facade id goes
        // through the nested converter, so its string form depends on that converter.
        return new DtoIfcMappingExportMaskDependency
               {
                   FieldId = new DtoDataValueFieldId(objInstance.FieldId),
                   FamilyFacadeId = _familyFacadeIdConverter.ToDto(objInstance.FamilyFacadeId)
               };
    }

    /// <inheritdoc />
    [PublicAPI]
    public override IfcMappingExportMaskDependency FromDto(DtoIfcMappingExportMaskDependency dtoObject)
    {
        // Check the method arguments
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

        // Required fields are checked one at a time in a fixed order, so when several are missing
        // only the first one hit is reported; the message names it as
        // "DtoIfcMappingExportMaskDependency.FamilyFacadeId".
        if (dtoObject.FamilyFacadeId == null)
        {
            // The message is the DTO type and property joined by a dot, so the caller can tell
            // which field was not filled.
            throw new DtoWasNotInitException($"{nameof(DtoIfcMappingExportMaskDependency)}.{nameof(dtoObject.FamilyFacadeId)}");
        }

        // Checked before the constructor call because ToDataValueFieldId is invoked on FieldId,
        // which would otherwise fail with NullReferenceException instead of naming the missing
        // field.
        if (dtoObject.FieldId == null)
        {
            // Same message format as above, naming FieldId.
            throw new DtoWasNotInitException($"{nameof(DtoIfcMappingExportMaskDependency)}.{nameof(dtoObject.FieldId)}");
        }

        // Finally
        return new IfcMappingExportMaskDependency(familyFacadeId: _familyFacadeIdConverter.FromDto(dtoObject.FamilyFacadeId),
                                                  fieldId: dtoObject.FieldId.ToDataValueFieldId());
    }
}

/// <summary>
/// Класс, представляющий данные о зависимости процесса импорта в формате IFC мэппинг свойств экземпляров фасадов семейств
/// </summary>
[Serializable, UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public sealed class DtoIfcMappingImportMaskDependency
{
    /// <summary>
    /// Идентификатор набора свойств объектов IFC, которые описаны в схеме приложения
    /// </summary>
    [NotNull]
    public string IfcPropertySetName { get; [UsedImplicitly] init; }

    /// <summary>
    /// Наименование свойства объекта IFC, которое описано в схеме приложения
    /// </summary>
    [NotNull]
    public string IfcPropertyName { get; [UsedImplicitly] init; }

    /// <summary>
    /// Идентификатор типа данных свойства, который описан в схеме приложения
    /// </summary>
    [NotNull]
    public DtoTypeDefinitionId IfcPropertyTypeId { get; [UsedImplicitly] init; }
}

/// <summary>
/// Класс, который описывает порядок конвертации классов с информацией о зависимости процесса импорта свойств экземпляров фасадов семейств в классы, описывающие эти данные для передачи
/// по сети клиент-серверу
/// </summary>
[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToSwitchStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToConditionalTernaryExpression")]
public sealed class DtoIfcMappingImportMaskDependencyConverter : DtoConverter<IfcMappingImportMaskDependency, DtoIfcMappingImportMaskDependency>
{
    /// <summary>
    /// The nested converter is created per instance and reused by both ToDto and FromDto for the
    /// property type id.
    /// </summary>
    private readonly IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId> _typeDefinitionIdConverter = new DtoTypeDefinitionIdConverter();

    /// <inheritdoc />
    [PublicAPI]
    public override DtoIfcMappingImportMaskDependency ToDto(IfcMappingImportMaskDependency objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
        // The two names are copied by reference as they are; only the type id is converted.
        return new DtoIfcMappingImportMaskDependency
               {
                   IfcPropertySetName = objInstance.IfcPropertySetName,
                   IfcPropertyName = objInstance.IfcPropertyName,
                   IfcPropertyTypeId = _typeDefinitionIdConverter.ToDto(objInstance.IfcPropertyTypeId)
               };
    }

    /// <inheritdoc />
    [PublicAPI]
    public override IfcMappingImportMaskDependency FromDto(DtoIfcMappingImportMaskDependency dtoObject)
    {
        // Check the method arguments
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

        // The three checks run in declaration order; a DTO missing both names reports only
        // IfcPropertySetName. Only null is rejected, so an empty string passes through unchanged.
        if (dtoObject.IfcPropertySetName == null)
        {
            // Message names the DTO type and IfcPropertySetName.
            throw new DtoWasNotInitException($"{nameof(DtoIfcMappingImportMaskDependency)}.{nameof(dtoObject.IfcPropertySetName)}");
        }

        if (dtoObject.IfcPropertyName == null)
        {
            // Message names the DTO type and IfcPropertyName.
            throw new DtoWasNotInitException($"{nameof(DtoIfcMappingImportMaskDependency)}.{nameof(dtoObject.IfcPropertyName)}");
        }

        // Must precede the FromDto call below so that a missing type id is reported by field name
        // rather than left to the nested converter's own null handling.
        if (dtoObject.IfcPropertyTypeId == null)
        {
            // Message names the DTO type and IfcPropertyTypeId.
            throw new DtoWasNotInitException($"{nameof(DtoIfcMappingImportMaskDependency)}.{nameof(dtoObject.IfcPropertyTypeId)}");
        }

        // Finally
        return new IfcMappingImportMaskDependency(ifcPropertySetName: dtoObject.IfcPropertySetName,
                                                  ifcPropertyName: dtoObject.IfcPropertyName,
                                                  ifcPropertyTypeId: _typeDefinitionIdConverter.FromDto(dtoObject.IfcPropertyTypeId));
    }
}

/// <summary>
/// Класс, представляющий данные о типе объекта IFC, который описан в схеме приложения
/// </summary>
[Serializable, UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public sealed class DtoIfcObjectClass
{
    /// <summary>
    /// Наименование объекта
    /// </summary>
    [NotNull]
    public string Name { get; [UsedImplicitly] init; }
}

/// <summary>
/// Класс, который описывает порядок конвертации классов с информацией о типе объекта IFC, который описан в схеме приложения, в классы, описывающие эти данные для передачи
/// по сети клиент-серверу
/// </summary>
[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToSwitchStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToConditionalTernaryExpression")]
public sealed class DtoIfcObjectClassConverter : DtoConverter<IfcObjectClass, DtoIfcObjectClass>
{
    /// <inheritdoc />
    [PublicAPI]
    public override DtoIfcObjectClass ToDto(IfcObjectClass objInstance)
    {
        // No null guard here, unlike the other converters: a null objInstance fails with
        // NullReferenceException on the Name read rather than an argument exception, so callers
        // must pass an instance.
        return new DtoIfcObjectClass
               {
                   Name = objInstance.Name
               };
    }

    /// <inheritdoc />
    [PublicAPI]
    public override IfcObjectClass FromDto(DtoIfcObjectClass dtoObject)
    {
        // Check the method arguments
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

        // Only null is rejected here; an empty or whitespace name is passed to the IfcObjectClass
        // constructor as is.
        if (dtoObject.Name == null)
        {
            // Message names DtoIfcObjectClass.Name.
            throw new DtoWasNotInitException($"{nameof(DtoIfcObjectClass)}.{nameof(dtoObject.Name)}");
        }

        // Finally
        return new IfcObjectClass(dtoObject.Name);
    }
}

/// <summary>
/// Класс, представляющий данные о наименовании свойства объекта IFC, которое описано в схеме приложения
/// </summary>
[Serializable, UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public sealed class DtoIfcPropertyName
{
    /// <summary>
    /// Наименование типа
    /// </summary>
    [NotNull]
    public string Name { get; [UsedImplicitly] init; }
}

/// <summary>
/// Класс, который описывает порядок конвертации классов с информацией о наименовании свойства объекта IFC, которое описано в схеме приложения, в классы, описывающие эти данные для передачи
/// по сети клиент-серверу
/// </summary>
[SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToSwitchStatement")]
[SuppressMessage("ReSharper", "ConvertIfStatementToConditionalTernaryExpression")]
public sealed class DtoIfcPropertyNameConverter : DtoConverter<IfcPropertyName, DtoIfcPropertyName>
{
    /// <inheritdoc />
    [PublicAPI]
    public override DtoIfcPropertyName ToDto(IfcPropertyName objInstance)
    {
        // As in the object-class converter, there is no guard on objInstance; a null argument
        // surfaces as NullReferenceException when Name is read, not as the guard's argument error.
        return new DtoIfcPropertyName
               {
                   Name = objInstance.Name
               };
    }

    /// <inheritdoc />
    [PublicAPI]
    public override IfcPropertyName FromDto(DtoIfcPropertyName dtoObject)
    {
        // Check the method arguments
        Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

        // Only null is rejected; an empty name reaches the IfcPropertyName constructor unchanged.
        if (dtoObject.Name == null)
        {
            // Message names DtoIfcPropertyName.Name.
            throw new DtoWasNotInitException($"{nameof(DtoIfcPropertyName)}.{nameof(dtoObject.Name)}");
        }

        // Finally
        return new IfcPropertyName(dtoObject.Name);
    }
}
