/*
 * Builds intensity graphs as lists of points and stores them on a fire sprinkler as serialized XML
 * text. The sprinkler's head lookup, minimum pressure and graph name are then checked. Each is
 * worked out from whatever text is stored at that moment, including text that is not valid XML.
 */
using System.Xml;
using Prisarix.PipingDB.WS;
using Prisarix.Studio.GraphEditor;
using Prisarix.Utils;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// Fire sprinkler (Prisarix): the head needed for a room intensity, read from its intensity graph.
    /// </summary>
    public sealed class FireSprinklerTests
    {
        /// <summary>
        /// Each tuple becomes one child point, and GetHead below takes a Y value and gives back the
        /// matching X.
        /// </summary>
        private static GraphItem Graph(params (double X, double Y)[] points)
        {
            var graph = new GraphItem { IsInterpolate = false };
            foreach ((double x, double y) in points)
            {
                graph.Children.Add(new GraphPointItem { X = x, Y = y });
            }
            return graph;
        }

        [Fact]
        public void HeadIsReadBackFromTheStoredGraph()
        {
            XmlDocument xml = new ItemSerializer().Save(Graph((0.1, 0.08), (0.3, 0.12), (0.5, 0.16)));
            var sprinkler = new DbFireSprinkler { GraphIntensityPrp = xml.OuterXml };

            // 0.10 lies midway between the Y values 0.08 and 0.12, so the head is midway between
            // their X values 0.1 and 0.3, which is 0.2. The minimum pressure is the smallest X.
            Assert.Equal(0.2, sprinkler.GetHead(0.10), 6);
            Assert.Equal(0.1, sprinkler.MinGraphPressure, 6);
        }

        [Fact]
        public void HeadFollowsANewlyStoredGraph()
        {
            var sprinkler = new DbFireSprinkler { GraphIntensityPrp = new ItemSerializer().Save(Graph((0.1, 0.08), (0.3, 0.12))).OuterXml };
            Assert.Equal(0.2, sprinkler.GetHead(0.10), 6);

            sprinkler.GraphIntensityPrp = new ItemSerializer().Save(Graph((0.5, 0.08), (0.7, 0.12))).OuterXml;

            // After the text is replaced, the same Y of 0.10 falls midway between X values 0.5 and
            // 0.7, which is 0.6, so nothing from the first graph survives.
            Assert.Equal(0.6, sprinkler.GetHead(0.10), 6);
        }

        [Fact]
        public void BrokenGraphTextGivesTheDefaultEmptyGraph()
        {
            var sprinkler = new DbFireSprinkler { GraphIntensityPrp = "<not xml" };

            Assert.Empty(sprinkler.IntensityGraphFunc.Children);
            Assert.Equal(0.0, sprinkler.MinGraphPressure);
            // An unparsable graph leaves no points and a zero minimum pressure, and the name
            // provider gives its caption for a missing graph.
            Assert.Equal("Нет графика", new DbFireSprinklerGraphIntensityNameProvider().GetGraphName(sprinkler));
        }
    }
}
