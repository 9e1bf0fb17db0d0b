namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

using Kinds;
using Signals;
using Wiring.Layout;
using Wiring.Ports;

/// <summary>
/// Размещение корпусов, модулей и сигналов шаблона устройства (<see cref="DbAsuNodeTemplate"/>)
/// по контроллерам и их портам.
/// </summary>
/// <typeparam name="TSignal">Тип сигнала ТЩУ.</typeparam>
public sealed class TemplateLayout<TSignal>
    where TSignal : struct, IUnitSignal
{
    private TemplateLayout(
        ImmutableArray<ControllerLayout<TSignal, DbAsuNodeTemplateUnit>> controllers,
        ImmutableArray<DbAsuNodeTemplateModule> orphans,
        ImmutableArray<TSignal> unlinked)
    {
        Controllers = controllers;
        Orphans = orphans;
        Unlinked = unlinked;
    }

    /// <summary>
    /// Размещённые по монтажу контроллеры и их сигналы.
    /// </summary>
    public ImmutableArray<ControllerLayout<TSignal, DbAsuNodeTemplateUnit>> Controllers { get; }

    /// <summary>
    /// Модули с прибором, которые не встроены ни в один корпус шаблона и не стоят сами.
    /// </summary>
    public ImmutableArray<DbAsuNodeTemplateModule> Orphans { get; }

    /// <summary>
    /// Сигналы, для которых в шаблоне нет привязки к порту размещённого корпуса.
    /// </summary>
    public ImmutableArray<TSignal> Unlinked { get; }

    /// <summary>
    /// Проецирует <paramref name="template"/> на состав соединений устройства:
    /// монтажный состав и привязку каждого присоединения из
    /// «<see cref="DbAsuNodeTemplate.LinkData"/>» – порт контроллера, у которого идёт связь,
    /// и место сигнала на этом порту.
    /// </summary>
    /// <param name="template">Шаблон устройства.</param>
    /// <param name="signals">Сигналы в порядке присоединений.</param>
    /// <param name="addressReserve">Резерв площади под адресные поля на порт, мм².</param>
    public static TemplateLayout<TSignal> Of(
        DbAsuNodeTemplate template,
        ImmutableArray<TSignal> signals,
        double addressReserve)
    {
        Guard.ThrowIf.Argument.IsNull(template, nameof(template));
        return Of(
            template.Units,
            module => module.HostPortId,
            template.LinkData,
            signals,
            addressReserve);
    }

    /// <summary>
    /// Проецирует шаблон, заданный составом корпусов и модулей, на состав соединений устройства.
    /// </summary>
    /// <param name="units">Корпусы и модули шаблона в порядке компоновки.</param>
    /// <param name="hostPortOf">Порт контроллера, на который встраивается модуль.</param>
    /// <param name="links">Привязка сигналов к портам: из нескольких привязок с одинаковыми
    /// «<see cref="TemplateLink.SignalUnitId"/>» и «<see cref="TemplateLink.TrainId"/>»
    /// учитывается первая.</param>
    /// <param name="signals">Сигналы в порядке присоединений.</param>
    /// <param name="addressReserve">Резерв площади под адресные поля на порт, мм².</param>
    public static TemplateLayout<TSignal> Of(
        ImmutableArray<DbAsuNodeTemplateUnit> units,
        Func<DbAsuNodeTemplateModule, int> hostPortOf,
        ImmutableArray<TemplateLink> links,
        ImmutableArray<TSignal> signals,
        double addressReserve)
    {
        Guard.ThrowIf.Argument.IsNull(hostPortOf, nameof(hostPortOf));
        var standing = StandingAmong(units);
        var modules = units.OfType<DbAsuNodeTemplateModule>()
            .Where(unit => unit.Device is not null)
            .ToImmutableArray();
        // Only modules with a device whose host is found among the units count as hosted; the rest
        // become orphans unless they stand on their own.
        var hosted = modules.Where(module => module.HostAmong(units) is not null).ToImmutableArray();
        var linkOf = new Dictionary<(int SignalUnitId, int TrainId), TemplateLink>();
        // TryAdd keeps the first link for a (signal unit, train) pair, so later duplicates in the
        // link data are ignored silently.
        foreach (var link in links)
            linkOf.TryAdd((link.SignalUnitId, link.TrainId), link);

        var linksOf = new Dictionary<int, ImmutableArray<PortLink<TSignal>>.Builder>();
        // A builder is made for every standing unit and every hosted module, so the rules lambda
        // below can index linksOf without a missing key. A unit listed twice keeps a single
        // builder.
        foreach (var unit in standing.Select(entry => entry.Unit).Concat(hosted))
            linksOf.TryAdd(unit.UnitId, ImmutableArray.CreateBuilder<PortLink<TSignal>>());
        var other = ImmutableArray.CreateBuilder<TSignal>();
        foreach (var signal in signals)
        {
            // A signal gets a port only when its link exists and the link points to a placed unit.
            // A link to any other unit sends the signal to Unlinked, the same as having no link at
            // all.
            if (linkOf.TryGetValue((signal.DeviceKey.UnitId, signal.Connection.TrainId), out var link) &&
                linksOf.TryGetValue(link.DeviceUnitId, out var builder))
            {
                // Signals are added in the order they arrive, and the link's SortOrder goes with
                // each one as its place on the port.
                builder.Add(new PortLink<TSignal>(signal, link.PortId, link.SortOrder));
                continue;
            }

            other.Add(signal);
        }

        // Units are compared by reference, so two unit objects with equal data are still treated
        // as different units.
        var rules = new LayoutRules<TSignal, DbAsuNodeTemplateUnit>(
            unit => linksOf[unit.UnitId].ToImmutable(),
            addressReserve,
            PortFill<TSignal>.Linked,
            ReferenceEqualityComparer.Instance);
        // Each standing unit becomes one controller carrying the hosted modules whose HostUnitId
        // matches it. A module is never assigned to more than one controller.
        var controllers = standing
            .Select(entry => rules.Of(
                entry.Unit,
                entry.Unit.CatalogDevice,
                entry.Kind,
                hosted
                    .Where(module => module.HostUnitId == entry.Unit.UnitId)
                    .Select(module => new HungUnit<DbAsuNodeTemplateUnit>(
                        module, module.Device, hostPortOf(module)))
                    .ToImmutableArray()))
            .ToImmutableArray();
        return new TemplateLayout<TSignal>(
            controllers,
            modules.Except(hosted).Where(module => !module.StandsAmong(units)).ToImmutableArray(),
            other.ToImmutable());
    }

    /// <summary>
    /// Размещение <paramref name="unit"/>а по монтажу: контроллер, который его содержит,
    /// или <c>null</c>, если такого контроллера нет.
    /// </summary>
    /// <param name="unit">Разыскиваемый присоединяемый корпус.</param>
    public ControllerLayout<TSignal, DbAsuNodeTemplateUnit>? Holding(DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
        // Returns the first controller that holds the unit; when none do, the result is null.
        return Controllers.FirstOrDefault(controller => controller.Holds(unit));
    }

    /// <summary>
    /// Стоящие корпуса шаблона вместе с их видом устройства шкафа.
    /// </summary>
    private static ImmutableArray<StandingUnit> StandingAmong(ImmutableArray<DbAsuNodeTemplateUnit> units)
    {
        var standing = ImmutableArray.CreateBuilder<StandingUnit>();
        foreach (var unit in units)
        {
            // A unit counts as standing only when a cabinet device kind is found for it among the
            // units; a null kind leaves it out.
            var kind = unit.KindStandingAmong(units);
            if (kind is not null)
                standing.Add(new StandingUnit(unit, kind));
        }

        return standing.ToImmutable();
    }

    /// <summary>
    /// Стоящий корпус вместе с его видом устройства шкафа.
    /// </summary>
    /// <param name="Unit">Стоящий корпус.</param>
    /// <param name="Kind">Вид устройства шкафа.</param>
    private readonly record struct StandingUnit(DbAsuNodeTemplateUnit Unit, CabinetDeviceKind Kind);
}
