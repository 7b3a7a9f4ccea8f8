// Stand-in for the CAD host: the entities of a drawing; their lengths, points and window crossings are computed from the stored geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using DraftSight.Interop.dsAutomation;

namespace DraftSightHost
{
    /// <summary>
    /// An entity lies on a layer, in the model, in a sheet (Sheet=name) or in a block definition
    /// (Block=name). Its handle is its place in the drawing, in hexadecimal.
    /// </summary>
    public abstract class HostEntity : HostObject
    {
        internal int Index;

        public string Layer { get; set; } = "0";
        public string Sheet { get; set; }
        public string Block { get; set; }
        public string LineStyle { get; set; } = "ByLayer";
        public dsLineWeight_e LineWeight { get; set; } = dsLineWeight_e.dsLnWt_ByLayer;
        public double LineScale { get; set; } = 1;

        public string Handle => (0x100 + Index).ToString("X");

        internal abstract dsObjectType_e ObjectType { get; }

        /// <summary>Whether the entity, moved by offset (its block instance's position), crosses or touches the window.</summary>
        internal virtual bool Crosses(HostRect window, HostXyz offset, int depth) => false;
    }

    public class HostLine : HostEntity, Line
    {
        [AlwaysWritten] public HostXyz Start { get; set; }
        [AlwaysWritten] public HostXyz End { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsLineType;
        public MathLine MathLine => new HostMathLine(Start, End, dsMathLineType_e.dsMathLineType_Bounded);
        public void GetFirstPoint(out double x, out double y, out double z) { x = Start.X; y = Start.Y; z = Start.Z; }
        public void GetSecondPoint(out double x, out double y, out double z) { x = End.X; y = End.Y; z = End.Z; }
        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => HostGeometry.SegmentCrosses(Start + offset, End + offset, window);
    }

    /// <summary>Straight segments through Vertices (x,y;x,y;...); Closed adds the segment back to the first vertex.</summary>
    public class HostPolyLine : HostEntity, PolyLine
    {
        [AlwaysWritten] public HostXyz[] Vertices { get; set; } = new HostXyz[0];
        public bool Closed { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsPolyLineType;
        public int GetVerticesCount() => Vertices.Length;
        public void GetVertexCoordinate(int index, out double x, out double y) { x = Vertices[index].X; y = Vertices[index].Y; }
        public double GetLength() => Segments().Sum(s => (s.Item2 - s.Item1).Length);

        private IEnumerable<Tuple<HostXyz, HostXyz>> Segments()
        {
            for (int i = 0; i + 1 < Vertices.Length; i++) yield return Tuple.Create(Vertices[i], Vertices[i + 1]);
            if (Closed && Vertices.Length > 2) yield return Tuple.Create(Vertices[Vertices.Length - 1], Vertices[0]);
        }

        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => Vertices.Length == 1
            ? window.Contains(Vertices[0] + offset)
            : Segments().Any(s => HostGeometry.SegmentCrosses(s.Item1 + offset, s.Item2 + offset, window));
    }

    public class HostCircle : HostEntity, Circle
    {
        [AlwaysWritten] public HostXyz Center { get; set; }
        [AlwaysWritten] public double Radius { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsCircleType;
        public void GetCenter(out double x, out double y, out double z) { x = Center.X; y = Center.Y; z = Center.Z; }
        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => HostGeometry.CircleCrosses(Center + offset, Radius, window);
    }

    /// <summary>An arc counter-clockwise from StartAngle to EndAngle (radians); equal angles make a full turn.</summary>
    public class HostCircleArc : HostEntity, CircleArc
    {
        [AlwaysWritten] public HostXyz Center { get; set; }
        [AlwaysWritten] public double Radius { get; set; }
        [AlwaysWritten] public double StartAngle { get; set; }
        [AlwaysWritten] public double EndAngle { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsCircleArcType;
        private double Sweep => HostGeometry.Normalize(EndAngle - StartAngle) is double s && s > 0 ? s : 2 * Math.PI;
        public void GetCenter(out double x, out double y, out double z) { x = Center.X; y = Center.Y; z = Center.Z; }
        public double GetLength() => Radius * Sweep;

        /// <summary>
        /// The point at the given arc length from the start (clamped to the arc). The parameter is its
        /// angle; the derivatives (by arc length) are x,y,z double arrays.
        /// </summary>
        public void EvaluateAtDistance(double distance, out double x, out double y, out double z, out double parameter, out object firstDerivative, out object secondDerivative)
        {
            double angle = StartAngle + (Radius > 0 ? Math.Max(0, Math.Min(distance, GetLength())) / Radius : 0);
            HostXyz p = HostGeometry.PointAt(Center, Radius, angle);
            x = p.X; y = p.Y; z = p.Z; parameter = angle;
            firstDerivative = new[] { -Math.Sin(angle), Math.Cos(angle), 0.0 };
            secondDerivative = Radius > 0 ? new[] { -Math.Cos(angle) / Radius, -Math.Sin(angle) / Radius, 0.0 } : new double[3];
        }

        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => HostGeometry.ArcCrosses(Center + offset, Radius, StartAngle, Sweep, window);
    }

    public class HostPoint : HostEntity, Point
    {
        [AlwaysWritten] public HostXyz Position { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsPointType;
        public void GetPosition(out double x, out double y, out double z) { x = Position.X; y = Position.Y; z = Position.Z; }
        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => window.Contains(Position + offset);
    }

    /// <summary>A note (multi-line text); window selection goes by its insertion point.</summary>
    public class HostNote : HostEntity, Note
    {
        [AlwaysWritten] public HostXyz Position { get; set; }
        [AlwaysWritten] public string Text { get; set; } = "";
        public double TextHeight { get; set; } = 2.5;
        public string TextStyle { get; set; } = "Standard";
        public Color Color { get; set; } = HostColor.ByLayer;
        public double Rotation { get; set; }
        public double Width { get; set; }
        public int Justify { get; set; } = 1;
        public dsNoteDirection_e Direction { get; set; } = dsNoteDirection_e.dsNoteDirection_Horizontal;
        public double LineSpaceDistance { get; set; }
        public double LineSpaceFactor { get; set; } = 1;
        public dsNoteLineSpacingStyle_e LineSpacingStyle { get; set; } = dsNoteLineSpacingStyle_e.dsNoteLineSpacingStyle_AtLeast;
        public dsMTextBackgroundMask_e BackgroundMask { get; set; }
        public Color BackgroundFillColor { get; set; } = HostColor.ByLayer;
        public double BackgroundBorderOffsetFactor { get; set; } = 1.5;
        public bool UseDrawingBackgroundColor { get; set; }
        public string PrintStyle { get; set; } = "ByLayer";
        public bool Visible { get; set; } = true;
        public bool Erased { get; set; }

        internal override dsObjectType_e ObjectType => dsObjectType_e.dsNoteType;
        public void GetPosition(out double x, out double y, out double z) { x = Position.X; y = Position.Y; z = Position.Z; }
        internal override bool Crosses(HostRect window, HostXyz offset, int depth) => window.Contains(Position + offset);
    }

    /// <summary>A hatch and its pattern (PatternName, PatternType).</summary>
    public class HostHatch : HostEntity, Hatch
    {
        [AlwaysWritten] public string PatternName { get; set; } = "SOLID";
        public dsHatchPatternType_e PatternType { get; set; } = dsHatchPatternType_e.dsHatchPatternType_Predefined;

        /// <summary>
        /// Crosses is not overridden here, so window selection in this stub never picks a hatch,
        /// whereas in DraftSight a hatch that lies in or crosses the window is selected.
        /// </summary>
        internal override dsObjectType_e ObjectType => dsObjectType_e.dsHatchType;
        public HatchPattern GetHatchPattern() => new HostHatchPattern(this);
    }

    public class HostHatchPattern : HatchPattern
    {
        private readonly HostHatch hatch;
        internal HostHatchPattern(HostHatch hatch) { this.hatch = hatch; }

        // The API leaves the 2nd, 3rd and 5th values untyped; the drawing keeps none of them.
        public void GetHatchOrSolidData(out string patternName, out object value2, out object value3, out dsHatchPatternType_e patternType, out object value5)
        {
            patternName = hatch.PatternName; patternType = hatch.PatternType;
            value2 = value3 = value5 = null;
        }
    }

    /// <summary>A table: the cell alignment of its title, header and data cells.</summary>
    public class HostTable : HostEntity, Table
    {
        public dsTableCellAlignment_e TitleAlignment { get; set; } = dsTableCellAlignment_e.dsTableCellAlignment_MiddleCenter;
        public dsTableCellAlignment_e HeaderAlignment { get; set; } = dsTableCellAlignment_e.dsTableCellAlignment_MiddleCenter;
        public dsTableCellAlignment_e DataAlignment { get; set; } = dsTableCellAlignment_e.dsTableCellAlignment_TopCenter;

        /// <summary>
        /// A table keeps the default Crosses here, which never reports a crossing, so in this stub
        /// a table is never picked by a window selection, unlike in DraftSight.
        /// </summary>
        internal override dsObjectType_e ObjectType => dsObjectType_e.dsTableType;

        public dsTableCellAlignment_e GetAlignment(dsTableCellType_e cellType) =>
            cellType == dsTableCellType_e.dsTableCellType_Title ? TitleAlignment
            : cellType == dsTableCellType_e.dsTableCellType_Header ? HeaderAlignment : DataAlignment;
    }
}
