/*
 * Finds the friction pressure loss and the velocity for a pipe by narrowing the table's rows. It
 * first keeps the diameter group nearest to the pipe's diameter, then the temperature group
 * nearest to the feed temperature, then takes the row with a matching coolant flow or builds one
 * by interpolating between neighbouring flows. Both public getters run this whole chain and return
 * 0 when no row is found. Only the diameter step is cached, per pipe diameter; the temperature and
 * flow steps are worked out again on every call.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Data;
using Prisarix.Data.DbTableItem;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Extensions;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.WS.DbObjects;

[DataType(
    Name = nameof(DbPipePreassureLoss),
    Text = PipingDBLocalizationDictionary.ТаблицыПотерьДавленияИСкоростей,
    Category = PipingDBLocalizationDictionary.Таблицы_Гидравлика,
    Application = new[] { ApplicationTypeEnum.WsfNp })]
[SuppressMessage("Microsoft.Performance", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
public sealed class DbPipePreassureLoss : DbTableItem<DbPipePreassureLossRow>, INotSpecExtraEquipment
{
    // Caches the diameter-group list for each pipe diameter that is within the table's range. Keys
    // are compared with DoubleEpsilonComparer.
    private readonly SortedList<double, List<DbPipePreassureLossRow>> _suitableByDiameterCache = new(new DoubleEpsilonComparer());

    // далее считаем, что труба уже подобрана по диаметру и температуре, надо найти для выбранной трубы подходящую строку с расходом, и вернуть потерю давления оттуда
    public double GetPreassureLossForFriction(IDbPipe pipe, double coolantFlow, double feedTemperature)
    {
        // Each getter runs the search separately, so asking for both loss and velocity does the
        // temperature and flow steps twice.
        var suitableRow = FindSuitableRow(pipe, coolantFlow, feedTemperature);
        return suitableRow?.PreasureLoss ?? 0;
    }

    public double GetVelocity(IDbPipe pipe, double coolantFlow, double feedTemperature)
    {
        var suitableRow = FindSuitableRow(pipe, coolantFlow, feedTemperature);
        return suitableRow?.Velocity ?? 0;
    }

    private DbPipePreassureLossRow? FindSuitableRow(IDbPipe pipe, double coolantFlow, double feedTemperature)
    {
        // Rows is copied into a new list on every call before the diameter step.
        var suitableRowsByDiameter = FindSuitableByDiameter(pipe, Rows.ToList());
        var suitableRowsByTemperature = FindSuitableByTemperature(feedTemperature, suitableRowsByDiameter);
        return FindSuitableOrCreateInterpolatedByCoolantFlow(coolantFlow, suitableRowsByTemperature);
    }

    // A flow that matches a row within epsilon returns that row itself. Otherwise a new row is
    // built from the two rows around the flow, so the result may not be part of Rows.
    public static DbPipePreassureLossRow? FindSuitableOrCreateInterpolatedByCoolantFlow(double coolantFlow, IEnumerable<DbPipePreassureLossRow> rows)
    {
        var rowsList = rows.ToList();
        var byCoolantFlow = rowsList.FirstOrDefault(row => row.CoolandFlow.EqualsWithEpsilon(coolantFlow));

        // есть точное совпадение по расходу, возвращаем строку как есть
        if (byCoolantFlow != null)
        {
            return byCoolantFlow;
        }

        // строк меньше двух, интерполировать нечего, возвращаем нулл
        if (rowsList.Count < 2)
        {
            return null;
        }

        // интерполяция по двум ближайшим значениям расхода
        rowsList.Sort((r1, r2) => r1.CoolandFlow.CompareTo(r2.CoolandFlow));
        // This depends on the sort above. For flows 100, 200 and 300, a request of 150 gives
        // lastMinimal 100 and first 200.
        var lastMinimal = rowsList.LastOrDefault(row => row.CoolandFlow < coolantFlow);
        var first = rowsList.FirstOrDefault(row => row.CoolandFlow > coolantFlow);
        // A flow below every tabulated flow (say 50) pairs a synthetic origin row with the
        // smallest row. Its PreasureLoss stays at the default of 0.
        if (lastMinimal == null)
        {
            lastMinimal = new DbPipePreassureLossRow { CoolandFlow = 0, Velocity = 0 };
        }

        // A flow above every tabulated flow (say 400) uses the two largest flows, 200 and 300, as
        // the pair. This overrides lastMinimal.
        if (first == null)
        {
            lastMinimal = rowsList[rowsList.Count - 2];
            first = rowsList.Last();
        }

        // Velocity is rounded to 3 decimals and pressure loss to 2.
        var velocity = Math.Round(coolantFlow.Interpolate(lastMinimal.CoolandFlow, first.CoolandFlow, lastMinimal.Velocity, first.Velocity), 3);
        var preassureLoss = Math.Round(coolantFlow.Interpolate(lastMinimal.CoolandFlow, first.CoolandFlow, lastMinimal.PreasureLoss, first.PreasureLoss), 2);

        return new DbPipePreassureLossRow
        {
            CoolandFlow = coolantFlow,
            Velocity = velocity,
            PreasureLoss = preassureLoss,
            // дальше заполняем фиктивные значения
            Diameter = first.Diameter,
            Temperature = first.Temperature,
        };
    }

    // Has no cache and no range check: the nearest temperature group is always chosen, even far
    // outside the table. Empty input gives an empty list.
    public static List<DbPipePreassureLossRow> FindSuitableByTemperature(double feedTemperature, IEnumerable<DbPipePreassureLossRow> rows)
    {
        return FindSuitableGroup(feedTemperature, rows, row => row.Temperature);
    }

    // An empty input list returns an empty list without touching the cache. A cache hit returns
    // the list built on the first call for that diameter, whatever rows are passed now, and
    // callers share that same list instance.
    public List<DbPipePreassureLossRow> FindSuitableByDiameter(IDbPipe pipe, List<DbPipePreassureLossRow> rows)
    {
        if (!rows.Any())
        {
            return new List<DbPipePreassureLossRow>();
        }

        if (_suitableByDiameterCache.TryGetValue(pipe.Diameter, out var suitableRows))
        {
            return suitableRows;
        }

        // если диаметр больше максимального или меньше минимального, то подходящих строк нет и скорее всего диаметр выбран неправильно
        var diameter = pipe.Diameter;
        // For example, with table diameters 20 to 100, a pipe of 120 gets no rows, so the getters
        // return 0. This result is not cached.
        if (diameter > rows.Max(row => row.Diameter) || diameter < rows.Min(row => row.Diameter))
        {
            return new List<DbPipePreassureLossRow>();
        }

        suitableRows = FindSuitableGroup(diameter, rows, row => row.Diameter);

        // Add is reached only after TryGetValue missed, so the key is not yet present.
        _suitableByDiameterCache.Add(pipe.Diameter, suitableRows);
        return suitableRows;
    }

    // Groups rows by the exact key value and keeps a copy of the group with the smallest absolute
    // difference. For example, with groups 50 and 65, a value of 57 picks 50 (7 against 8).
    // Because the comparison is strict, a tie keeps the group that appears first in the input.
    // Empty input returns an empty list.
    private static List<DbPipePreassureLossRow> FindSuitableGroup(double value, IEnumerable<DbPipePreassureLossRow> rows, Func<DbPipePreassureLossRow, double> getGroupParam)
    {
        var diameterDiff = double.MaxValue;
        var suitableRowsByDiameter = new List<DbPipePreassureLossRow>();

        foreach (var group in rows.GroupBy(getGroupParam))
        {
            var diff = Math.Abs(group.Key - value);
            if (diff < diameterDiff)
            {
                diameterDiff = diff;
                suitableRowsByDiameter = new List<DbPipePreassureLossRow>(group);
            }
        }

        return suitableRowsByDiameter;
    }
}

/// <summary>
/// One row of the Tk table. Diameter is the key for the first lookup stage, OutDiameter for the
/// second and WallThickness for the third; Tk is the value returned.
/// </summary>
public sealed class DbPipeNominalHydraulicTkRow
{
    [ColumnInfo(Name = "Diameter", Text = PipingDBLocalizationDictionary.НоминальныйДиаметр_Мм)]
    public double Diameter { get; set; }

    [ColumnInfo(Name = "OutDiameter", Text = PipingDBLocalizationDictionary.НаружныйДиаметр_Мм)]
    public double OutDiameter { get; set; }

    [ColumnInfo(Name = "WallThickness", Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм)]
    public double WallThickness { get; set; }

    [ColumnInfo(Name = "Tk", Text = PipingDBLocalizationDictionary.КтУдельнаяХарактеристикаТрубопроводал2с2)]
    public double Tk { get; set; }
}

/// <summary>
/// One row of the pressure-loss table. Diameter and Temperature choose the group, CoolandFlow is
/// the axis for matching or interpolation, and Velocity and PreasureLoss are the values read.
/// </summary>
public sealed class DbPipePreassureLossRow
{
    [ColumnInfo(Name = "Diameter", Text = PipingDBLocalizationDictionary.Диаметр_Мм)]
    public double Diameter { get; set; }

    [ColumnInfo(Name = "Temperature", Text = PipingDBLocalizationDictionary.ТемператураВоды)]
    public double Temperature { get; set; }

    [ColumnInfo(Name = "CoolandFlow", Text = PipingDBLocalizationDictionary.КоличествоПроходящейВодыКгЧ)]
    public double CoolandFlow { get; set; }

    [ColumnInfo(Name = "Velocity", Text = PipingDBLocalizationDictionary.Скорость)]
    public double Velocity { get; set; }

    [ColumnInfo(Name = "PreasureLoss", Text = PipingDBLocalizationDictionary.ПотериДавленияНаТрениеНа1МПа)]
    public double PreasureLoss { get; set; }
}
