using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates.SignalsEditor
{
    /// <summary>Черновик шаблона, в котором ведется редактирование.</summary>
    /// <remarks>
    /// Шаблон — не таблица базы: блок с именем входного устройства у него не свой, а его
    /// модуля, и единицы шаблона не проверяются сервером на переполнение портов.
    /// Поэтому в черновике контроллер и модуль — единицы шаблона, а не прежние устройства
    /// с номерами модулей. Настоящие устройства портов нет и не бывает — шаблон ведет их
    /// от себя, а связи хранятся в устройстве варианта.
    /// </remarks>
    public sealed class TemplateDraft
    {
        /// <summary>Свободный резерв: общий вариант считает шаблон без него.</summary>
        internal const double NoReserve = 0;

        /// <summary>Шаблон, в котором ведется редактирование.</summary>
        private readonly DbAsuNodeTemplate _template;

        /// <summary>Новые, еще не сохраненные модули.</summary>
        private readonly List<DbAsuNodeTemplateModule> _added = [];

        /// <summary>Удаленные модули, вместе со всеми своими устройствами.</summary>
        private readonly HashSet<DbAsuNodeTemplateUnit> _removed = new(ReferenceEqualityComparer.Instance);

        /// <summary>Новые номера в контроллере остальных модулей.</summary>
        private readonly Dictionary<DbAsuNodeTemplateModule, int> _hostPorts = new(ReferenceEqualityComparer.Instance);

        /// <summary>Связи, по ключу сигнала.</summary>
        private readonly Dictionary<(int UnitId, int TrainId), TemplateLink> _links = [];

        /// <summary>Следующий номер под новый модуль.</summary>
        private int _nextUnitId;

        /// <summary>
        /// Создает черновик из шаблона.
        /// </summary>
        /// <param name="template">Шаблон, с которым снялся снимок.</param>
        /// <exception cref="ArgumentNullException"/>
        public TemplateDraft(DbAsuNodeTemplate template)
        {
            ThrowIf.Argument.IsNull(template);

            _template = template;
            Signals = template.Connections;

            foreach (var link in template.LinkData)
            {
                // Two links with the same signal key keep the first; the later ones are dropped.
                _links.TryAdd((link.SignalUnitId, link.TrainId), link);
            }

            // New modules get ids above every saved one, so local ids never clash with template
            // ids before Apply.
            _nextUnitId = template.LastUnitId + 1;
        }

        /// <summary>Сигналы шаблона.</summary>
        public ImmutableArray<AsuTemplateConnection> Signals { get; }

        /// <summary>Размещение шаблона: контроллеры, их модули и затраты портов.</summary>
        public TemplateLayout<AsuTemplateConnection> Layout =>
            TemplateLayout<AsuTemplateConnection>.Of(Units, HostPortOf, Links, Signals, NoReserve);

        /// <summary>Единицы шаблона: неудаленные сохраненные и новые.</summary>
        internal ImmutableArray<DbAsuNodeTemplateUnit> Units =>
        [
            .. _template.Units.Where(unit => !_removed.Contains(unit)),
            .. _added
        ];

        /// <summary>Связи шаблона: те, у которых остался сигнал, в порядке сигналов.</summary>
        /// <remarks>Связи, потерявшие сигналы при редактировании, из итога выходят.</remarks>
        internal ImmutableArray<TemplateLink> Links =>
            [.. Signals.Select(KeyOf).Where(_links.ContainsKey).Select(key => _links[key])];

        /// <summary>Модули шаблона — все единицы, кроме самого контроллера.</summary>
        internal IEnumerable<DbAsuNodeTemplateModule> Modules => Units.OfType<DbAsuNodeTemplateModule>()
            .Where(unit => unit.Device is not null);

        /// <summary>
        /// Записывает черновик в шаблон, перенумеровывая связи новых модулей по номерам, выданным шаблоном.
        /// </summary>
        public void Apply()
        {
            // Pinning must come first: it writes each link's unit, port and order from the draft
            // layout, which still uses the local ids of new modules. Remapped later rewrites those
            // ids.
            Pin(Layout);

            // Removed units are dropped from the template before any new unit is added to it.
            foreach (var removed in _removed)
            {
                _template.RemoveUnit(removed);
            }

            // Only saved modules appear here; new ones carry their host port on themselves.
            foreach (var (module, hostPortId) in _hostPorts)
            {
                _template.SetHostPort(module, hostPortId);
            }

            // Maps the local id of each new module to the id that AddUnit gives it.
            var numbers = new Dictionary<int, int>();

            foreach (var added in _added)
            {
                var local = added.UnitId;
                // The template gives the number. Links that point to the local id are redirected
                // through this map.
                numbers[local] = _template.AddUnit(added).UnitId;
            }

            // All links are replaced at once, so links whose signals are gone leave the template
            // too.
            _template.ReplaceLinks([.. Links.Select(Remapped)]);

            // Links to saved units keep their id; only links to new modules are renumbered.
            TemplateLink Remapped(TemplateLink link) => numbers.TryGetValue(link.DeviceUnitId, out var unitId) ? link with
            {
                DeviceUnitId = unitId
            } : link;
        }

        /// <summary>Выделяет номер новому модулю.</summary>
        internal int NextUnitId() => _nextUnitId++;

        /// <summary>Добавляет новый модуль: до сохранения он существует только в черновике.</summary>
        internal void Add(DbAsuNodeTemplateModule module)
        {
            ThrowIf.Argument.IsNull(module);

            _added.Add(module);
        }

        /// <summary>
        /// Удаляет модуль с его устройствами и связями.
        /// </summary>
        internal void Remove(DbAsuNodeTemplateModule module)
        {
            ThrowIf.Argument.IsNull(module);

            // A module that was never saved is just forgotten; a saved one is marked for removal
            // on Apply.
            if (!_added.Remove(module))
            {
                _removed.Add(module);
            }

            // Any pending host port change for the module is dropped with it.
            _hostPorts.Remove(module);

            // The keys are copied with ToList first, because a dictionary cannot be changed while
            // it is enumerated. Links are matched by unit id.
            foreach (var link in _links.Where(link => link.Value.DeviceUnitId == module.UnitId).Select(link => link.Key).ToList())
            {
                _links.Remove(link);
            }
        }

        /// <summary>Меняет контроллер модуля.</summary>
        internal void Rehang(DbAsuNodeTemplateModule module, int portId)
        {
            ThrowIf.Argument.IsNull(module);

            // A new module is not in the template yet, so its host port is set on the object
            // directly. For a saved one the change waits in _hostPorts until Apply.
            if (_added.Contains(module))
            {
                module.HostPortId = portId;
            }
            else
            {
                _hostPorts[module] = portId;
            }
        }

        /// <summary>Порт контроллера, в котором лежит модуль: новый или сохраненный.</summary>
        internal int HostPortOf(DbAsuNodeTemplateModule module)
        {
            ThrowIf.Argument.IsNull(module);

            // A pending host port change wins over the value stored on the module.
            return _hostPorts.TryGetValue(module, out var hostPortId) ? hostPortId : module.HostPortId;
        }

        /// <summary>Связан ли сигнал с прибором.</summary>
        internal bool HasLink((int UnitId, int TrainId) key) => _links.ContainsKey(key);

        /// <summary>Связывает сигнал с прибором.</summary>
        internal void SetLink(TemplateLink link)
        {
            // Replaces any link the signal already has; a signal holds at most one link.
            _links[(link.SignalUnitId, link.TrainId)] = link;
        }

        /// <summary>Разрывает связь сигнала.</summary>
        internal bool RemoveLink((int UnitId, int TrainId) key) => _links.Remove(key);

        /// <summary>Ключ связи для сигнала.</summary>
        internal static (int UnitId, int TrainId) KeyOf(AsuTemplateConnection signal) =>
            (signal.Unit.UnitId, signal.Connection.TrainId);

        /// <summary>
        /// Приписывает связям, сохранявшим свои сигналы, единицы с их устройствами — они у унаследованных
        /// единиц черновика теперь другие.
        /// </summary>
        /// <remarks>Раскладка не придумывает новых контроллеров: она переносит связи сигналов по единицам,
        /// которые развела сама, а затем сверяет с тем, что вышло.</remarks>
        private void Pin(TemplateLayout<AsuTemplateConnection> layout)
        {
            foreach (var controller in layout.Controllers)
            {
                Pin(controller.Unit, controller.Fill);

                foreach (var module in controller.Modules)
                {
                    Pin(module.Unit, module.Fill);
                }
            }
        }

        /// <summary>Переносит связи сигналов с их устройствами на переданную единицу.</summary>
        private void Pin(DbAsuNodeTemplateUnit device, PortFill<AsuTemplateConnection> fill)
        {
            // Every port of the unit's fill is walked, and its signals are taken in the order of
            // the layout.
            foreach (var port in fill.Ports)
            {
                var sort = 0;

                while (sort < port.Signals.Length)
                {
                    var key = KeyOf(port.Signals[sort].Signal);

                    // Signals without a link are skipped; pinning only moves links, it never
                    // creates them.
                    if (_links.TryGetValue(key, out var found))
                    {
                        _links[key] = found with
                        {
                            DeviceUnitId = device.UnitId,
                            PortId = port.Id,
                            SortOrder = port.TakesMany ? sort + 1 : 0
                        };
                    }

                    sort++;
                }
            }
        }
    }
}
