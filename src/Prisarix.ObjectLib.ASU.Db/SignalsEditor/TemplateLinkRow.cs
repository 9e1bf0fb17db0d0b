using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.BaseItems;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// ذ،ر‚ر€ذ¾ذ؛ذ° ر‚ذ°ذ±ذ»ذ¸ر†ر‹ رپذ¸ذ³ذ½ذ°ذ»ذ¾ذ² رˆذ°ذ±ذ»ذ¾ذ½ذ° â€” ذ؛ذ¾ر€ر‚ذµذ¶ ر€رڈذ´ذ¾ذ¼ رپ ر€ذ°ذ·ذ´ذµذ»رŒذ½ذ¾ ر€ذµذ´ذ°ذ؛ر‚ذ¸ر€رƒذµذ¼ر‹ذ¼ ذ¸ذ¼ذµذ½ذµذ¼, ذ¿ذ¾ذ»رڈذ¼ذ¸ ذ¸ ر…رپذ؛-ر†ذµذ؟ذ¾ر‡ذ؛ذ¾ذ¹; رپذ¾رپر‚ذ°ذ² رپر‚ذ¾ذ¸ر‚ ذ² ذ؛ذ¾ذ½ر‚ر€ذ¾ذ»ذ»ذµر€ذµ ذ¸ ذ؟ط¾ر€ر‚ذµ.
/// </summary>
public sealed class TemplateLinkRow : INotifyPropertyChanged
{
	/// <summary>
	/// Editable text is copied out of the signal text at construction; edits live here until Text
	/// is read back.
	/// </summary>
	private string _name;
	private string _lowerLimit;
	private string _upperLimit;
	private string _measureUnit;
	private string _connectionScheme;
	/// <summary>
	/// Controller and port start empty and are filled only through ShowPlace.
	/// </summary>
	private string _controller = string.Empty;
	private string _port = string.Empty;

	/// <summary>
	/// رگذ· رپذ¸ذ³ذ½ذ°ذ»ذ°: ذ؟ذ¾ذ»رڈ ذ·ذ°ذ؟ذ¾ذ»ذ½رڈرژر‚رپرڈ ذ·ذ°ر€ذ°ذ½ذµذµ.
	/// </summary>
	public TemplateLinkRow(AsuTemplateConnection signal, AsuSignalText text)
	{
		Guard.ThrowIf.Argument.IsNull(text);

		Signal = signal;
		_name = text.Name;
		_lowerLimit = text.Range.LowerLimit;
		_upperLimit = text.Range.UpperLimit;
		_measureUnit = text.Range.MeasureUnit;
		_connectionScheme = text.ConnectionScheme;
	}

	/// <inheritdoc/>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// رپذ¸ذ³ذ½ذ°ذ» ر€ذ°رپذ؛ر€ر‹ر‚ذ¸رڈ.
	/// </summary>
	public AsuTemplateConnection Signal { get; }

	/// <summary>
	/// ذœذµرپر‚ذ¾ رˆذ°ذ±ذ»ذ¾ذ½ذ°.
	/// </summary>
	public string Position => Signal.Unit.Position;

	/// <summary>
	/// ذڑذ¾ذ½ر‚ر€ذ¾ذ»ذ»ذµر€/ذ¼ذ¾ذ´رƒذ»رŒ.
	/// </summary>
	public string Device => Signal.Device.DbName;

	/// <summary>
	/// ذڑذ¾ذ½ر‚رژذ¶.
	/// </summary>
	public string Connection => Signal.Connection.TrainName;

	/// <summary>
	/// ذ¢ذ¸ذ؟.
	/// </summary>
	public string ConnectionType => Signal.Connection.ConnectionType().DisplayTitle();

	/// <summary>
	/// ذڑذ¾ذ½ر‚ر€ذ¾ذ»ذ»ذµر€: ر‡ر‚ذ¾ ذ²ر‹ذ²ذ¾ذ´ذ¸ر‚رپرڈ ذ½ذ° ذ؟ذ¾ر€ر‚ ‹ | رƒذ·ذ»ذ°.
	/// </summary>
	public string Controller => _controller;

	/// <summary>
	/// ذ¢ذ¸ذ؟/ذ؟ذ¾ر€ر‚/رپذ»ذ¾ر‚ <see cref="Controller"/>.
	/// </summary>
	public string Port => _port;

	/// <summary>
	/// ذکذ¼رڈ — ر€ذµذ´ذ°ذ؛ر‚ذ¸ر€رƒذµذ¼ذ¾ذµ.
	/// </summary>
	public string Name
	{
		get => _name;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			Set(ref _name, value);
		}
	}

	/// <summary>
	/// ذ“ر€ذ°ذ½ذ¸ر†ر‹.
	/// </summary>
	public string LowerLimit
	{
		get => _lowerLimit;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			Set(ref _lowerLimit, value);
		}
	}
	/// <summary>
	/// Same null rule and change notification as LowerLimit.
	/// </summary>
	public string UpperLimit
	{
		get => _upperLimit;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			Set(ref _upperLimit, value);
		}
	}

	/// <summary>
	/// ذ•د€ذ¸ذ½ذ¸رˆذ°.
	/// </summary>
	public string MeasureUnit
	{
		get => _measureUnit;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			Set(ref _measureUnit, value);
		}
	}

	/// <summary>
	/// ذ،ر…ذµذ¼ذ° ذ¿ذ¾ذ´ذ؛ذ»رژر‡ذµذ½ذ¸رڈ.
	/// </summary>
	public string ConnectionScheme
	{
		get => _connectionScheme;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			Set(ref _connectionScheme, value);
		}
	}

	/// <summary>
	/// ذ¢ذµذ؛رپر‚ رپذ¸ذ³ذ½ذ°ذ»ذ°: رپذ¸ذ³ذ½ذ°ذ» ذ¼ذ¾ذ³ ذ±ر‹ر‚رŒ ذ¸ذ· ذ´ر€رƒذ³ذ¾ذ³ذ¾ رˆذ°ذ±ذ»ذ¾ذ½ذ°, ر‚ذ°ذ؛ ر‡ر‚ذ¾ ذ Signal ذ¾رپر‚ذ°ر‘ر‚رپرڈ â€” رپذ²رڈذ·رŒ ذ¸ ذ¼ذµرپر‚ذ¾, رپذ²رڈذ·رŒ ر€ذ؛ذ¾ ر‚ذµذ؛رƒر‰ذµذ¼رƒ.
	/// </summary>
	public AsuSignalText Text => new(_name, new AsuSignalRange(_lowerLimit, _upperLimit, _measureUnit), _connectionScheme);

	/// <summary>
	/// ر€ذ°رپذ؛ر€ر‹ر‚ر‹ â€” ذ¼ذµرپر‚ذ¾/ذ؟ذ¾ر€ر‚ ذ¸ ر€رƒذ±ر€ذ؟رƒ.
	/// </summary>
	internal void ShowPlace(string controller, string port)
	{
		Guard.ThrowIf.Argument.IsNull(controller);
		Guard.ThrowIf.Argument.IsNull(port);

		// Each property raises its own change event, and only when its value actually differs.
		Set(ref _controller, controller, nameof(Controller));
		Set(ref _port, port, nameof(Port));
	}

	private void Set(ref string field, string value, [CallerMemberName] string? property = null)
	{
		// Ordinal string equality; assigning the same text raises no PropertyChanged.
		if (field == value)
		{
			return;
		}
		field = value;
		// The name comes from CallerMemberName for setters, or is passed explicitly by ShowPlace
		// for read-only properties.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
	}
}
