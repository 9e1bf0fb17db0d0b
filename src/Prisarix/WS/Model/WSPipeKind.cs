/*
 * Describes a water-supply pipe kind as a named list of resistance coefficient rows, each valid
 * from a velocity threshold V. GetResistence sorts the rows by V and picks the last row whose V
 * does not exceed the given velocity. It then passes the diameter and velocity to that row's own
 * GetResistence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

using static Prisarix.PipingDB.Localization.PipingDBLocalizationDictionary;

namespace Prisarix.WS.Model
{
    /// <summary>
    /// Материал трубы и тип изоляции 
    /// </summary>
    /// <remarks>Поиск соответствующего объекта в база по полям: MaterialName, NameIsolation.DefaultName</remarks>
    [UgoType(Text = ВидВодопроводнойТрубы, Version = 0)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ItemSerializable]
    public class WSPipeKind : ItemComposite, IDbIdProvider
    {

        [UgoProperty]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Вид, Main = true)]
        [Property(Text = PlatformLocalizationDictionary.Вид)]
        [ItemPropertySerializable]
        public override string Name { get => base.Name; set => base.Name = value; }


        [ItemPropertySerializable]
        public int DbId { get; set; }


        [UgoProperty(PrpType = PropertyType.StandartProperty)]
        [DataFieldList(Text = Коэффициенты)]
        [Property(Text = Коэффициенты, Category = PlatformLocalizationDictionary.Коэффициенты)]
        [ItemPropertySerializable]
        public List<WSPipeResistence> Resistence { get; set; } = new List<WSPipeResistence>();

        /// <summary>
        /// Вид трубы - "ws" - водопроводные
        /// </summary>
        [ItemPropertySerializable]
        public string PipeType { get; set; } = "ws";


        /// <summary>
        /// Найти доньше по скорсоти и диаметру
        /// </summary>
        /// <param name="diameter">диаметр в мм</param>
        /// <param name="velocity">скорость м/с</param>
        public double GetResistence(double diameter, double velocity)
        {
            WSPipeResistence resistence = null;
            // The list is reordered in place on every call, using WSPipeResistence.CompareTo,
            // which compares V. The early break below relies on that ascending order.
            CollectionUtills.InsertionSort(Resistence);
            foreach (var r in Resistence)
            {
                // The loop stops at the first row above the velocity. For example, rows at 0.5,
                // 1.2 and 2.0 with velocity 1.5 select the 1.2 row. A NaN velocity breaks on the
                // first row.
                if (!(r.V <= velocity)) break;
                resistence = r;
            }
            // An empty list, or a velocity below every threshold, yields 0 rather than a
            // resistance.
            if (resistence == null) return 0;
            return resistence.GetResistence(diameter, velocity);
        }

        public override string ToString() => Name;

    }
}
