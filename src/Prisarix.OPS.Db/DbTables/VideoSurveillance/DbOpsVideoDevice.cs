/*
 * Describes a video surveillance device: splitter, quadrator, mux, commutator or other, with its
 * power and voltage parameters. It is registered with DbTrainIdCreator as its converter.
 * VideoDeviceType decides the tree category prefix and the icon, and through
 * VideoDeviceTypeIsOther whether the free-text DbOtherDeviceType is shown. The empty object handed
 * to SetEmptyObject is kept in a static property shared by the whole type.
 */
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using static Prisarix.OPS.Db.DbTables.VideoSurveillance.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance
{
    [ItemSerializable]
    [DataType(Text = PlatformLocalizationDictionary.String190, Name = "DbOpsVideoDevices",
        Category = ObjectLibOpsLocalizationDictionary.String119,
        ExceptApplication = new[] { ApplicationTypeEnum.ReportDesignerApp, ApplicationTypeEnum.VisualerApp })]
    [DbConverter(typeof(TrainDevices.DbTrainIdCreator))]
    public sealed class DbOpsVideoDevice : DbOpsDevice, IShellable, IDbOpsVideoDevice
    {
        // Starts empty, so an OTHER device without a typed name is categorized under the localized
        // fallback label.
        private string _dbOtherDeviceType = string.Empty;
        // Static, so the latest SetEmptyObject call on any instance sets it for every instance.
        public static IDbObject EmptyObjRef { get; private set; }

        private OpsVideoDeviceTypeEnum _videoDeviceType;

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String124, Category = PlatformLocalizationDictionary.String7, AllowFilter = true, DefaultValue = OpsVideoDeviceTypeEnum.VIDEO_SPLITTER)]
        [PropertyOrder(200)]
        public OpsVideoDeviceTypeEnum VideoDeviceType
        {
            get => _videoDeviceType;
            set
            {
                // Goes through SetCategoryChangedValue because DbCategory is derived from the
                // device type.
                SetCategoryChangedValue(ref _videoDeviceType, value, false);
            }
        }

        // Shown only while VideoDeviceType is OTHER. The value is kept when the type changes, but
        // DbCategory reads it only in the OTHER case.
        [DynamicPropertyFilter(typeof(VideoDeviceTypeIsOther))]
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String125, Category = PlatformLocalizationDictionary.String7)]
        [PropertyOrder(201)]
        public string DbOtherDeviceType
        {
            get => _dbOtherDeviceType;
            set
            {
                // For OTHER devices this text becomes the category prefix, hence the
                // category-changing setter.
                SetCategoryChangedValue(ref _dbOtherDeviceType, value, false);
            }
        }


        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String242, Category = ObjectLibOpsLocalizationDictionary.String46)]
        [PropertyOrder(299)]
        public double PMaxConsumed { get; set; }

        // Both voltage range pairs default to an upper bound of 30 and a lower bound of 9.
        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String45, Category = ObjectLibOpsLocalizationDictionary.String46, DefaultValue = 30)]
        [PropertyOrder(300)]

        public double VoltageRangeUpper { get; set; }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String47, Category = ObjectLibOpsLocalizationDictionary.String46, DefaultValue = 9)]
        [PropertyOrder(301)]
        public double VoltageRangeLower { get; set; }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String75, Category = ObjectLibOpsLocalizationDictionary.String46, DefaultValue = 30)]
        [PropertyOrder(302)]
        public double VoltageRange220Upper { get; set; }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String76, Category = ObjectLibOpsLocalizationDictionary.String46, DefaultValue = 9)]
        [PropertyOrder(303)]
        public double VoltageRange220Lower { get; set; }

        [DataFieldPrimitive(Text = ObjectLibOpsLocalizationDictionary.String243, Category = ObjectLibOpsLocalizationDictionary.String46)]
        [PropertyOrder(304)]
        public double IConsumed { get; set; }

        // Stores the object in the static EmptyObjRef rather than on this instance.
        public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

        public override string DbCategory
        {
            get
            {
                // Builds "<type label>\<base category>", so a COMMUTATOR yields the localized
                // commutator label, a backslash, then base.DbCategory. A type without a case
                // leaves the prefix empty, and the result starts with the backslash.
                var cat = string.Empty;

                switch (VideoDeviceType)
                {
                    case OpsVideoDeviceTypeEnum.COMMUTATOR:
                        cat += WireCommonLocalizationDictionary.String36.GetLocalizedString();
                        break;
                    case OpsVideoDeviceTypeEnum.MUX:
                        cat += ObjectLibOpsLocalizationDictionary.String244.GetLocalizedString();
                        break;
                    case OpsVideoDeviceTypeEnum.QUADRATOR:
                        cat += ObjectLibOpsLocalizationDictionary.String245.GetLocalizedString();
                        break;
                    case OpsVideoDeviceTypeEnum.VIDEO_SPLITTER:
                        cat += ObjectLibOpsLocalizationDictionary.String246.GetLocalizedString();
                        break;
                    case OpsVideoDeviceTypeEnum.OTHER:
                        // A typed name replaces the generic label, so OTHER devices with different
                        // names fall into different category folders.
                        if (!string.IsNullOrEmpty(DbOtherDeviceType))
                        {
                            cat += DbOtherDeviceType;
                        }
                        else
                        {
                            cat += ObjectLibOpsLocalizationDictionary.String129.GetLocalizedString();
                        }

                        break;
                }

                return cat + @"\" + base.DbCategory;
            }
        }
        
        public override IEnumerable<System.Enum> Images
        {
            get
            {
                // OTHER and any unlisted type reuse the mux icon.
                switch (VideoDeviceType)
                {
                    case OpsVideoDeviceTypeEnum.VIDEO_SPLITTER: return new List<System.Enum> { OpsImages.OpsImages.VideoSplitter };
                    case OpsVideoDeviceTypeEnum.QUADRATOR: return new List<System.Enum> { OpsImages.OpsImages.Quadrator };
                    case OpsVideoDeviceTypeEnum.MUX: return new List<System.Enum> { OpsImages.OpsImages.Mux };
                    case OpsVideoDeviceTypeEnum.COMMUTATOR: return new List<System.Enum> { OpsImages.OpsImages.Commutator };
                    case OpsVideoDeviceTypeEnum.OTHER: return new List<System.Enum> { OpsImages.OpsImages.Mux };
                    default:
                        return new List<System.Enum> { OpsImages.OpsImages.Mux };
                }
            }
        }
    }
}
