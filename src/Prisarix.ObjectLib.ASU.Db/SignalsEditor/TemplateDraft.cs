using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Rزآ·ذ¾ذ²ذ¸ذ؛ رˆذ°ذ±ذ»ذ¾ذ½ذ° رپذ¸ذ³ذ½ذ°ذ»ذ¾ذ²: رپذ²رڈذ·ذ¸, رپذ¾رپر‚ذ°ذ² ذ¸ رپر‚رڈذ¶ذ؛ذ¸.
/// </summary>
public sealed class TemplateDraft
{
	/// <summary>
	/// The template itself stays untouched until Apply; everything below records pending edits on
	/// top of it.
	/// </summary>
	private readonly DbAsuNodeTemplate _template;
	private readonly List<DbAsuNodeTemplateModule> _added = [];
	/// <summary>
	/// Reference equality so that units whose Equals treats them as equal are still removed or
	/// re-hosted one by one.
	/// </summary>
	private readonly HashSet<DbAsuNodeTemplateUnit> _removed = new(ReferenceEqualityComparer.Instance);
	private readonly Dictionary<DbAsuNodeTemplateModule, int> _hostPorts = new(ReferenceEqualityComparer.Instance);
	private readonly Dictionary<(int SignalUnitId, int TrainId), TemplateLink> _links = new();
	private int _nextUnitId;

	/// <summary>
	/// ذ¡ذ¸ذ³ذ½ذ°ذ»ر‹ رˆذ°ذ±ذ»ذ¾ذ½ذ°.
	/// </summary>
	public TemplateDraft(DbAsuNodeTemplate template)
	{
		Guard.ThrowIf.Argument.IsNull(template);

		_template = template;
		Signals = template.Connections;
		foreach (TemplateLink link in template.LinkData)
		{
			// TryAdd keeps the first link when the template holds two with the same signal key;
			// later duplicates are dropped.
			_links.TryAdd((link.SignalUnitId, link.TrainId), link);
		}
		// Draft unit ids start above the template's last id so new modules never collide with
		// existing ones; Apply swaps them for the ids AddUnit returns.
		_nextUnitId = template.LastUnitId + 1;
	}

	/// <summary>
	/// ذ،ذ¸ذ³ذ½ذ°ذ»ر‹, ط¸ط¼ذµرژر‰ذ¸ذµ ر€ذ°ذ·ط²ذ¾ذ´ذ؛رƒ.
	/// </summary>
	public ImmutableArray<AsuTemplateConnection> Signals { get; }

	/// <summary>
	/// ذµذ³ذ¾ ر‚ذµذ؛رƒر‰ذµذµ رپذ¾رپر‚ذ¾رڈذ½ذ¸ذµ â€” ذ´ذ»رڈ رپر‚ر€ذ°ذ½ذ¸ر†ر‹ ر€ذ°ذ·ط¼ذµر‰ذµذ½ذ¸رڈ.
	/// </summary>
	public TemplateLayout<AsuTemplateConnection> Layout =>
		TemplateLayout<AsuTemplateConnection>.Of(Units, HostPortOf, Links, Signals, 0d);

	/// <summary>
	/// Only links whose signal is still in Signals are kept, in Signals order; links keyed to other
	/// signals are dropped from the result.
	/// </summary>
	internal ImmutableArray<TemplateLink> Links =>
		Signals.Select(KeyOf).Where(_links.ContainsKey).Select(key => _links[key]).ToImmutableArray();

	/// <summary>
	/// ذ£رپر‚ر€ذ¾ذ¹رپر‚ذ²ذ°: رپر‚ذ¾ر‚ذ°رˆذ½ر‹ذµ ذ¸ ذ½ذ¾ذ²ر‹ذµ.
	/// </summary>
	internal ImmutableArray<DbAsuNodeTemplateUnit> Units =>
		_template.Units.Where(unit => !_removed.Contains(unit)).Concat(_added).ToImmutableArray();

	/// <summary>
	/// ذڑذ¾ذ½ر‚ر€ذ¾ذ»ذ»ذµر€ر‹.
	/// </summary>
	internal IEnumerable<DbAsuNodeTemplateModule> Modules => Units.OfType<DbAsuNodeTemplateModule>()
		.Where(unit => unit.Device is not null);

	/// <summary>
	/// ذ—ذ°ذ؟ذ¸رپذ°ر‚رŒ ر‡ذµر€ذ½ذ¾ذ²ذ¸ذ؛ ذ² رˆذ°ذ±ذ»ذ¾ذ½.
	/// </summary>
	public void Apply()
	{
		// Pinning must run before removals and re-hosting, because Layout reads the draft state to
		// decide each signal's device, port and slot.
		Pin(Layout);
		foreach (DbAsuNodeTemplateUnit unit in _removed)
		{
			_template.RemoveUnit(unit);
		}

		foreach ((DbAsuNodeTemplateModule module, int portId) in _hostPorts)
		{
			_template.SetHostPort(module, portId);   // ذ½ذ° رƒر…ذ¾ذ´رڈر‰ر‹ذ¹ ذ¶رپ ر‡رƒذ¶ذ¾ذ³ذ¾ â€” رپرƒر‰ذµرپر‚ذ²رƒر‰ذ¸ذ¹ ذ¼ذ¾ذ´رƒذ»رŒ
		}

		// Maps each added module's draft id to the id the template assigns, so links pointing at
		// the draft id can be rewritten.
		Dictionary<int, int> numbers = new();   // ذ²ر€ذµذ¼ذµذ½ذ½ر‹ذ¹ â€” رپدˆذ°رپدˆذ¸ذ¹
		foreach (DbAsuNodeTemplateModule module in _added)
		{
			int draft = module.UnitId;
			numbers[draft] = _template.AddUnit(module).UnitId;   // رپدˆذ°رپدˆذ¸ذ¹ ذ½ذ° ذ´ذ¾ذ±ذ°ذ²ذ»ذµذ½ذ¸ذ¸ ذ½ذµ ذ±ر‹ذ» ذ؛ذµذ¼-ذ؛ذ¾ر€ر€ذµذ»ذ¸ر€رƒذµذ¼ر‹ذ¼ رڈذ´ذ¾ذ¼ ذ± ذ² ذ² ذک ذ»
		}
		// Links read after pinning; links whose DeviceUnitId is not a draft id pass through
		// unchanged.
		_template.ReplaceLinks(Links.Select(link => numbers.TryGetValue(link.DeviceUnitId, out int actual)
			? link with { DeviceUnitId = actual }
			: link).ToImmutableArray());
	}

	/// <summary>
	/// ذ‍رپر‚ذ°ذ²رˆذ¸ذµرپرڈ رگر„ذ¸ذ؛رپ ط¸ذ¼ر‘ذ½ رˆذ°ذ±ذ»ذ¾ذ½ذ½ر‹ذ¼ â€” رƒ ط¸ذ¼ذµرژر‰ذ¸رک رپذ²رڈذ·ر‘ذ¹.
	/// </summary>
	internal int NextUnitId() => _nextUnitId++;

	/// <summary>
	/// ذ”ذ¾ذ±ذ°ذ²ذ»رڈذµر‚ ذ¼ذ¾ذ´رƒذ»رŒ (ذ¸ذ»ذ¸ ذµذ³ذ¾ رپر‚ذ¾ذ¸ذ¼ذ¾رپر‚رŒ ذ²ذ؛ذ»ذ°ذ´ذ؛ذµ ذ¶رپ).
	/// </summary>
	internal void Add(DbAsuNodeTemplateModule module)
	{
		Guard.ThrowIf.Argument.IsNull(module);
		_added.Add(module);
	}

	/// <summary>
	/// ذ£ذ±ذ¸ر€ذ°ذµر‚ ذ¼ذ¾ذ´رƒذ»رŒ; ذµذ³ذ¾ ذ²ر…ذ¾ذ´رڈر‰ذ¸ذµ رپذ¸ذ³ذ½ذ°ذ»ر‹ رƒر…ذ¾ذ´رڈر‚ ذ² ذ¸رپر‚ذ¾ر‡ذ½ذ¸ذ؛ ذ، ذ¸ذ³ذ½ذ°ذ»ذ¾ذ².
	/// </summary>
	internal void Remove(DbAsuNodeTemplateModule module)
	{
		Guard.ThrowIf.Argument.IsNull(module);

		// A module added in this draft is simply forgotten; only template modules are queued for
		// RemoveUnit.
		if (!_added.Remove(module))
		{
			_removed.Add(module);
		}

		_hostPorts.Remove(module);
		// Keys are copied to a list first because removing from the dictionary while enumerating
		// it throws.
		foreach ((int SignalUnitId, int TrainId) in _links
			.Where(link => link.Value.DeviceUnitId == module.UnitId)
			.Select(link => link.Key).ToList())
		{
			_links.Remove((SignalUnitId, TrainId));
		}
	}

	/// <summary>
	/// ذ’ذµرˆذ°ذµر‚ ذ¼ذ¾ذ´رƒذ»رŒ ذ² ذ´ر€رƒذ³ذ¾ذ¹ ذ؟ذ¾ر€رڈذ´ذ¾ذ؛.
	/// </summary>
	internal void Rehang(DbAsuNodeTemplateModule module, int portId)
	{
		Guard.ThrowIf.Argument.IsNull(module);

		// Added modules are not in the template yet, so their port is set on the object directly;
		// template modules keep theirs until Apply.
		if (_added.Contains(module))
		{
			module.HostPortId = portId;
		}
		else
		{
			_hostPorts[module] = portId;
		}
	}

	/// <summary>
	/// ذ“ذ´ذµ دˆذ¸ر‚ رƒذ·ذµذ» â€” ذ±ذ°ذ·ذ° ذ´ذ¾ ذ؟ذµر€ذµر‚ذ°رپذ¾ذ²ذ؛ذ¸.
	/// </summary>
	internal int HostPortOf(DbAsuNodeTemplateModule module)
	{
		Guard.ThrowIf.Argument.IsNull(module);

		// A pending re-host wins over the module's stored port.
		return _hostPorts.TryGetValue(module, out int portId) ? portId : module.HostPortId;
	}

	/// <summary>
	/// ذ•رپر‚رŒ ر€ذ°رپذ؛ر€رƒر‡ر‘ذ½ذ½ر‹ذ¹ رپذ¸ذ³ذ½ذ°ذ».
	/// </summary>
	internal bool HasLink((int SignalUnitId, int TrainId) key) => _links.ContainsKey(key);

	/// <summary>
	/// ذ ذ°رپذ؛ر€رƒر‡ذ°ذµر‚ رپذ¸ذ³ذ½ذ°ذ» ذ½ذ° رƒذ·ذµذ» ذ¸ ذ¿ذ¾ر€ر‚.
	/// </summary>
	internal void SetLink(TemplateLink link) => _links[(link.SignalUnitId, link.TrainId)] = link;

	/// <summary>
	/// ذ£ذ±ذ¸ر€ذ°ذµر‚ ر€ذ°رپذ؛ر€ر‹ر‚ذ¸ذµ رپذ¸ذ³ذ½ذ°ذ»ذ°.
	/// </summary>
	internal bool RemoveLink((int SignalUnitId, int TrainId) key) => _links.Remove(key);

	internal static (int SignalUnitId, int TrainId) KeyOf(AsuTemplateConnection signal) =>
		(signal.Unit.UnitId, signal.Connection.TrainId);

	private void Pin(TemplateLayout<AsuTemplateConnection> layout)
	{
		foreach (ControllerLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> controller in layout.Controllers)
		{
			Pin(controller.Unit, controller.Fill);
			foreach (ModuleLayout<AsuTemplateConnection, DbAsuNodeTemplateUnit> module in controller.Modules)
			{
				Pin(module.Unit, module.Fill);
			}
		}
	}

	private void Pin(DbAsuNodeTemplateUnit device, PortFill<AsuTemplateConnection> fill)
	{
		foreach (DevicePort<AsuTemplateConnection> port in fill.Ports)
		{
			for (int i = 0; i < port.Signals.Length; i++)
			{
				(int SignalUnitId, int TrainId) key = KeyOf(port.Signals[i].Signal);
				if (_links.TryGetValue(key, out TemplateLink link))
				{
					// Ports that take many signals number them from 1 in layout order, e.g. the
					// third signal gets SortOrder 3; single-signal ports always get 0.
					_links[key] = link with { DeviceUnitId = device.UnitId, PortId = port.Id, SortOrder = port.TakesMany ? i + 1 : 0 };
				}
			}
		}
	}
}
