using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>Geometry3: the gazebo moved, a tree block inserted, a hedge layer and its lines, the lawn's hatch pattern.</summary>
    public class ValidationGeometry3Tests
    {
        private const string Common = "Layer Name=Patio\nLayer Name=Gazebo\nLayer Name=Trees\nLayer Name=Lawn\n"
            + "BlockDefinition Name=Tree\nCircle Block=Tree Center=0,0 Radius=10\n"
            + "Line Layer=Patio Start=100,0 End=100,500 CustomData=DraftSightExam:patioLine3\n"
            + "Line Layer=Patio Start=0,50 End=600,50 CustomData=DraftSightExam:patioLine2\n"
            + "BlockInstance Layer=Trees Definition=Tree Position=400,300 CustomData=DraftSightExam:tree1\n";

        // The gazebo, a hexagon, centred at (150,100); the lawn's hatch is solid.
        private const string Question = Common
            + "PolyLine Layer=Gazebo Vertices=190,100;170,134.641016;130,134.641016;110,100;130,65.358984;170,65.358984 Closed=true CustomData=DraftSightExam:gazebo1\n"
            + "Hatch Layer=Lawn CustomData=DraftSightExam:lawnHatch\n";

        // The gazebo moved to (250,150): 150 east of the patio edge x=100 and 100 north of y=50. A
        // tree 50 east and 20 south of tree1. Layer Hedge (colour 3, 0.30 mm, DASHED) with two lines
        // (weight and style by layer, scale 2) and a circle. The lawn hatched with ANSI31.
        private const string Answer = Common
            + "Layer Name=Hedge Color=3 LineWeight=dsLnWt_030 LineStyle=DASHED\n"
            + "PolyLine Layer=Gazebo Vertices=290,150;270,184.641016;230,184.641016;210,150;230,115.358984;270,115.358984 Closed=true CustomData=DraftSightExam:gazebo1\n"
            + "Hatch Layer=Lawn PatternName=ANSI31 CustomData=DraftSightExam:lawnHatch\n"
            + "BlockInstance Layer=Trees Definition=Tree Position=450,280\n"
            + "Line Layer=Hedge Start=0,600 End=300,600 LineScale=2\n"
            + "Line Layer=Hedge Start=300,600 End=300,700 LineScale=2\n"
            + "Circle Layer=Hedge Center=150,650 Radius=20\n";

        private static readonly Validation[] Steps =
        {
            Step("1", 2, "ChangeGazeboPosition,East:150,North:100", "patioLine3,patioLine2,gazebo1", "Line,Line,PolyLine"),
            Step("2", 1, "CheckInstance,blockName:Tree,East:50,South:20", "tree1", "BlockInstance"),
            Step("3", 1, "CreateLayer,layername:Hedge,LayerProps,colorindex:3,lineweight:0.30 mm,linestyle:DASHED"),
            Step("3.v2", 1, "CheckLayerEntitiesCnt,layername:Hedge,LayerEntites,Line:2,Circle:1"),
            Step("3.v3", 1, "CheckLineProp,layername:Hedge,LineProps,lineweight:0.30 mm,linestyle:DASHED,linescale:2"),
            Step("4", 1, "CheckHatchPattern,PatternName:ANSI31", "lawnHatch", "Hatch"),
        };

        private static Response Run(Validation[] steps, string question, string answer) =>
            ValidateEach(Question("G3", "geometry3", "1. Gazebo 2. Tree 3. Hedge 4. Lawn", steps, Drawing(question)), answer)[0];

        [Fact]
        public void GardenPlanEarnsEveryMarkAndAHedgeLineOfAnotherScaleLosesTheHedgeGroup()
        {
            Assert.Equal(7, Run(Steps, Question, Answer).Marks);

            Response scale = Run(Steps, Question, Answer.Replace("End=300,700 LineScale=2", "End=300,700"));
            Assert.Equal(4, scale.Marks);
            Assert.Equal(new[] { true, true, true, true, false, true }, Results(scale));

            // The gazebo drawn as a pentagon centred at (250,150): placed as well.
            Assert.Equal(7, Run(Steps, Question, Answer.Replace("290,150;270,184.641016;230,184.641016;210,150;230,115.358984;270,115.358984",
                "250,190;211.957739,162.36068;226.48859,117.63932;273.51141,117.63932;288.042261,162.36068")).Marks);
        }

        [Fact]
        public void LayerPropertiesAndLinePropertiesComeFromTheLayerOrFromEachLine()
        {
            // Layer names and line styles in any case; "default" is the layer's default line weight.
            Validation[] steps =
            {
                Step("1", 1, "CreateLayer,layername:hedge,LayerProps,colorindex:3,lineweight:default,linestyle:dashed"),
                Step("2", 1, "CheckLineProp,layername:hedge,LineProps,lineweight:default,linestyle:DASHED"),
            };
            const string question = "Layer Name=Patio\n";
            // The line has its own weight and style, the polyline takes the layer's.
            const string answer = question + "Layer Name=Hedge Color=3 LineStyle=DASHED\n"
                + "Line Layer=Hedge Start=0,0 End=100,0 LineWeight=dsLnWt_ByLwDefault LineStyle=DASHED\n"
                + "PolyLine Layer=Hedge Vertices=0,10;100,10;100,50\n";
            Assert.Equal(2, Run(steps, question, answer).Marks);

            // A red layer fails the layer; a polyline of its own style fails the lines.
            Response wrong = Run(steps, question, answer.Replace("Color=3", "Color=Red").Replace("100,50", "100,50 LineStyle=Continuous"));
            Assert.Equal(new[] { false, false }, Results(wrong));
            Assert.Equal(0, wrong.Marks);
        }

        [Fact]
        public void TreeMustBeAnInstanceOfTheNamedBlockAtTheOffsetFromTheTaggedTree()
        {
            Validation[] steps = { Step("1", 1, "CheckInstance,blockName:Tree,West:50,North:20", "tree1", "BlockInstance") };
            const string question = Common + "BlockDefinition Name=Shrub\nCircle Block=Shrub Center=0,0 Radius=4\n";
            Assert.Equal(1, Run(steps, question, question + "BlockInstance Layer=Trees Definition=Tree Position=350,320\n").Marks);
            Assert.Equal(0, Run(steps, question, question + "BlockInstance Layer=Trees Definition=Shrub Position=350,320\n").Marks);
        }
    }
}
