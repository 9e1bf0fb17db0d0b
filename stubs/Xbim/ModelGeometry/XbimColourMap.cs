// Stand-in for Xbim.ModelGeometry.Scene colour maps and textures (Xbim toolkit, not served): the
// colours a surface style gives, channels 0..1.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.ModelGeometry.Scene
{
    /// <summary>Colours by name, in the order they were added.</summary>
    public sealed class XbimColourMap : IEnumerable<XbimColour>
    {
        private readonly List<XbimColour> _colours = new();

        public XbimColour this[string name] => _colours.First(c => c.Name == name);

        public bool Contains(string name) => _colours.Any(c => c.Name == name);

        public void Add(XbimColour colour) => _colours.Add(colour);

        public IEnumerator<XbimColour> GetEnumerator() => _colours.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The rendering of a surface style.</summary>
    public sealed class XbimTexture
    {
        private XbimTexture(XbimColourMap colourMap)
        {
            ColourMap = colourMap;
        }

        public XbimColourMap ColourMap { get; }

        /// <summary>
        /// One colour per shading element of the style, named after the style; alpha is one minus
        /// the transparency.
        /// </summary>
        public static XbimTexture Create(IIfcSurfaceStyle surfaceStyle)
        {
            var map = new XbimColourMap();
            string name = surfaceStyle.Name?.ToString() ?? string.Empty;
            foreach (IIfcSurfaceStyleShading shading in surfaceStyle.Styles.OfType<IIfcSurfaceStyleShading>())
            {
                IIfcColourRgb colour = shading.SurfaceColour;
                double transparency = shading.Transparency?.Value is double t ? t : 0d;
                map.Add(new XbimColour(name, (float)(double)colour.Red, (float)(double)colour.Green, (float)(double)colour.Blue,
                    (float)(1d - transparency)));
            }
            return new XbimTexture(map);
        }
    }
}
