/*
 * Represents one train slot of a kit item, shown in the tree with a number, a name and an icon
 * taken from its DbSlotSocket link. Text, Images, Category and GetDefaultSocketLabel all branch on
 * the link's LinkType, and for POWER links also on ElLinkType. Number comes from the
 * DbContactTrainProvider extension methods. Copying or removing an item under such a provider
 * renumbers the train items. Setters raise the change notifications the tree relies on to refresh.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.TrainDevices
{
    [ItemSerializable]
    public sealed class DbOpsTrainKitItem : DbKitItem
    {
        /// <summary>
        /// The default name is a localized string, read when the item is constructed.
        /// </summary>
        private string _trainName = WireCommonLocalizationDictionary.String53.GetLocalizedString();

        private int _number;

        public OpsBusSocketType GetDeviceSocketType()
        {
            return DbSlotSocket.GetDeviceSocketType();
        }

        public override string Text
        {
            get
            {
                // Only POWER links get a direction tag: Number 3 on an OUTPUT power link named X
                // gives "3: [OUT] X". Other link types, and POWER with any other ElLinkType, use
                // the plain "Number: Name" form.
                if (DbSlotSocket.LinkType == OpsLinkTypeEnum.POWER)
                {
                    switch (DbSlotSocket.ElLinkType)
                    {
                        case ElLinkTypeEnum.INPUT:
                            return $"{Number}: [IN] {TrainName}";
                        case ElLinkTypeEnum.OUTPUT:
                            return $"{Number}: [OUT] {TrainName}";
                        case ElLinkTypeEnum.SWITCH:
                            return $"{Number}: [SW] {TrainName}";
                    }
                }

                return $"{Number}: {TrainName}";
            }
        }

        /// <summary>
        /// Formats a localized template with num and the link's name; INTERFACE formats only the
        /// name, so num is ignored there. POWER with an unlisted ElLinkType returns TrainName, and
        /// an unlisted LinkType throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetDefaultSocketLabel(int num)
        {
            switch (DbSlotSocket.LinkType)
            {
                case OpsLinkTypeEnum.BUS:
                    return string.Format(ObjectLibOpsLocalizationDictionary.String104.GetLocalizedString(), num, DbSlotSocket.DbName);
                case OpsLinkTypeEnum.INTERFACE:
                    return string.Format(ObjectLibOpsLocalizationDictionary.String105.GetLocalizedString(), DbSlotSocket.DbName);
                case OpsLinkTypeEnum.PORT:
                    return string.Format(ObjectLibOpsLocalizationDictionary.String109.GetLocalizedString(), num, DbSlotSocket.DbName);
                case OpsLinkTypeEnum.IO_CHANNEL:
                    return string.Format(ObjectLibOpsLocalizationDictionary.String599.GetLocalizedString(), num, DbSlotSocket.DbName);
                case OpsLinkTypeEnum.POWER:
                    switch (DbSlotSocket.ElLinkType)
                    {
                        case ElLinkTypeEnum.INPUT:
                            return string.Format(ObjectLibOpsLocalizationDictionary.String106.GetLocalizedString(), num, DbSlotSocket.DbName);
                        case ElLinkTypeEnum.OUTPUT:
                            return string.Format(ObjectLibOpsLocalizationDictionary.String107.GetLocalizedString(), num, DbSlotSocket.DbName);
                        case ElLinkTypeEnum.SWITCH:
                            return string.Format(ObjectLibOpsLocalizationDictionary.String108.GetLocalizedString(), num, DbSlotSocket.DbName);
                        default:
                            return TrainName;
                    }
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Copies only when the parent is a DbKitItem and CreateCopy yields a DbOpsTrainKitItem;
        /// otherwise the click does nothing.
        /// </summary>
        protected override void CopyMenuItemClick(MenuItemClickEventArgs eventArgs)
        {
            Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

            if (Parent is not DbKitItem kit)
                return;

            if (CreateCopy() is not DbOpsTrainKitItem copy)
                return;

            // Under a contact train provider the copy gets a fresh TrainId and number before it
            // joins Children, so it does not repeat the original's values.
            if (Parent is DbContactTrainProvider contact)
                contact.NumberBeforeAdding(copy);

            kit.Children.Add(copy);
            // Selecting the copy is skipped when no tree control came with the click.
            if (eventArgs.TreeControl != null)
                eventArgs.TreeControl.SelectedItem = copy;
        }

        protected override void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            // The parent is read before base.RemoveClick runs, so it is still at hand afterwards;
            // RenumberLinks runs only when that parent was a contact train provider.
            var contact = Parent as DbContactTrainProvider;
            base.RemoveClick(eventArgs);

            contact?.RenumberLinks();
        }

        [DatabaseSerializable] 
        public int Number
        {
            get => _number;
            // Raises a text change because Text embeds the number.
            set
            {
                _number = value;
                OnTextChanged();
            }
        }

        [DatabaseSerializable] 
        public int TrainId { get; set; }

        [DatabaseSerializable]
        [Reflection.Property(Text = PlatformLocalizationDictionary.String25, Category = PlatformLocalizationDictionary.String8)]
        [PropertyOrder(100)]
        public string TrainName
        {
            get => _trainName;
            // Assigning Text passes the bare name to the base setter; the overridden Text getter
            // still builds the label from Number and TrainName.
            set
            {
                _trainName = value;
                Text = value;
            }
        }

        /// <summary>
        /// Starts as a new DbOpsLink, so Text, Images and Category have a link to read before one
        /// is assigned.
        /// </summary>
        private DbOpsLink _dbSlotSocket = new DbOpsLink();

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Designed)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.String30, Category = PlatformLocalizationDictionary.String8, EditorType = typeof(Prisarix.Data.Forms.Design.DbEditorExistObjectNotFiltred))]
        [PropertyOrder(101)]
        public DbOpsLink DbSlotSocket
        {
            get => _dbSlotSocket;
            // The link drives Category, Text and Images. The category change is announced before
            // the swap, and the text, image and completed-category notifications follow it.
            set
            {
                OnCategoryChanging();
                _dbSlotSocket = value;
                OnTextChanged();
                OnImagesChanged();
                OnCategoryChanged();
            }
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Designed)]
        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.String110, Category = PlatformLocalizationDictionary.String8, ReadOnly = true)]
        [PropertyOrder(102)]
        public List<DbOpsDeviceType> DeviceTypes
        {
            // Derived from the current link; the empty setter ignores any assigned value.
            get => DbSlotSocket.GetDeviceTypes();
            set { }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // Offers copy and remove, passing isReadOnly to both helpers.
            var menuItems = new List<ContextMenuCommandItem>();

            AddCopyMenuItem(isReadOnly, menuItems, PlatformLocalizationDictionary.String42);
            AddRemoveMenuItem(isReadOnly, menuItems, PlatformLocalizationDictionary.String41);

            return menuItems;
        }

        /// <summary>
        /// Uses the same POWER direction split as Text; every other case, including POWER with
        /// another ElLinkType, gets the bus icon.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get
            {
                if (DbSlotSocket.LinkType == OpsLinkTypeEnum.POWER)
                {
                    switch (DbSlotSocket.ElLinkType)
                    {
                        case ElLinkTypeEnum.INPUT: return new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.Input };
                        case ElLinkTypeEnum.OUTPUT: return new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.Output };
                        case ElLinkTypeEnum.SWITCH: return new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.Switch };
                    }
                }

                return new List<Enum> { OpsImages.OpsImages.Bus };
            }
        }

        public override string Category
        {
            get
            {
                // Groups items by link type; an unlisted LinkType throws, as in
                // GetDefaultSocketLabel.
                switch (DbSlotSocket.LinkType)
                {
                    case OpsLinkTypeEnum.BUS: return ObjectLibOpsLocalizationDictionary.String111.GetLocalizedString();
                    case OpsLinkTypeEnum.INTERFACE: return ObjectLibOpsLocalizationDictionary.String112.GetLocalizedString();
                    case OpsLinkTypeEnum.POWER: return ObjectLibOpsLocalizationDictionary.String113.GetLocalizedString();
                    case OpsLinkTypeEnum.PORT: return ObjectLibOpsLocalizationDictionary.String114.GetLocalizedString();
                    case OpsLinkTypeEnum.IO_CHANNEL:
                        return ObjectLibOpsLocalizationDictionary.String598.GetLocalizedString();
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
