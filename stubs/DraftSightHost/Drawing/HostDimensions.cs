// Stand-in for the CAD host: dimensions, dimension styles and their option groups (a dimension's own values fall back to its style's).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>
    /// Dimension option values keyed Group.Member, with Group one of Text, Linear, Arrows, Fit, Line,
    /// Angular, RadialDiameter and Member a property of that option group (Text.Height=3.5) or, for a
    /// GetX(out a, out b) method, X with comma-separated values (Arrows.StartArrow=type,blockName).
    /// A value not set here comes from the parent (a dimension's style), then from the defaults.
    /// </summary>
    internal sealed class HostDimensionValues
    {
        private static readonly Dictionary<string, Type> groups = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["Text"] = typeof(DimensionStyleTextOptions), ["Linear"] = typeof(DimensionStyleLinearDimensionOptions),
            ["Arrows"] = typeof(DimensionStyleArrowsOptions), ["Fit"] = typeof(DimensionStyleFitOptions),
            ["Line"] = typeof(DimensionStyleLineOptions), ["Angular"] = typeof(DimensionStyleAngularDimensionOptions),
            ["RadialDiameter"] = typeof(DimensionStyleRadialDiameterDimensionOptions),
        };

        /// <summary>Every key with the type of each of its values, taken from the option group interfaces.</summary>
        private static readonly Dictionary<string, Type[]> schema = groups
            .SelectMany(g => g.Value.GetProperties().Select(p => new { Key = g.Key + "." + p.Name, Types = new[] { p.PropertyType } })
                .Concat(g.Value.GetMethods().Where(m => m.Name.StartsWith("Get") && !m.IsSpecialName && m.GetParameters().All(p => p.IsOut))
                    .Select(m => new { Key = g.Key + "." + m.Name.Substring(3),
                        Types = m.GetParameters().Select(p => p.ParameterType.GetElementType()).ToArray() })))
            .ToDictionary(k => k.Key, k => k.Types, StringComparer.OrdinalIgnoreCase);

        private static readonly HostDimensionValues defaults = Defaults();

        private readonly List<KeyValuePair<string, object>> own = new List<KeyValuePair<string, object>>();
        private readonly Func<HostDimensionValues> parent;

        public HostDimensionValues(Func<HostDimensionValues> parent) { this.parent = parent; }

        public static bool IsKey(string key) => key.Contains('.');

        public void Read(string key, string text)
        {
            string name = schema.Keys.FirstOrDefault(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase))
                ?? throw new FormatException($"no dimension option {key}");
            Type[] types = schema[name];
            string[] parts = types.Length == 1 ? new[] { text } : text.Split(new[] { ',' }, types.Length);
            object[] values = types.Select((t, i) => i < parts.Length ? HostFormat.Parse(t, parts[i]) : HostFormat.DefaultOf(t)).ToArray();
            own.RemoveAll(o => o.Key == name);
            own.Add(new KeyValuePair<string, object>(name, types.Length == 1 ? values[0] : values));
        }

        public IEnumerable<KeyValuePair<string, string>> Write() => own.Select(o => new KeyValuePair<string, string>(
            o.Key, o.Value is object[] a ? string.Join(",", a.Select(HostFormat.Write)) : HostFormat.Write(o.Value)));

        public object Get(string key)
        {
            foreach (var o in own) if (o.Key == key) return o.Value;
            HostDimensionValues next = parent?.Invoke() ?? (this == defaults ? null : defaults);
            if (next != null) return next.Get(key);
            Type[] types = schema[key];
            return types.Length == 1 ? HostFormat.DefaultOf(types[0]) : types.Select(HostFormat.DefaultOf).ToArray();
        }

        private static HostDimensionValues Defaults()
        {
            var d = new HostDimensionValues(null);
            foreach (string pair in ("Linear.Format=dsLinearDimensionFormat_Decimal Linear.Precision=dsUnitPrecision_2 Linear.MeasurementScaleFactor=1 "
                + "Text.Height=2.5 Text.Style=Standard Text.FractionalScale=1 Text.OffsetFromDimensionLines=0.625 Fit.DimensionScale=0,1 "
                + "Line.DimensionLineStyle=ByBlock Line.ExtensionLine1Style=ByBlock Line.ExtensionLine2Style=ByBlock "
                + "Line.DimensionLineLineWeight=dsLnWt_ByBlock Line.ExtensionLineLineWeight=dsLnWt_ByBlock").Split(' '))
                d.Read(pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
            return d;
        }
    }

    /// <summary>Reads an option group's members from dimension values by the member's name.</summary>
    public abstract class HostDimensionOptionGroup
    {
        private readonly HostDimensionValues values;
        private readonly string group;

        internal HostDimensionOptionGroup(HostDimensionValues values, string group) { this.values = values; this.group = group; }

        protected T V<T>([CallerMemberName] string member = null) => (T)values.Get(group + "." + member);

        protected void Get<T1, T2>(string member, out T1 a, out T2 b)
        {
            var v = (object[])values.Get(group + "." + member);
            a = (T1)v[0]; b = (T2)v[1];
        }
    }

    public class HostDimensionStyleTextOptions : HostDimensionOptionGroup, DimensionStyleTextOptions
    {
        internal HostDimensionStyleTextOptions(HostDimensionValues values) : base(values, "Text") { }
        public dsDimensionTextAlignment_e Alignment => V<dsDimensionTextAlignment_e>();
        public Color Color => V<Color>();
        public Color FillColor => V<Color>();
        public double FractionalScale => V<double>();
        public bool FrameDimensionText => V<bool>();
        public double Height => V<double>();
        public dsDimensionTextHorizontalPosition_e HorizontalPosition => V<dsDimensionTextHorizontalPosition_e>();
        public double OffsetFromDimensionLines => V<double>();
        public string Style => V<string>();
        public dsDimensionTextVerticalPosition_e VerticalPosition => V<dsDimensionTextVerticalPosition_e>();
    }

    public class HostDimensionStyleLinearDimensionOptions : HostDimensionOptionGroup, DimensionStyleLinearDimensionOptions
    {
        internal HostDimensionStyleLinearDimensionOptions(HostDimensionValues values) : base(values, "Linear") { }
        public dsLinearDimensionFormat_e Format => V<dsLinearDimensionFormat_e>();
        public bool HideLeadingZeroes => V<bool>();
        public bool HideTrailingZeroes => V<bool>();
        public bool HideZeroesIf0Feet => V<bool>();
        public bool HideZeroesIf0Inches => V<bool>();
        public double MeasurementScaleFactor => V<double>();
        public dsUnitPrecision_e Precision => V<dsUnitPrecision_e>();
        public string Prefix => V<string>();
        public double RoundToTheNearest => V<double>();
        public string Suffix => V<string>();
        public bool ZeroesDisplayFollowSheetDimensions => V<bool>();
    }

    public class HostDimensionStyleArrowsOptions : HostDimensionOptionGroup, DimensionStyleArrowsOptions
    {
        internal HostDimensionStyleArrowsOptions(HostDimensionValues values) : base(values, "Arrows") { }
        public void GetStartArrow(out dsDimensionArrowType_e type, out string blockName) => Get("StartArrow", out type, out blockName);
        public void GetEndArrow(out dsDimensionArrowType_e type, out string blockName) => Get("EndArrow", out type, out blockName);
        public void GetLeaderArrow(out dsDimensionArrowType_e type, out string blockName) => Get("LeaderArrow", out type, out blockName);
    }

    public class HostDimensionStyleFitOptions : HostDimensionOptionGroup, DimensionStyleFitOptions
    {
        internal HostDimensionStyleFitOptions(HostDimensionValues values) : base(values, "Fit") { }
        public dsDimensionFitDimensionText_e FitDimensionText => V<dsDimensionFitDimensionText_e>();
        public dsDimensionFitGeometry_e FitGeometry => V<dsDimensionFitGeometry_e>();
        public void GetDimensionScale(out dsDimensionScale_e type, out double factor) => Get("DimensionScale", out type, out factor);
        public bool HideArrows => V<bool>();
        public bool SpecifyTextPlacement => V<bool>();
    }

    public class HostDimensionStyleLineOptions : HostDimensionOptionGroup, DimensionStyleLineOptions
    {
        internal HostDimensionStyleLineOptions(HostDimensionValues values) : base(values, "Line") { }
        public Color DimensionLineColor => V<Color>();
        public double DimensionLineDistancePastStartArrow => V<double>();
        public dsLineWeight_e DimensionLineLineWeight => V<dsLineWeight_e>();
        public double DimensionLineOffset => V<double>();
        public string DimensionLineStyle => V<string>();
        public string ExtensionLine1Style => V<string>();
        public string ExtensionLine2Style => V<string>();
        public Color ExtensionLineColor => V<Color>();
        public double ExtensionLineDistancePastDimensionLines => V<double>();
        public dsLineWeight_e ExtensionLineLineWeight => V<dsLineWeight_e>();
        public double ExtensionLineOffset => V<double>();
        public bool HideDimensionLine1 => V<bool>();
        public bool HideDimensionLine2 => V<bool>();
        public bool HideExtensionLine1 => V<bool>();
        public bool HideExtensionLine2 => V<bool>();
    }

    public class HostDimensionStyleAngularDimensionOptions : HostDimensionOptionGroup, DimensionStyleAngularDimensionOptions
    {
        internal HostDimensionStyleAngularDimensionOptions(HostDimensionValues values) : base(values, "Angular") { }
        public dsArcLengthSymbols_e ArcLengthSymbols => V<dsArcLengthSymbols_e>();
        public dsDimensionStyleAngleFormat_e Format => V<dsDimensionStyleAngleFormat_e>();
        public bool HideLeadingZeroes => V<bool>();
        public bool HideTrailingZeroes => V<bool>();
        public dsUnitPrecision_e Precision => V<dsUnitPrecision_e>();
    }

    public class HostDimensionStyleRadialDiameterDimensionOptions : HostDimensionOptionGroup, DimensionStyleRadialDiameterDimensionOptions
    {
        internal HostDimensionStyleRadialDiameterDimensionOptions(HostDimensionValues values) : base(values, "RadialDiameter") { }
        public void GetCenterMarkDisplay(out dsDimensionCenterMarkDisplay_e display, out double size) => Get("CenterMarkDisplay", out display, out size);
        public double RadiusDimensionJogAngle => V<double>();
    }

    /// <summary>The seven option groups over a set of dimension values: a style's, or a dimension's own over its style's.</summary>
    public class HostDimensionStyleUserData : DimensionStyleUserData
    {
        private readonly HostDimensionValues values;
        internal HostDimensionStyleUserData(HostDimensionValues values) { this.values = values; }

        public DimensionStyleTextOptions GetDimensionStyleTextOptions() => new HostDimensionStyleTextOptions(values);
        public DimensionStyleLinearDimensionOptions GetDimensionStyleLinearDimensionOptions() => new HostDimensionStyleLinearDimensionOptions(values);
        public DimensionStyleArrowsOptions GetDimensionStyleArrowsOptions() => new HostDimensionStyleArrowsOptions(values);
        public DimensionStyleFitOptions GetDimensionStyleFitOptions() => new HostDimensionStyleFitOptions(values);
        public DimensionStyleLineOptions GetDimensionStyleLineOptions() => new HostDimensionStyleLineOptions(values);
        public DimensionStyleAngularDimensionOptions GetDimensionStyleAngularDimensionOptions() => new HostDimensionStyleAngularDimensionOptions(values);
        public DimensionStyleRadialDiameterDimensionOptions GetDimensionStyleRadialDiameterDimensionOptions() => new HostDimensionStyleRadialDiameterDimensionOptions(values);
    }

    /// <summary>A named dimension style: Name, Active, and option values (Group.Member keys).</summary>
    public class HostDimensionStyle : HostObject, DimensionStyle
    {
        internal readonly HostDimensionValues Values = new HostDimensionValues(null);

        [AlwaysWritten] public string Name { get; set; }
        public bool Active { get; set; }

        private HostDimensionStyleUserData UserData => new HostDimensionStyleUserData(Values);
        public DimensionStyleTextOptions GetDimensionStyleTextOptions() => UserData.GetDimensionStyleTextOptions();
        public DimensionStyleLinearDimensionOptions GetDimensionStyleLinearDimensionOptions() => UserData.GetDimensionStyleLinearDimensionOptions();
        public DimensionStyleArrowsOptions GetDimensionStyleArrowsOptions() => UserData.GetDimensionStyleArrowsOptions();
        public DimensionStyleFitOptions GetDimensionStyleFitOptions() => UserData.GetDimensionStyleFitOptions();
        public DimensionStyleLineOptions GetDimensionStyleLineOptions() => UserData.GetDimensionStyleLineOptions();
        public DimensionStyleAngularDimensionOptions GetDimensionStyleAngularDimensionOptions() => UserData.GetDimensionStyleAngularDimensionOptions();
        public DimensionStyleRadialDiameterDimensionOptions GetDimensionStyleRadialDiameterDimensionOptions() => UserData.GetDimensionStyleRadialDiameterDimensionOptions();

        internal override bool ReadSpecial(string key, string value)
        {
            if (!HostDimensionValues.IsKey(key)) return base.ReadSpecial(key, value);
            Values.Read(key, value);
            return true;
        }

        internal override IEnumerable<KeyValuePair<string, string>> WriteSpecial() => Values.Write().Concat(base.WriteSpecial());
    }

    /// <summary>The active style is the one with Active=true, else the first.</summary>
    public class HostDimensionStyleManager : DimensionStyleManager
    {
        internal readonly List<HostDimensionStyle> Styles = new List<HostDimensionStyle>();

        public DimensionStyle GetActiveDimensionStyle() => Active;
        internal HostDimensionStyle Active => Styles.FirstOrDefault(s => s.Active) ?? Styles.FirstOrDefault();

        internal HostDimensionStyle Find(string name) =>
            Styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>A dimension: its style (Style=name, else the active one) and its own option values (Group.Member keys).</summary>
    public abstract class HostDimension : HostEntity
    {
        internal readonly HostDimensionValues Values;

        protected HostDimension()
        {
            Values = new HostDimensionValues(() => StyleObject?.Values);
        }

        public string Style { get; set; }

        internal HostDimensionStyle StyleObject =>
            Style == null ? Drawing?.DimensionStyles.Active : Drawing?.DimensionStyles.Find(Style);

        public GeneralDimension GetGeneralDimension() => new HostGeneralDimension(this);

        internal override bool ReadSpecial(string key, string value)
        {
            if (!HostDimensionValues.IsKey(key)) return base.ReadSpecial(key, value);
            Values.Read(key, value);
            return true;
        }

        internal override IEnumerable<KeyValuePair<string, string>> WriteSpecial() => Values.Write().Concat(base.WriteSpecial());
    }

    public class HostGeneralDimension : GeneralDimension
    {
        private readonly HostDimension dimension;
        internal HostGeneralDimension(HostDimension dimension) { this.dimension = dimension; }

        public DimensionStyleUserData GetDimensionStyleUserData() => new HostDimensionStyleUserData(dimension.Values);
    }

    public class HostRotatedDimension : HostDimension, RotatedDimension
    {
        internal override dsObjectType_e ObjectType => dsObjectType_e.dsRotatedDimensionType;
    }

    /// <summary>An ordinate dimension of FeaturePoint; window selection goes by that point.</summary>
    public class HostOrdinateDimension : HostDimension, OrdinateDimension
    {
        [AlwaysWritten] public HostXyz FeaturePoint { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsOrdinateDimensionType;
        public void GetFeaturePoint(out double x, out double y, out double z) { x = FeaturePoint.X; y = FeaturePoint.Y; z = FeaturePoint.Z; }
        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => window.Contains(FeaturePoint + offset);
    }
}
