// Stand-in for the CAD host: layers and colours of a drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>A colour index (0 ByBlock, 1-7 the named colours, 256 ByLayer); in the file by name (Red) or index (3).</summary>
    public class HostColor : Color
    {
        private static readonly string[] names = { "ByBlock", "Red", "Yellow", "Green", "Cyan", "Blue", "Magenta", "White" };

        public static readonly HostColor ByBlock = new HostColor(0), ByLayer = new HostColor(256);

        public HostColor(int index) { Index = index; }

        public int Index { get; }

        public int GetColorIndex() => Index;
        public bool IsNamedColor() => Index <= 7 || Index == 256;

        public dsNamedColor_e GetNamedColor() =>
            !IsNamedColor() ? 0 : (dsNamedColor_e)Enum.Parse(typeof(dsNamedColor_e), "dsNamedColor_" + ToString());

        public static HostColor Parse(string text)
        {
            string s = text.Trim();
            if (string.Equals(s, "ByLayer", StringComparison.OrdinalIgnoreCase)) return ByLayer;
            int named = Array.FindIndex(names, n => string.Equals(n, s, StringComparison.OrdinalIgnoreCase));
            if (named >= 0) return new HostColor(named);
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int index) && index >= 0 && index <= 256)
                return new HostColor(index);
            throw new FormatException($"'{text}' is no colour (a name such as Red, ByLayer, or an index 0-256)");
        }

        public override string ToString() =>
            Index == 256 ? "ByLayer" : Index <= 7 ? names[Index] : Index.ToString(CultureInfo.InvariantCulture);
    }

    public class HostLayer : HostObject, Layer
    {
        [AlwaysWritten] public string Name { get; set; }
        public Color Color { get; set; } = new HostColor(7);
        public string LineStyle { get; set; } = "Continuous";
        public dsLineWeight_e LineWeight { get; set; } = dsLineWeight_e.dsLnWt_ByLwDefault;
        public bool Shown { get; set; } = true;
        public bool Frozen { get; set; }
        public bool Locked { get; set; }
    }

    /// <summary>Layer names are matched ignoring case, as the CAD program does.</summary>
    public class HostLayerManager : LayerManager
    {
        internal readonly List<HostLayer> Layers = new List<HostLayer>();

        public Layer GetLayer(string name) => Find(name);
        public object[] GetLayers() => Layers.ToArray<object>();

        internal HostLayer Find(string name) =>
            name == null ? null : Layers.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
    }
}
