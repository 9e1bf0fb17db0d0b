using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, определяющий свойство семейства.
/// </summary>
public sealed class FamilyPropertyAttribute : Attribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="propertyId">Идентификатор свойства(guid в виде строки).</param>
    /// <param name="propertyName">Название свойства.</param>
    /// <param name="categoryName">Название категории.</param>
    /// <param name="editMode">Режим редактирования свойства: редактируемо, не редактируется, не показывать в таблице свойств.</param>
    /// <param name="watermark">Водяной знак. Используется, если только задано значение и свойство не доступно для редактирования.</param>
    /// <param name="lockState">Состояние блокировки свойства на изменение.</param>
    /// <param name="clarification">Справочная информация.</param>
    public FamilyPropertyAttribute(
        string propertyId,
        string propertyName,
        string categoryName,
        PropertyEditMode editMode = PropertyEditMode.Editable,
        string? watermark = null,
        LockState lockState = LockState.LockDefault,
        string? clarification = null)
    {
        // All three strings must be non-null, while watermark and clarification may be null.
        Guard.ThrowIf.Argument.IsNull(propertyName);
        Guard.ThrowIf.Argument.IsNull(categoryName);
        Guard.ThrowIf.Argument.IsNull(propertyId);

        // The id is documented as a GUID string but is not parsed here, so no format check happens
        // at this point.
        PropertyId = propertyId;
        PropertyName = propertyName;
        CategoryName = categoryName;
        // Defaults to Editable and LockDefault when the declaration gives no mode or lock state.
        EditMode = editMode;
        // The watermark is kept even for editable properties; by the documented rule it only
        // matters when a value is set and editing is off.
        Watermark = watermark;
        LockState = lockState;
        Clarification = clarification;
    }

    /// <summary>
    /// Идентификатор свойства.
    /// </summary>
    public string PropertyId { get; }

    /// <summary>
    /// Название свойства.
    /// </summary>
    public string PropertyName { get; }

    /// <summary>
    /// Название категории.
    /// </summary>
    public string CategoryName { get; }

    /// <summary>
    /// Режим редактирования свойства: редактируемо, не редактируется, не показывать в таблице свойств.
    /// </summary>
    public PropertyEditMode EditMode { get; }

    /// <summary>
    /// Водяной знак. Используется, если только задано значение и свойство не доступно для редактирования.
    /// </summary>
    public string? Watermark { get; }

    /// <summary>
    /// Состояние блокировки свойства на изменение.
    /// </summary>
    public LockState LockState { get; }

    /// <summary>
    /// Справочная информация.
    /// </summary>
    public string? Clarification { get; }
}
