using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>Geometry1 (Question1_Validation): roof, walls, fence and gazebo of a house plan.</summary>
    public class ValidationGeometry1Tests
    {
        private const string Layers = "Layer Name=Wall\nLayer Name=Roof\nLayer Name=Fence\nLayer Name=Patio\nLayer Name=Gazebo\n";
        private const string Wall = "PolyLine Layer=Wall Vertices=0,0;200,0;200,100;0,100 Closed=true\n";
        private const string Patio = "Line Layer=Patio Start=400,300 End=400,0 CustomData=DraftSightExam:refLineA\n"
            + "Line Layer=Patio Start=400,300 End=700,300 CustomData=DraftSightExam:refLineB\n";

        // The fence line tagged fenceLine1 was drawn at y=180 (its custom data keeps that); one fence
        // line crosses the house and is to be trimmed.
        private const string Question = Layers + Wall + Patio
            + "Line Layer=Fence Start=-100,-100 End=300,-100\n"
            + "Line Layer=Fence Start=-100,180 End=300,180 CustomData=DraftSightExam:fenceLine1|-100,180,0|300,180,0\n"
            + "Line Layer=Fence Start=-50,50 End=250,50\n";

        private const string Roof = "PolyLine Layer=Roof Vertices=-20,-20;220,-20;220,120;-20,120 Closed=true\n";

        // A regular hexagon of width 400 (vertex 0 to vertex 2) centred 30 west and 50 north of the
        // patio corner (400,300), and the lines joining its opposite corners.
        private const string Gazebo =
            "PolyLine Layer=Gazebo Vertices=600.940108,350;485.470054,550;254.529946,550;139.059892,350;254.529946,150;485.470054,150 Closed=true\n"
            + "Line Layer=Gazebo Start=600.940108,350 End=139.059892,350\n"
            + "Line Layer=Gazebo Start=485.470054,550 End=254.529946,150\n"
            + "Line Layer=Gazebo Start=254.529946,550 End=485.470054,150\n";

        private const string FenceDone = "Line Layer=Fence Start=-100,-100 End=300,-100\n"
            + "Line Layer=Fence Start=300,-100 End=300,200\n"
            + "Line Layer=Fence Start=-100,200 End=300,200 CustomData=DraftSightExam:fenceLine1|-100,180,0|300,180,0\n";

        private const string Answer =
            "Layer Name=Wall Shown=false\nLayer Name=Roof\nLayer Name=Fence Color=Red LineStyle=DASHED\nLayer Name=Patio\nLayer Name=Gazebo\n"
            + Wall + Patio + Roof + FenceDone
            + "Line Layer=Fence Start=-50,50 End=-20,50\nLine Layer=Fence Start=220,50 End=250,50\n" + Gazebo;

        private static readonly Validation[] Steps =
        {
            Step("1", 2, "layername,Roof,distance,20"),
            Step("1.v2", 1, "trim"),
            Step("2", 1, "walls,visible,false"),
            Step("3", 1, "layername,Fence,linestyle,DASHED,linecolor,Red"),
            Step("4", 1, "layername,Fence,entitytype,Line"),
            Step("5", 1, "layername,Fence,move,north,30,south,10", "fenceLine1", "Line"),
            Step("6", 2, "layername,Gazebo,width,400,north,50,west,30", "refLineA,refLineB", "Line,Line"),
            Step("6.v2", 1, "layername,Gazebo,checklines"),
        };

        private static Response Run(Validation[] steps, string question, string answer) =>
            ValidateEach(Question("G1", "geometry1", "1. Roof 2. Walls 3. Fence 4. Gazebo", steps, Drawing(question)), answer)[0];

        [Fact]
        public void HousePlanEarnsEveryMarkAndAnUntrimmedFenceLosesTheRoofGroup()
        {
            Assert.Equal(10, Run(Steps, Question, Answer).Marks);

            // The fence line across the house left whole: trim (1.v2) fails, so roof and trim give 0.
            Response untrimmed = Run(Steps, Question, Answer.Replace("Start=-50,50 End=-20,50", "Start=-50,50 End=250,50"));
            Assert.Equal(7, untrimmed.Marks);
            Assert.Equal(new[] { true, false, true, true, true, true, true, true }, Results(untrimmed));

            // A fence step that names only the colour or only the style checks that one.
            Validation[] fence = { Step("1", 1, "layername,Fence,linecolor,Red"), Step("2", 1, "layername,Fence,linestyle,DASHED") };
            Assert.Equal(new[] { true, true }, Results(Run(fence, Question, Answer)));
            Assert.Equal(new[] { false, true }, Results(Run(fence, Question, Answer.Replace("Color=Red", "Color=Blue"))));
        }

        [Fact]
        public void GazeboWithoutOffsetStands50SouthOfTheCornerAndNeedsItsThreeDiagonals()
        {
            Validation[] steps =
            {
                Step("1", 2, "layername,Gazebo,width,400", "refLineA,refLineB", "Line,Line"),
                Step("1.v2", 1, "layername,Gazebo,checklines"),
                Step("2", 1, "walls,visible,true"),
            };
            // Centred at (400,250): 50 south of the patio corner, as no offset is given.
            const string gazebo =
                "PolyLine Layer=Gazebo Vertices=630.940108,250;515.470054,450;284.529946,450;169.059892,250;284.529946,50;515.470054,50 Closed=true\n"
                + "Line Layer=Gazebo Start=630.940108,250 End=169.059892,250\n"
                + "Line Layer=Gazebo Start=515.470054,450 End=284.529946,50\n"
                + "Line Layer=Gazebo Start=284.529946,450 End=515.470054,50\n";
            Assert.Equal(4, Run(steps, Question, Question + gazebo).Marks);

            // One line joins neighbouring corners, and the wall layer is frozen (not visible though shown).
            Response wrong = Run(steps, Question,
                Question.Replace("Layer Name=Wall", "Layer Name=Wall Frozen=true") + gazebo.Replace("End=169.059892,250", "End=515.470054,450"));
            Assert.Equal(new[] { true, false, false }, Results(wrong));
            Assert.Equal(0, wrong.Marks);
        }
    }
}
