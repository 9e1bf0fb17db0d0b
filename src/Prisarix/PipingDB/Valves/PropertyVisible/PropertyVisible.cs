/*
 * Visibility rules for DbFixture's resistance fields, named by type in DynamicPropertyFilter
 * attributes. Each class keeps the IDbFixture it was built with and reads Visible from that
 * fixture's current state, so changing LocalResistanceType or LocalResistanceSetupType changes
 * which fields show. Variable shows the pressure and Kv ranges, Constant shows the setup choice,
 * and the setup type then picks the Kvs field or the coefficient field.
 */
using Prisarix.Kit.Reflection;
using Prisarix.WS.DbObjects;
using static Guard.ThrowIf;

namespace Prisarix.PipingDB.Valves.PropertyVisible;

public class PropertyVisible
{
	public sealed class LocalResistanceTypeIsVariable : IFilterPropertyProvider
	{
		private readonly IDbFixture _fixture;

		public LocalResistanceTypeIsVariable(IDbFixture fixture)
		{
			// The guard checks the fixture for null before it is stored.
			Argument.IsNull(fixture);
			_fixture = fixture;
		}

		public bool Visible
		{
			get
			{
				return _fixture.LocalResistanceType == LocalResistanceType.Variable;
			}
		}
	}

	public sealed class LocalResistanceTypeIsConstant : IFilterPropertyProvider
	{
		private readonly IDbFixture _fixture;

		public LocalResistanceTypeIsConstant(IDbFixture fixture)
		{
			Argument.IsNull(fixture);
			_fixture = fixture;
		}

		public bool Visible
		{
			get
			{
				return _fixture.LocalResistanceType == LocalResistanceType.Constant;
			}
		}
	}

	public sealed class IsLocalResistanceCoefficient : IFilterPropertyProvider
	{
		private readonly IDbFixture _fixture;

		public IsLocalResistanceCoefficient(IDbFixture fixture)
		{
			Argument.IsNull(fixture);
			_fixture = fixture;
		}

		public bool Visible
		{
			get
			{
				// The setup type keeps its value while the type is Variable, so it counts only
				// together with Constant.
				return _fixture != null && _fixture.LocalResistanceType == LocalResistanceType.Constant && _fixture.LocalResistanceSetupType == LocalResistanceSetupType.LocalResistanceCoefficient;
			}
		}
	}

	public sealed class IsKvs : IFilterPropertyProvider
	{
		private readonly IDbFixture _fixture;

		public IsKvs(IDbFixture fixture)
		{
			Argument.IsNull(fixture);
			_fixture = fixture;
		}

		public bool Visible
		{
			get
			{
				// Same check with Kvs; with the check above, at most one of the two fields is
				// visible.
				return _fixture != null && _fixture.LocalResistanceType == LocalResistanceType.Constant && _fixture.LocalResistanceSetupType == LocalResistanceSetupType.Kvs;
			}
		}
	}
}
