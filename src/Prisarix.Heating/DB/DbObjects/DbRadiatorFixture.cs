/*
 * Describes a fitting placed on a radiator device: its parent device, whether it is included in
 * the specification, and its position. The position is given either as a distance to the radiator
 * or as a percentage along a bypass. Which of the two is shown depends on whether the item's
 * parent is a DbBypass, through the complementary ParentIsBypass and ParentIsNotBypass filters.
 * Both position setters ignore out-of-range input and keep the old value.
 */
using Prisarix.Data;
using Prisarix.Heating.DB.DbObjects.PropertyVisible;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.WS.DbObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.Heating.DB.DbObjects
{
    [ItemSerializable]
    public sealed class DbRadiatorFixture : DbKitItem, IDbRadiatorFixture
    {
        #region Properties

        /// <summary>
        /// Read-only in the editor and stored as a parent reference rather than as a primitive
        /// value.
        /// </summary>
        [PropertyOrder(110)]
        [Property(Text = PlatformLocalizationDictionary.Радиатор,
            Category = PlatformLocalizationDictionary.Основные, ReadOnly = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Parent)]
        public DbSizedPipingDevice DbFixture { get; set; }

        [PropertyOrder(120)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ParentIsNotBypass))]
        [Property(Text = HtDbLocalizationDictionary.РасстояниеДоРадиатора_Мм,
            Category = PlatformLocalizationDictionary.Основные)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public double LengthToRadiator
        {
            get
            {
                return this._lengthToRadiator;
            }
            set
            {
                // Only positive distances are stored; zero, negatives and NaN leave the previous
                // value, which starts at 1.0.
                if (value > 0)
                {
                    this._lengthToRadiator = value;
                }
            }
        }

        /// <summary>
        /// Shares order 120 with LengthToRadiator; the two filters are never both true, so
        /// whichever one applies takes that slot.
        /// </summary>
        [PropertyOrder(120)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ParentIsBypass))]
        [Property(Text = HtDbLocalizationDictionary.РасстояниеОтКраяБайпаса__,
            Category = PlatformLocalizationDictionary.Основные)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public int PositionOnBypass
        {
            get
            {
                return this._positionOnBypass;
            }
            set
            {
                // Percent from the bypass edge, accepted only from 1 to 99. Values of 0 and 100
                // are ignored, and the default is 50.
                if (value > 0 && value < 100)
                {
                    this._positionOnBypass = value;
                }
            }
        }

        [PropertyOrder(140)]
        [Property(Text = PlatformLocalizationDictionary.Спецификация,
            Category = PlatformLocalizationDictionary.Основные)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public bool IsSpec { get; set; } = true;
        #endregion

        /// <summary>
        /// Both accessors forward to the base, so the override adds only the serialization
        /// attribute.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        #region IItem Members

        public override IEnumerable<Enum> Images
        {
            get
            {
                return new List<Enum>
                {
                     Prisarix.Heating.DB.Images.RadiatorFixture
                };
            }
        }
        #endregion

        #region DbObjectProperties
        private double _lengthToRadiator = 1.0;
        private int _positionOnBypass = 50;
        #endregion
    }
}
