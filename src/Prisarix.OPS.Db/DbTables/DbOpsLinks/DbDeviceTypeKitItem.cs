using Prisarix.Data;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Db.DbTables.DbOpsLinks;

[ItemSerializable]
public class DbDeviceTypeKitItem : DbKitItem
{
    #region [.ctor().]
    public DbDeviceTypeKitItem() { }
    public DbDeviceTypeKitItem(DbOpsDeviceType deviceType) => DeviceType = deviceType;
    #endregion

    /// <summary>
    /// Тип устройства
    /// </summary>
    [DatabaseSerializable(
        PropertyType = DbSerializablePropertyType.Link
    )]
    public DbOpsDeviceType DeviceType { get; set; } = new();

    /// <summary>
    /// Получает пункты контекстного меню для отображения в интерфейсе.
    /// К пунктам базового класса добавляется пункт удаления.
    /// </summary>
    /// <param name="isReadOnly">Параметр, указывающий, находится ли интерфейс в режиме только для чтения.</param>
    /// <returns>Возвращает список объектов ContextMenuCommandItem, представляющих пункты контекстного меню.</returns>
    public override List<ContextMenuCommandItem> GetMenuItems(
        bool isReadOnly)
    {
        // The delete item is appended after the base items, so it always comes last.
        var items = base.GetMenuItems(isReadOnly);

        AddRemoveMenuItem(
            isReadOnly,
            items,
            PlatformLocalizationDictionary.IsForDelete
        );

        return items;
    }

    /// <summary>
    /// Получает текст, который должен отображаться в элементе интерфейса
    /// </summary>
    public override string Text => DeviceType.DbName;

    /// <summary>
    /// Получает набор изображений вида OpsImages, связанных с данным элементом.
    /// </summary>
    public override IEnumerable<Enum> Images
    {
        get
        {
            // ANY is the fallback, so an unlisted system type, and NO, get the ANY image.
            var img = OpsImages.OpsImages.ANY;

            switch (DeviceType.SystemType)
            {
                case OpsSystemType.FIRE:
                {
                    img = OpsImages.OpsImages.FIRE;
                    break;
                }
                case OpsSystemType.SECURITY:
                {
                    // SECURITY maps to the FIRE_SECURITY image, as no separate security image is
                    // chosen here.
                    img = OpsImages.OpsImages.FIRE_SECURITY;
                    break;
                }
                case OpsSystemType.TECHNIC:
                {
                    img = OpsImages.OpsImages.TECHNIC;
                    break;
                }
                case OpsSystemType.ANY:
                {
                    img = OpsImages.OpsImages.ANY;
                    break;
                }
                case OpsSystemType.SCA:
                {
                    img = OpsImages.OpsImages.SCA;
                    break;
                }
                // NO keeps the ANY image set above.
                case OpsSystemType.NO:
                {
                    break;
                }
                case OpsSystemType.NOTIFY:
                {
                    img = OpsImages.OpsImages.NOTIFY;
                    break;
                }
            }

            // Always exactly one image, even when the system type has no case of its own.
            return new List<Enum>
            {
                img
            };
        }
    }

    public override string Category =>
        LocalizationManagerExtension.GetLocalizedString(
            Localization.ObjectLibOpsLocalizationDictionary.DeviceTypeKits
        );
}
