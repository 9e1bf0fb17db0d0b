namespace Prisarix.Data.SpecExtraEquipmentEditor
{
    /// <summary>
    /// Признак записи, которую нельзя выбрать как дополнительное оборудование спецификации.
    /// </summary>
    public interface INotSpecExtraEquipment;
}
