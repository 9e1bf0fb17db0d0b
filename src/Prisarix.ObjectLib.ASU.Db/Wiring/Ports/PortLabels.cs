using System.Collections.Immutable;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using static Prisarix.ObjectLib.ASU.Db.Catalog.Devices.AsuDeviceExtensions;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

/// <summary>Tells apart connections that bear the same name.</summary>
/// <remarks>
/// A port bearing a name no other port has keeps it; each of several bearing the same name takes the lowest number after that name that is free and is no other port's name: a connection laid twice is named "name 1" and "name 2".
/// </remarks>
public static class PortLabels
{
	/// <summary>The port names of the items of a train kit, in order.</summary>
	/// <param name="connections">The train kit items, each with its name or its connection type.</param>
	public static ImmutableArray<string> Of( ImmutableArray<DbOpsTrainKitItem> connections )
	{
		ImmutableArray<string> names = [.. connections.Select( NameOf )];

		// Counts are taken case-blind, so "Pump" and "pump" are the same name and both get
		// numbered.
		Dictionary<string, int> counts = names.GroupBy( name => name, StringComparer.CurrentCultureIgnoreCase ).ToDictionary( group => group.Key, group => group.Count(), StringComparer.CurrentCultureIgnoreCase );
		Dictionary<string, int> used = new( StringComparer.CurrentCultureIgnoreCase );
		ImmutableArray<string>.Builder labels = ImmutableArray.CreateBuilder<string>( names.Length );

		foreach ( string name in names )
		{
			// A name borne by only one port keeps it without a number.
			if ( counts[name] == 1 )
			{
				labels.Add( name );
				continue;
			}

			// Numbering goes on from the last number given to this name, so the second port with
			// it gets a number higher than the first.
			int number = used.GetValueOrDefault( name );
			string label;
			do
			{
				number++;
				label = $"{name} {number.ToString( System.Globalization.CultureInfo.InvariantCulture )}";
			}
			while ( counts.ContainsKey( label ) );

			used[name] = number;
			labels.Add( label );
		}

		return labels.MoveToImmutable();
	}

	/// <summary>The port name of a train kit item: the name it was given, or the name of its connection type when it has none.</summary>
	private static string NameOf( DbOpsTrainKitItem connection )
	{
		string? name = connection.TrainName?.Trim();
		// A name that is blank after trimming falls back to the connection type's title.
		return name is { Length: > 0 } ? name : connection.ConnectionType().DisplayTitle();
	}
}
