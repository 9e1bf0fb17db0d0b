using System.Collections.Immutable;

using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;

using static Prisarix.ObjectLib.ASU.Db.Catalog.Devices.AsuDeviceExtensions;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>The kind of a port: its connection type, or for a directional channel its channel, purpose and signal types, kept without the identity of any one connection.</summary>
public sealed class PortKind : IEquatable<PortKind>
{
	/// <summary>
	/// Both comma and semicolon split a list of signal types.
	/// </summary>
	private static readonly char[] SignalTypeSeparators = [',', ';'];

	private readonly int _typeId;
	private readonly IoChannelType _channel;
	private readonly OpsTrainPurpose _purpose;
	private readonly ImmutableArray<string> _signalTypes;

	private PortKind( DbOpsLink? type, int typeId, IoChannelType channel, OpsTrainPurpose purpose, ImmutableArray<string> signalTypes, string title, string designation, string signalTypeText )
	{
		Type = type;
		_typeId = typeId;
		_channel = channel;
		_purpose = purpose;
		_signalTypes = signalTypes;
		Title = title;
		Designation = designation;
		SignalTypeText = signalTypeText;
	}

	/// <summary>The connection type of a train connection, <see langword="null"/> for the default port.</summary>
	public DbOpsLink? Type { get; }

	/// <summary>The title of the kind, with its channel and its signal type for a channel kind.</summary>
	public string Title { get; }

	/// <summary>The designation a wire on the port prints, without the signal type of a channel connection.</summary>
	public string Designation { get; }

	/// <summary>The signal type of a channel connection as written; <see cref="string.Empty"/> when it names none or is no channel.</summary>
	public string SignalTypeText { get; }

	/// <summary>Whether the port is the default port, with nothing typed in it.</summary>
	public bool IsUntyped => Type is null;

	/// <summary>The distinct signal types a channel connection names, in order; empty for a train connection and for a channel connection that names none.</summary>
	public ImmutableArray<string> SignalTypes => _signalTypes;

	/// <summary>The kind a train connection is of.</summary>
	public static PortKind Of( DbOpsLink? portType )
		=> From( portType, asked: false );

	/// <summary>The kind of connection a signal of the given type calls for: for a directional channel the opposite purpose, otherwise the type itself.</summary>
	public static PortKind NeededBy( DbOpsLink? signalType )
		=> From( signalType, asked: true );

	/// <summary>Whether this kind takes a signal of the given connection type.</summary>
	public bool Takes( DbOpsLink? signalType )
	{
		// The asked kind reverses the purpose of a directional channel, so an outgoing signal
		// matches an incoming port and the other way round.
		PortKind asked = NeededBy( signalType );
		// Unlike Equals, signal types only need to overlap here, and an empty list on either side
		// matches anything.
		return _typeId == asked._typeId && _channel == asked._channel && _purpose == asked._purpose && Meet( _signalTypes, asked._signalTypes );
	}

	public bool Equals( PortKind? other )
		=> other is not null && _typeId == other._typeId && _channel == other._channel && _purpose == other._purpose && _signalTypes.SequenceEqual( other._signalTypes, StringComparer.CurrentCultureIgnoreCase );

	public override bool Equals( object? obj )
		=> Equals( obj as PortKind );

	public override int GetHashCode()
	{
		int hash = HashCode.Combine( _typeId, _channel, _purpose );
		foreach ( string type in _signalTypes )
			hash = HashCode.Combine( hash, StringComparer.CurrentCultureIgnoreCase.GetHashCode( type ) );
		return hash;
	}

	private static PortKind From( DbOpsLink? type, bool asked )
	{
		if ( type is null || !type.IsDirectionalChannel() )
		{
			string title = type.DisplayTitle();
			// Non-channel kinds compare by the type's database id; the default port, with no type,
			// gets id zero.
			return new PortKind( type, ((DbKit?)type)?.DbId ?? 0, default, default, [], title, title, string.Empty );
		}

		// The kind a signal asks for flips the purpose; the kind of a connection keeps its own.
		OpsTrainPurpose purpose = asked ? type.BusPurposeEnum.Opposite() : type.BusPurposeEnum;
		// The signal type text is kept as written, trimmed, while the list below is split, made
		// distinct and sorted.
		string signalType = type.IoSignalType?.Trim() ?? string.Empty;
		return new PortKind( type, 0, type.IoChannelType, purpose, SignalTypesOf( signalType ), type.IoChannelType.ChannelName( purpose, signalType ), type.IoChannelType.ChannelName( purpose, null ), signalType );
	}

	/// <summary>The types a channel connection spells out, distinct and ordered; none for a connection that names none.</summary>
	private static ImmutableArray<string> SignalTypesOf( string signalType )
	{
		if ( signalType.Length == 0 )
			return [];

		// A single type is kept as it is, without sorting or splitting.
		if ( signalType.IndexOfAny( SignalTypeSeparators ) < 0 )
			return [signalType];

		return [.. signalType.Split( SignalTypeSeparators, StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries ).Distinct( StringComparer.CurrentCultureIgnoreCase ).OrderBy( listed => listed, StringComparer.CurrentCultureIgnoreCase )];
	}

	/// <summary>Whether the two lists share a type; an empty list meets any other.</summary>
	private static bool Meet( ImmutableArray<string> types, ImmutableArray<string> others )
	{
		if ( types.IsEmpty || others.IsEmpty )
			return true;

		foreach ( string type in types )
			foreach ( string other in others )
				if ( string.Equals( type, other, StringComparison.CurrentCultureIgnoreCase ) )
					return true;

		return false;
	}
}
