/*
 * Checks lookups in a pressure-loss table whose rows are keyed by diameter, temperature and flow.
 * Also checks how a valve turns either its Kvs or a fixed coefficient into the resistance used in
 * calculation. The pipe-kind service is registered before each test because pipe records depend on
 * it.
 */
using Prisarix.Data;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// Piping library (Prisarix): hydraulic values read from the loss tables and the fixtures.
    /// </summary>
    public sealed class HydraulicsTests
    {
        public HydraulicsTests()
        {
            PipingTestData.RegisterPipeKindService();
        }

        /// <summary>
        /// The table has two diameters, 20 and 32, each with rows at flows 100 and 200, all at
        /// temperature 95.
        /// </summary>
        private static DbPipePreassureLoss SteelTable()
        {
            var table = new DbPipePreassureLoss();
            table.List.Add(new DbPipePreassureLossRow { Diameter = 20, Temperature = 95, CoolandFlow = 100, Velocity = 0.10, PreasureLoss = 2.00 });
            table.List.Add(new DbPipePreassureLossRow { Diameter = 20, Temperature = 95, CoolandFlow = 200, Velocity = 0.20, PreasureLoss = 6.00 });
            table.List.Add(new DbPipePreassureLossRow { Diameter = 32, Temperature = 95, CoolandFlow = 100, Velocity = 0.05, PreasureLoss = 1.00 });
            table.List.Add(new DbPipePreassureLossRow { Diameter = 32, Temperature = 95, CoolandFlow = 200, Velocity = 0.07, PreasureLoss = 2.00 });
            return table;
        }

        [Fact]
        public void LossAndVelocityAreInterpolatedByFlowForTheNearestDiameter()
        {
            var pipe = new DbPipe { Diameter = 21 };
            DbPipePreassureLoss table = SteelTable();

            // Diameter 21 uses the rows for 20. Flow 150 is halfway between 100 and 200, so
            // velocity is 0.15 (between 0.10 and 0.20) and loss is 4 (between 2 and 6).
            Assert.Equal(0.15, table.GetVelocity(pipe, 150, 95), 3);
            Assert.Equal(4.00, table.GetPreassureLossForFriction(pipe, 150, 95), 2);
        }

        [Fact]
        public void FlowAboveTheTableIsExtrapolatedAndDiameterOutsideGivesZero()
        {
            DbPipePreassureLoss table = SteelTable();

            // Past the last flow, the diameter-20 line is extended: velocity rises 0.10 per 100 of
            // flow, so flow 300 gives 0.30. Diameter 50 lies beyond the largest diameter in the
            // table and gives zero.
            Assert.Equal(0.30, table.GetVelocity(new DbPipe { Diameter = 20 }, 300, 95), 3);
            Assert.Equal(0, table.GetVelocity(new DbPipe { Diameter = 50 }, 150, 95));
        }

        [Fact]
        public void ValveResistanceComesFromKvsOrFromTheCoefficient()
        {
            var valve = new DbValve { Diameter = 20, LocalResistanceType = LocalResistanceType.Constant, LocalResistanceSetupType = LocalResistanceSetupType.Kvs, Kvs = 5 };
            double factor = 200e-12 * System.Math.Pow(3.6e3 * System.Math.PI, 2) / 16.0;

            // With Kvs 5 the expected value is factor times 20 to the fourth over 5 squared. That
            // is about 255.8 / 25, which rounds to one decimal as 10.2.
            Assert.Equal(System.Math.Round(factor * System.Math.Pow(20, 4) / 25, 1), valve.LocalResistanceCoefficientForCalculation);

            valve.Kvs = 0;
            // A zero Kvs yields a zero coefficient.
            Assert.Equal(0, valve.LocalResistanceCoefficientForCalculation);

            valve.LocalResistanceSetupType = LocalResistanceSetupType.LocalResistanceCoefficient;
            valve.LocalResistanceCoefficient = 1.5;
            Assert.Equal(1.5, valve.LocalResistanceCoefficientForCalculation);
        }
    }
}
