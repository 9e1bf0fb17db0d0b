/*
 * Describes a heating-device assembly as a kit item: its radiator with a section count, its
 * connecting pipe, a bypass pipe, the Maevski tap with its side and specification flag, and a
 * choke outlet length. The bypass pipe is shown for editing only while the node has a DbBypass
 * child, as decided by the DbHtDeviceNodeHasBypass filter. Display text is built on every read
 * from ProjectName and DbName. The setters of those two raise a change for Text so that bound
 * views refresh the label.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Data.UI;
using Prisarix.Heating.DB.DbObjects.PropertyVisible;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// Text and TreeText return the same computed string, and nothing caches it, so it always
    /// reflects the current name fields.
    /// </summary>
    [ItemSerializable]
    [DataType(Name = nameof(DbHtDeviceNode),
        Text = HtDbLocalizationDictionary.СборкиПриборовОтопления,
        Category = HtDbLocalizationDictionary.Устройства_ОтопительныеПриборы)]
    public sealed class DbHtDeviceNode : DbKit, INotSpecExtraEquipment, IDbHtDeviceNode
    {
        #region Свойства

        #region IDbHtDeviceNode Members

        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Радиатор,
            Category = PlatformLocalizationDictionary.Основные, HasResetMenuItem = true)]
        public DbRadiator DbRadiator { get; set; }

        [PropertyOrder(130)]
        [DataFieldPrimitive(Text = HtDbLocalizationDictionary.ЧислоСекций,
            Category = PlatformLocalizationDictionary.Основные)]
        public int SectionCount { get; set; }

        [PropertyOrder(140)]
        [DataFieldParent(Text = PipingDBLocalizationDictionary.Труба,
            Category = PlatformLocalizationDictionary.Основные)]
        public DbPipe DbPipe { get; set; }

        /// <summary>
        /// The dynamic filter only decides visibility in the editor; nothing in this class clears
        /// the pipe when the bypass child is removed.
        /// </summary>
        [PropertyOrder(145)]
        [TypeConverter(typeof(DbIdConverter<DbPipe>))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbHtDeviceNodeHasBypass))]
        [DataFieldParent(Text = HtDbLocalizationDictionary.ТрубаБайпаса,
            Category = PlatformLocalizationDictionary.Основные)]
        public DbPipe BypassDbPipe { get; set; }

        [PropertyOrder(160)]
        [DataFieldParent(Text = PipingDBLocalizationDictionary.Тап,
            Category = HtDbLocalizationDictionary.СвойстваОбвязки)]
        public DbTap DbMaevskiTap { get; set; }

        /// <summary>
        /// Defaults to the left choke through the attribute; Left is also the enum's zero value.
        /// </summary>
        [PropertyOrder(161)]
        [DataFieldPrimitive(Text = HtDbLocalizationDictionary.РасположениеКранаМаевского,
            Category = HtDbLocalizationDictionary.СвойстваОбвязки,
            DefaultValue = MaevskiTapSide.Left)]
        public MaevskiTapSide MaevskiTapSidePrp { get; set; }

        [PropertyOrder(162)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Спецификация,
            Category = HtDbLocalizationDictionary.СвойстваОбвязки,
            DefaultValue = true)]
        public bool MaevskiIsSpec { get; set; }

        [PropertyOrder(110)]
        [DataFieldPrimitive(
            Text = HtDbLocalizationDictionary.ДлинаОтводаШтуцеров_Мм,
            Category = HtDbLocalizationDictionary.СвойстваОбвязки)]
        public double ChokeLength
        {
            get
            {
                return this._chokeLength;
            }
            set
            {
                // Negative input and NaN fail this test and are silently dropped, leaving the
                // previous length, while zero is accepted. Example: after setting 30, setting -5
                // still reads 30.
                if (value >= 0)
                {
                    this._chokeLength = value;
                }
            }
        }

        #endregion

        #region IDbKitItem Members

        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Название,
            Category = PlatformLocalizationDictionary.Основные)]
        public override string DbName
        {
            get
            {
                return this._dbName;
            }
            set
            {
                this._dbName = value;
                // Only Text is notified, because TreeText and Text are derived from this name; no
                // separate change for DbName is raised here.
                this.InvokePropertyChanged(nameof(this.Text));
            }
        }

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = HtDbLocalizationDictionary.ИмяВПроекте,
            Category = PlatformLocalizationDictionary.Основные)]
        public string ProjectName
        {
            get
            {
                return this._projectName;
            }
            set
            {
                this._projectName = value;
                // As with DbName, the project name feeds the display text, so Text is notified.
                this.InvokePropertyChanged(nameof(this.Text));
            }
        }

        /// <summary>
        /// Both accessors forward to the base, so the override adds only ordering and display
        /// attributes.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория,
            Category = PlatformLocalizationDictionary.Основные)]
        public override string Category
        {
            get
            {
                return base.Category;
            }
            set
            {
                base.Category = value;
            }
        }

        #endregion

        #region IItem Members

        [DataFieldPrimitive(Visible = false, Main = true, ReadOnly = true)]
        public string TreeText
        {
            get
            {
                // An empty or null ProjectName selects "{1}", which gives just the name, e.g.
                // "R-500"; otherwise "{0} : {1}" gives "Kitchen : R-500". A null DbName formats as
                // an empty string.
                return string.Format(string.IsNullOrEmpty(this.ProjectName) ? StringFormat : StringFormatWithProject,
                    this.ProjectName, this.DbName);
            }
        }

        public override string Text
        {
            get
            {
                return this.TreeText;
            }
        }

        public override IEnumerable<System.Enum> Images
        {
            get
            {
                // A new single-item list is built on every read.
                return new List<System.Enum>
                {
                     Prisarix.Heating.DB.Images.Radiator
                };
            }
        }

        #endregion

        #endregion

        #region DbObjectProperties
        /// <summary>
        /// Index 1 is DbName and index 0 is ProjectName, matching the argument order in TreeText.
        /// </summary>
        private const string StringFormat = "{1}";
        private const string StringFormatWithProject = "{0} : {1}";
        private string _dbName;
        private string _projectName;
        /// <summary>
        /// Choke outlet length in millimetres, starting at 50.
        /// </summary>
        private double _chokeLength = 50;
        #endregion
    }
}
