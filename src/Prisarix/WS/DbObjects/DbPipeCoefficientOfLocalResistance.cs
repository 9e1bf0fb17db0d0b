/*
 * Holds a table of local resistance coefficients keyed by diameter and connection type, one row
 * object per line. The lookup picks the row of the requested connection type whose diameter lies
 * closest to the pipe's diameter.
 */
namespace Prisarix.WS.DbObjects;

using System;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.DbTableItem;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Heating.Nets.Calc;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

/// <summary>
/// Строка таблицы коэффициентов местных сопротивлений.
/// </summary>
public sealed class DbCoefficientOfLocalResistanceRow
{
    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public DbCoefficientOfLocalResistanceRow()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="diameter">Диаметр.</param>
    /// <param name="connectionType">Тип соединения.</param>
    /// <param name="coefficient">Коэффициент.</param>
    public DbCoefficientOfLocalResistanceRow(double diameter, HtCalcTubeConnectionType connectionType, double coefficient)
    {
        Diameter = diameter;
        ConnectionType = connectionType;
        Coefficient = coefficient;
    }

    /// <summary>
    /// Диаметр.
    /// </summary>
    [ColumnInfo(Name = nameof(Diameter), Text = PipingDBLocalizationDictionary.Диаметр_Мм)]
    public double Diameter { get; set; }

    /// <summary>
    /// Тип соединения.
    /// </summary>
    [ColumnInfo(Name = nameof(ConnectionType), Text = PipingDBLocalizationDictionary.ТипСоединения)]
    public HtCalcTubeConnectionType ConnectionType { get; set; }

    /// <summary>
    /// Коэффициент.
    /// </summary>
    [ColumnInfo(Name = nameof(Coefficient), Text = PipingDBLocalizationDictionary.КоэффициентМестногоСопротивления)]
    public double Coefficient { get; set; }
}

/// <summary>
/// Таблица коэффициентов местных сопротивлений.
/// </summary>
[DataType(Name = nameof(DbPipeCoefficientOfLocalResistance), Text = PipingDBLocalizationDictionary.ТаблицыКоэффициентовМестныхСопротивлений, Category = PipingDBLocalizationDictionary.Таблицы_Гидравлика, Application = new[] { ApplicationTypeEnum.СТС_Отопление })]
public sealed class DbPipeCoefficientOfLocalResistance : DbTableItem<DbCoefficientOfLocalResistanceRow>, INotSpecExtraEquipment
{
    /// <summary>
    /// Получить коэффициент местного сопротивления.
    /// </summary>
    /// <param name="pipe">Труба.</param>
    /// <param name="identifyConnectionType">Тип соединения.</param>
    /// <returns>Коэффициент местного сопротивления.</returns>
    public double GetCoefficientOfLocalResistance(DbPipe pipe, HtCalcTubeConnectionType identifyConnectionType)
    {
        // The search keeps the row with the smallest absolute diameter gap among rows of the given
        // connection type. For rows 20, 25 and 32 and a pipe of 27, the gaps are 7, 2 and 5, so
        // the row for 25 wins.
        DbCoefficientOfLocalResistanceRow? dbRow = null;
        double difference = double.MaxValue;
        foreach (DbCoefficientOfLocalResistanceRow row in Rows.Where(row => row.ConnectionType == identifyConnectionType))
        {
            double diameterDifference = Math.Abs(row.Diameter - pipe.Diameter);
            // The strict less-than keeps the first row on a tie. For a pipe of 25 with rows 20 and
            // 30, the 20 row is kept if it comes first.
            if (diameterDifference < difference)
            {
                difference = diameterDifference;
                dbRow = row;
            }
        }

        // With no row of that connection type, including an empty table, the method returns 0.
        return dbRow?.Coefficient ?? 0;
    }
}
