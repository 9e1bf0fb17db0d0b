// Stand-in for Xbim.Common.Geometry.XbimColour (Xbim toolkit, not served): a named colour,
// channels 0..1.
namespace Xbim.Common.Geometry
{
    public sealed class XbimColour
    {
        public XbimColour(string name, float red, float green, float blue, float alpha)
        {
            Name = name;
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public string Name { get; }

        public float Red { get; }

        public float Green { get; }

        public float Blue { get; }

        public float Alpha { get; }
    }
}
