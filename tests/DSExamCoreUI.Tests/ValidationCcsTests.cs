using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// ccs (Question2_Validation): a port profile, a closed polyline tagged PortProfile whose
    /// corners sort (Y down, then X up) as TL (0,128), TR (96,100), BL (10,28), BR (106,0), and four
    /// holes on "Stock part" that sort as H1 (20,105) TL, H2 (80,95) TR, H3 (25,30) BL, H4 (85,20) BR.
    /// Every corner has its own X and Y, so each ordinate dimension claims exactly its corner.
    /// </summary>
    public class ValidationCcsTests
    {
        private const string Part =
            "Layer Name=\"Stock part\"\n" +
            "PolyLine Vertices=0,128;96,100;106,0;10,28 Closed=true CustomData=DraftSightExam:PortProfile\n" +
            "Circle Layer=\"Stock part\" Center=20,105,0 Radius=1\n" +
            "Circle Layer=\"Stock part\" Center=80,95,0 Radius=1\n" +
            "Circle Layer=\"Stock part\" Center=25,30,0 Radius=1\n" +
            "Circle Layer=\"Stock part\" Center=85,20,0 Radius=1\n";

        private static readonly double[][] Holes = { new[] { 20.0, 105 }, new[] { 80.0, 95 }, new[] { 25.0, 30 }, new[] { 85.0, 20 } };
        private static readonly string[] Corners = { "0,128", "96,100", "10,28", "106,0" };

        private static string Ccs(string origin, string axis) =>
            $"CustomCoordinateSystem Name=Port Origin={origin},0 XAxisDirection={axis},0 Active=true\n";

        private static string OrdDim(string xy) => $"OrdinateDimension FeaturePoint={xy},0\n";
        private static string HoleDim(int hole) => OrdDim($"{Holes[hole][0]},{Holes[hole][1]}");
        private static string CornerDims => string.Concat(Corners.Select(OrdDim));

        /// <summary>A centre mark of two consecutive lines crossing at the hole's centre, shifted by off.</summary>
        private static string LineMark(int hole, double off = 0)
        {
            double x = Holes[hole][0] + off, y = Holes[hole][1];
            return $"Line Start={x - 1},{y},0 End={x + 1},{y},0\nLine Start={x},{y - 1},0 End={x},{y + 1},0\n";
        }

        private static string AllMarks => string.Concat(Enumerable.Range(0, 4).Select(h => LineMark(h)));

        private static ValidationHarness Open(string id, params Validation[] validations) =>
            ValidationHarness.Open(Question(id, "ccs",
                "1. Place the CCS. 2. Dimension the port.", validations, Drawing(Part)));

        /// <summary>Draws the candidate's work on the stamped question drawing and returns the results by entry.</summary>
        private static bool[] Results(ValidationHarness h, string start, string work, out int marks) =>
            ValidationHarness.Results(h, start + work, out marks);

        [Fact]
        public void PortQuestionGivesItsMarksForTheFullAnswerAndLosesOnlyTheDimensionGroupForTheWrongHole()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("CCS-PORT",
                    Step("1", 2, "origin,corner,topright,edge,right", "PortProfile", "PolyLine"),
                    Step("2", 2, "ordinatedimension,portprofile", "PortProfile", "PolyLine"),
                    Step("2.v2", 1, "ordinatedimension,hole,bottomright"),
                    Step("3", 1, "centermarks"));
                string start = h.Document.Drawing.ToText();
                string ccs = Ccs("96,100", "10,-100"); // at TR, X along the right edge TR→BR

                Assert.Equal(new[] { true, true, true, true }, Results(h, start, ccs + AllMarks + CornerDims + HoleDim(0) + HoleDim(3), out int full));
                Assert.Equal(6, full);

                // The bottom-left hole dimensioned instead of the bottom-right one: group 2 (2 + 1) is lost.
                Assert.Equal(new[] { true, true, false, true }, Results(h, start, ccs + AllMarks + CornerDims + HoleDim(0) + HoleDim(2), out int mistake));
                Assert.Equal(3, mistake);
            });
        }

        [Fact]
        public void OriginNeedsTheCornerAndTheXAxisAlongTheNamedEdgeNotADiagonal()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("CCS-EDGES",
                    Step("1", 1, "origin,corner,topleft,edge,left", "PortProfile", "PolyLine"),
                    Step("2", 1, "origin,corner,topright,edge,right", "PortProfile", "PolyLine"),
                    Step("3", 1, "origin,corner,bottomleft,edge,bottom", "PortProfile", "PolyLine"),
                    Step("4", 1, "origin, Corner,topleft,EDGE, Top", "PortProfile", "PolyLine"),
                    Step("5", 1, "origin,corner,topleft", "PortProfile", "PolyLine"));
                string start = h.Document.Drawing.ToText();
                var cases = new[]
                {
                    (Ccs("0,128", "10,-100"), new[] { true, false, false, false, false }),   // TL, down the left edge TL→BL
                    (Ccs("96,100", "10,-100"), new[] { false, true, false, false, false }),  // TR, down the right edge TR→BR
                    (Ccs("10,28", "96,-28"), new[] { false, false, true, false, false }),    // BL, along the bottom BL→BR
                    (Ccs("0,128", "96,-28"), new[] { false, false, false, true, false }),    // TL, along the top TL→TR
                    (Ccs("0,128", "-10,100"), new bool[5]),                                 // the left edge the wrong way
                    (Ccs("0,128", "106,-128"), new bool[5]),                                // TL→BR, a diagonal
                    (Ccs("96,100", "-86,-72"), new bool[5]),                                // TR→BL, a diagonal
                    (Ccs("0.005,128.005", "96,-28"), new[] { false, false, false, true, false }), // origin within 0.01
                    (Ccs("0.02,128", "96,-28"), new bool[5]),
                    ("", new bool[5]),                                                       // no CCS: the world system
                };
                foreach (var (work, expected) in cases)
                {
                    Assert.Equal(expected, Results(h, start, work, out int marks));
                    Assert.Equal(expected.Count(b => b), marks);
                }
            });
        }

        [Fact]
        public void ProfileDimensionsClaimEachCornerOnceAndNeedTheTopLeftHoleAndTheCachedCorners()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("CCS-CORNERS",
                    Step("1", 1, "origin,corner,topleft,edge,top", "PortProfile", "PolyLine"),
                    Step("2", 1, "ordinatedimension,portprofile", "PortProfile", "PolyLine"));
                string start = h.Document.Drawing.ToText();
                string ccs = Ccs("0,128", "96,-28");

                Assert.Equal(new[] { true, true }, Results(h, start, ccs + CornerDims + HoleDim(0), out int marks));
                Assert.Equal(2, marks);
                // The corners are read by the origin entry even when its CCS is wrong.
                Assert.Equal(new[] { false, true }, Results(h, start, CornerDims + HoleDim(0), out _));
                // Without the top-left hole's dimension.
                Assert.Equal(new[] { true, false }, Results(h, start, ccs + CornerDims + HoleDim(1), out _));
                // A second dimension on TL (one coordinate is enough) instead of BR's.
                Assert.Equal(new[] { true, false }, Results(h, start, ccs + OrdDim("0,128") + OrdDim("96,100") + OrdDim("10,28") + OrdDim("0,50") + HoleDim(0), out _));
                // Only X of BR is matched: still its corner.
                Assert.Equal(new[] { true, true }, Results(h, start, ccs + OrdDim("0,128") + OrdDim("96,100") + OrdDim("10,28") + OrdDim("106,60") + HoleDim(0), out _));
                // A rectangle, whose corners share X and Y: a dimension passes a claimed corner for its own.
                Assert.Equal(new[] { true, true }, Results(h, start.Replace("0,128;96,100;106,0;10,28", "0,128;106,128;106,0;0,0"),
                    Ccs("0,128", "106,0") + OrdDim("0,128") + OrdDim("106,128") + OrdDim("0,0") + OrdDim("106,0") + HoleDim(0), out _));
            });
        }

        [Fact]
        public void HoleDimensionsAndCentreMarksGoByTheHolesOnStockPart()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("CCS-HOLES",
                    Step("1", 1, "ordinatedimension,hole,topleft"),
                    Step("2", 1, "ordinatedimension,hole, TopRight"),
                    Step("3", 1, "ordinatedimension,hole,bottomleft"),
                    Step("4", 1, "ordinatedimension,hole,bottomright"),
                    Step("5", 1, "centermarks"));
                string start = h.Document.Drawing.ToText();
                string point = "Point Position=80,95,0\n";

                for (int hole = 0; hole < 4; hole++)
                {
                    var expected = new bool[5];
                    expected[hole] = true;
                    expected[4] = true;
                    Assert.Equal(expected, Results(h, start, AllMarks + HoleDim(hole), out _));
                }
                // A point on the centre is a mark too; the dimension's feature point must be within 0.001.
                Assert.Equal(new[] { false, false, false, false, true },
                    Results(h, start, LineMark(0) + point + LineMark(2) + LineMark(3) + OrdDim("20.002,105"), out _));
                // Three marks, lines crossing off the centre, or five marked holes: not four.
                Assert.False(Results(h, start, LineMark(0) + LineMark(1) + LineMark(2), out _)[4]);
                Assert.False(Results(h, start, LineMark(0) + LineMark(1) + LineMark(2) + LineMark(3, 0.5), out _)[4]);
                Assert.False(Results(h, start, AllMarks + "Circle Layer=\"Stock part\" Center=50,60,0 Radius=1\n" + point.Replace("80,95", "50,60"), out _)[4]);

                // With a hole taken off Stock part there are fewer than four holes: no hole is found.
                h.Draw(_ => start.Replace("Circle Layer=\"Stock part\" Center=85,20", "Circle Center=85,20") + AllMarks + HoleDim(0));
                Assert.Equal(new bool[5], h.Validate().ResponseValidationList.Select(v => v.IsCorrect).ToArray());
            });
        }
    }
}
