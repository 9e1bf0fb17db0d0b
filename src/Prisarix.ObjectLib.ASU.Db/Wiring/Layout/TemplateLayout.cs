using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

using System.Collections.Immutable;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// Раскладка шаблона целиком: каждый стоящий в шаблоне прибор с его платами и шлейфами
/// на местах своих портов, а также платы без носителя и шлейфы без связи.
/// </summary>
public sealed class TemplateLayout<TSignal> where TSignal : struct, IUnitSignal
{
    private TemplateLayout(ImmutableArray<ControllerLayout<TSignal, DbAsuNodeTemplateUnit>> controllers,
        ImmutableArray<DbAsuNodeTemplateModule> orphans, ImmutableArray<TSignal> unlinked)
    {
        Controllers = controllers;
        Orphans = orphans;
        Unlinked = unlinked;
    }

    /// <summary>
    /// Раскладки стоечных приборов с их платами, в порядке шаблона.
    /// </summary>
    public ImmutableArray<ControllerLayout<TSignal, DbAsuNodeTemplateUnit>> Controllers { get; }

    /// <summary>
    /// Платы, чей носитель не найден в шаблоне и которые сами в нем не стоят.
    /// </summary>
    public ImmutableArray<DbAsuNodeTemplateModule> Orphans { get; }

    /// <summary>
    /// Шлейфы, для которых не найдена связь с прибором шаблона.
    /// </summary>
    public ImmutableArray<TSignal> Unlinked { get; }

    /// <summary>
    /// Собирает раскладку шаблона, его блоков, плат и шлейфов.
    /// </summary>
    public static TemplateLayout<TSignal> Of(DbAsuNodeTemplate template,
        ImmutableArray<TSignal> signals, double addressReserve)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        return Of(template.Units, module => module.HostPortId, template.LinkData,
            signals, addressReserve);
    }

    /// <summary>
    /// Собирает ту же раскладку по отдельно заданным блокам, портам плат, связям и шлейфам.
    /// </summary>
    public static TemplateLayout<TSignal> Of(ImmutableArray<DbAsuNodeTemplateUnit> units,
        Func<DbAsuNodeTemplateModule, int> hostPortOf, ImmutableArray<TemplateLink> links,
        ImmutableArray<TSignal> signals, double addressReserve)
    {
        Guard.ThrowIf.Argument.IsNull(hostPortOf);
        // Standing units and the modules they host are the only targets a link may resolve to; any
        // other unit id lands the signal in Unlinked.
        var standing = StandingAmong(units);
        var modules = units.OfType<DbAsuNodeTemplateModule>()
            .Where(unit => unit.Device is not null)
            .ToImmutableArray();
        var hosted = modules.Where(module => module.HostAmong(units) is not null)
            .ToImmutableArray();
        // TryAdd keeps the first link per (signal unit, train) pair, so later duplicates in the
        // link data are ignored.
        var bydevice = new Dictionary<(int DeviceId, int TrainId), TemplateLink>();
        foreach (var link in links)
            bydevice.TryAdd((link.SignalUnitId, link.TrainId), link);
        var linksOf = new Dictionary<int, ImmutableArray<Prisarix.ObjectLib.ASU.Db.Wiring.Ports.PortLink<TSignal>>.Builder>();
        // A unit that both stands and is hosted gets one builder only, since TryAdd skips the
        // second occurrence of its id.
        foreach (var unit in standing.Select(entry => entry.Unit).Concat(hosted))
            linksOf.TryAdd(unit.UnitId, ImmutableArray.CreateBuilder<Prisarix.ObjectLib.ASU.Db.Wiring.Ports.PortLink<TSignal>>());
        var unlinked = ImmutableArray.CreateBuilder<TSignal>();
        foreach (var signal in signals)
        {
            // A signal stays linked only when its link exists and points at a standing or hosted
            // unit; either miss sends it to Unlinked.
            if (bydevice.TryGetValue((signal.Unit.UnitId, signal.Connection.TrainId), out var link)
                && linksOf.TryGetValue(link.DeviceUnitId, out var built))
                built.Add(new PortLink<TSignal>(signal, link.PortId, link.SortOrder));
            else
                unlinked.Add(signal);
        }
        // The indexer here throws for a unit without a builder, so rules must only be asked about
        // standing or hosted units.
        var rules = new LayoutRules<TSignal, DbAsuNodeTemplateUnit>(
            unit => linksOf[unit.UnitId].ToImmutable(), addressReserve,
            new PortPlacement<TSignal>(PortFill<TSignal>.Linked),
            ReferenceEqualityComparer.Instance);
        // Controllers keep the order of the standing units, which follows the order of the
        // template units.
        var controllers = standing.Select(entry => rules.Of(entry.Unit, entry.Unit.CatalogDevice, entry.Kind,
            hosted.Where(module => module.HostUnitId == entry.Unit.UnitId)
                .Select(module => new HungUnit<DbAsuNodeTemplateUnit>(module, module.Device!, hostPortOf(module)))
                .ToImmutableArray())).ToImmutableArray();
        // A module with a device but no host found is an orphan unless it stands in the template
        // itself.
        var orphans = modules.Except(hosted)
            .Where(module => !module.StandsAmong(units)).ToImmutableArray();
        return new TemplateLayout<TSignal>(controllers, orphans, unlinked.ToImmutable());
    }

    /// <summary>
    /// Возвращает раскладку стоящего в шаблоне прибора с его платами.
    /// </summary>
    public ControllerLayout<TSignal, DbAsuNodeTemplateUnit> Holding(DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(unit);
        // Returns the default layout when no controller holds the unit, so callers must handle
        // that case.
        return Controllers.FirstOrDefault(controller => controller.Holds(unit));
    }

    /// <summary>
    /// Находит блоки, стоящие в шаблоне, и вид стоечного прибора каждого из них.
    /// </summary>
    private static ImmutableArray<StandingUnit> StandingAmong(
        ImmutableArray<DbAsuNodeTemplateUnit> units)
    {
        var standing = ImmutableArray.CreateBuilder<StandingUnit>();
        foreach (var unit in units)
        {
            // A null kind means the unit does not stand in the template and gets no controller
            // layout.
            var kind = unit.KindStandingAmong(units);
            if (kind is not null)
                standing.Add(new StandingUnit(unit, kind));
        }
        return standing.ToImmutable();
    }

    private readonly record struct StandingUnit(DbAsuNodeTemplateUnit Unit, CabinetDeviceKind Kind);
}
