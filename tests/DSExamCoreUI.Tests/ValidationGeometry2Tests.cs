using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>Geometry2: a round pad round the gazebo blended to the patio, a rounded patio corner and a tree.</summary>
    public class ValidationGeometry2Tests
    {
        private const string Layers = "Layer Name=Gazebo\nLayer Name=Pad\nLayer Name=Patio\nLayer Name=Roof\nLayer Name=Tree\n";
        private const string Gazebo = "PolyLine Layer=Gazebo Vertices=40,0;20,34.641016;-20,34.641016;-40,0;-20,-34.641016;20,-34.641016 Closed=true CustomData=DraftSightExam:gazebo1\n";
        private const string PatioLine1 = "Line Layer=Patio Start=60,-10 End=200,-10 CustomData=DraftSightExam:patioLine1\n";
        private const string Roof = "PolyLine Layer=Roof Vertices=-100,-100;400,-100;400,250;-100,250 Closed=true CustomData=DraftSightExam:roof1\n";

        // The patio's two edges meet at the corner (300,200).
        private const string Question = Layers + Gazebo + PatioLine1 + Roof
            + "Line Layer=Patio Start=300,0 End=300,200 CustomData=DraftSightExam:patioLine2\n"
            + "Line Layer=Patio Start=0,200 End=300,200 CustomData=DraftSightExam:patioLine3\n";

        // The pad (diameter 100 round the gazebo's centre) trimmed where the blend of radius 10 joins
        // it at (50,0); the blend meets the patio edge at its left end (60,-10). The corner is
        // rounded with radius 10, and the tree (diameter 20) stands 30 east of the patio's east edge
        // and 20 north of the roof.
        private const string Answer = Layers + Gazebo + PatioLine1 + Roof
            + "CircleArc Layer=Pad Center=0,0 Radius=50 StartAngle=0 EndAngle=4.71238898038469\n"
            + "CircleArc Layer=Patio Center=60,0 Radius=10 StartAngle=3.14159265358979 EndAngle=4.71238898038469\n"
            + "Line Layer=Patio Start=300,0 End=300,190 CustomData=DraftSightExam:patioLine2\n"
            + "Line Layer=Patio Start=0,200 End=290,200 CustomData=DraftSightExam:patioLine3\n"
            + "CircleArc Layer=Patio Center=290,190 Radius=10 StartAngle=0 EndAngle=1.5707963267949\n"
            + "Circle Layer=Tree Center=330,270 Radius=10\n";

        private static readonly Validation[] Steps =
        {
            Step("1", 2, "CreateRoundPad,position:center,PadDiameter:100,layername:Pad", "gazebo1", "PolyLine"),
            Step("1.v2", 1, "BlendPatio,blendRadius:10", "patioLine1", "Line"),
            Step("2", 1, "BlendCorner,BlendRadius:10,layername:Patio", "patioLine2,patioLine3", "Line,Line"),
            Step("3", 1, "CreateTree,TreeDiameter:20,layername:Tree,Position,Patio,east:30,Roof,north:20", "patioLine2,roof1", "Line,PolyLine"),
        };

        private static Response Run(Validation[] steps, string question, string answer) =>
            ValidateEach(Question("G2", "geometry2", "1. Pad 2. Corner 3. Tree", steps, Drawing(question)), answer)[0];

        [Fact]
        public void PadPatioAndTreeEarnEveryMarkAndATreeSouthOfTheRoofLosesTheTreeMark()
        {
            Assert.Equal(5, Run(Steps, Question, Answer).Marks);

            // 30 east and 20 away from the roof's top edge, but south of it where north is asked.
            Response south = Run(Steps, Question, Answer.Replace("Center=330,270", "Center=330,230"));
            Assert.Equal(4, south.Marks);
            Assert.Equal(new[] { true, true, true, false }, Results(south));
        }

        [Fact]
        public void TreeIsPlacedFromTheRoofsTopEdgeAlsoWhenTheRoofLiesBelowTheXAxis()
        {
            // The roof's top edge is y=-150; one tree 30 east and 20 north of the corner it makes
            // with the patio edge x=300, one 30 west and 20 south.
            const string question = "Layer Name=Patio\nLayer Name=Roof\nLayer Name=Tree\n"
                + "Line Layer=Patio Start=300,-400 End=300,-200 CustomData=DraftSightExam:patioLine2\n"
                + "PolyLine Layer=Roof Vertices=-100,-400;400,-400;400,-150;-100,-150 Closed=true CustomData=DraftSightExam:roof1\n";
            Validation[] steps =
            {
                Step("1", 1, "CreateTree,TreeDiameter:20,layername:Tree,Position,Patio,east:30,Roof,north:20", "patioLine2,roof1", "Line,PolyLine"),
                Step("2", 1, "CreateTree,TreeDiameter:20,layername:Tree,Position,Patio,west:30,Roof,south:20", "patioLine2,roof1", "Line,PolyLine"),
            };
            Response trees = Run(steps, question, question
                + "Circle Layer=Tree Center=330,-130 Radius=10\nCircle Layer=Tree Center=270,-170 Radius=10\n");
            Assert.Equal(2, trees.Marks);
        }

        [Fact]
        public void PadBlendJoinsTheUpperEndOfAVerticalPatioEdgeToThePadsEnd()
        {
            // The blend (radius 10) runs from the pad's end (0,-50) to the edge's upper end (-10,-60).
            const string question = "Layer Name=Gazebo\nLayer Name=Pad\nLayer Name=Patio\n" + Gazebo
                + "Line Layer=Patio Start=-10,-200 End=-10,-60 CustomData=DraftSightExam:patioLine1\n";
            Validation[] steps = Steps.Take(2).ToArray();
            const string pad = "CircleArc Layer=Pad Center=0,0 Radius=50 StartAngle=0 EndAngle=4.71238898038469\n";
            const string blend = "CircleArc Layer=Patio Center=0,-60 Radius=10 StartAngle=1.5707963267949 EndAngle=3.14159265358979\n";
            Assert.Equal(3, Run(steps, question, question + pad + blend).Marks);

            // A half circle between the same two points has another radius: no marks.
            const string halfCircle = "CircleArc Layer=Patio Center=-5,-55 Radius=7.0710678 StartAngle=0.785398163397448 EndAngle=3.92699081698724\n";
            Assert.Equal(0, Run(steps, question, question + pad + halfCircle).Marks);
        }
    }
}
