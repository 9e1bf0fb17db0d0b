using System.Collections.Immutable;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Как выглядит колодка контроллера в свойствах сигнала: подписи модулей по портам и принимает ли
/// контроллер модули.
/// </summary>
internal sealed record PortModules(
    Func<DevicePort<AsuTemplateConnection>, ImmutableArray<string>> TitlesOn,
    bool TakesModules)
{
    /// <summary>
    /// Варианты контроллера без модулей вставки.
    /// </summary>
    public static PortModules None { get; } = new(_ => ImmutableArray<string>.Empty, false);

    /// <summary>
    /// Как выглядит заданная установка контроллера.
    /// </summary>
    /// <param name="controller">
    /// Его колодка.
    /// </param>
    public static PortModules Of(
        ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller)
    {
        // This rejects a null layout up front, because otherwise it would fail only later, when
        // the lambda first runs.
        Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));

        // The lambda captures the layout and queries its modules each time a port is asked for,
        // instead of taking a snapshot now.
        return new(
            port => controller.ModulesOn(port.Id).Select(module => module.Unit.Title).ToImmutableArray(),
            controller.TakesModules);
    }
}
