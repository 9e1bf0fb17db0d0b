/*
 * A sealed, item-serializable kit record describing a bypass: its distance to the radiator, the
 * two choke identifiers it joins, the tap fixture it carries and where that tap sits. The ordering
 * and display attributes set how each value appears in the property grid. The serialization
 * attributes decide whether each value is stored as a plain value or as a whole database object.
 */
namespace Prisarix.Heating.DB.DbObjects

{

	using Prisarix.Data;

	using Prisarix.PipingDB.Valves;

	using Prisarix.Reflection;

	using Prisarix.Studio.Reflection;

	using System;

	using System.Collections.Generic;

	using Localization;

	using Prisarix.Platform.Localization;

	using Prisarix.PipingDB.Localization;

	[ItemSerializable]

	public sealed class DbBypass : DbKitItem

	{

		#region Public Properties

		[PropertyOrder(100)]
		[Property(Text = HtDbLocalizationDictionary.РасстояниеДоОтопительногоПрибора_Мм, Category = PlatformLocalizationDictionary.Общие)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public double LengthToRadiator { get; set; }

		[PropertyOrder(110)]
		[Property(Text = HtDbLocalizationDictionary.ПервыйШтуцер, Category = PlatformLocalizationDictionary.Общие)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public ChokeIds FirstChokeId { get; set; }

		[PropertyOrder(120)]
		[Property(Text = HtDbLocalizationDictionary.ВторойШтуцер, Category = PlatformLocalizationDictionary.Общие)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public ChokeIds SecondChokeId { get; set; }

		/// <summary>
		/// Stored as a full database object rather than a plain value. It is marked read-only, so
		/// the grid shows it but does not let it be edited there.
		/// </summary>
		[PropertyOrder(130)]
		[Property(Text = PipingDBLocalizationDictionary.Кран, Category = PlatformLocalizationDictionary.Общие, ReadOnly = true)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.FullDbObject)]
		public DbFixture TapFixtureDb { get; set; }

		[PropertyOrder(140)]
		[Property(Text = HtDbLocalizationDictionary.РасположениеТрехходовогоКранаКлапана, Category = PlatformLocalizationDictionary.Общие)]
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public ChokeOnBypass TapPosition { get; set; }

		#endregion Public Properties

		#region IDbHtDevice Implementation

		/// <summary>
		/// Fixed to true for every bypass, and HtDeviceNodeType below reports this class itself.
		/// </summary>
		public bool IsPresent => true;

		public Type HtDeviceNodeType => typeof(DbBypass);

		/// <summary>
		/// Overridden only to attach the serialization attribute; reads and writes go straight to
		/// the base Text.
		/// </summary>
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.NotMarked)]
		public override string Text { get => base.Text; set => base.Text = value; }
		/// <summary>
		/// A new single-element list is built on each read.
		/// </summary>
		public override IEnumerable<Enum> Images => new List<Enum>() { DB.Images.Bypass };

		#endregion IDbHtDevice Implementation
	}

}
