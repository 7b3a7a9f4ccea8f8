/*
 * Checks how block questions are graded, using a lamp drawing written in a one-line-per-entity
 * text format. Lamp supplies four tagged polylines and two tagged points. InBlock, Block and Inst
 * build answers from that text: they move polylines into the block LAMP, add its attribute
 * definitions and place instances. Each test opens one question through Open and reads the
 * starting drawing back with ToText. It then draws variants of that drawing and checks which steps
 * pass and how many marks they earn, all on an STA thread through TestEnvironment.OnUiThread.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// block (BlockVdnCore): a lamp of four polylines tagged LAMP, made into the block LAMP with the
    /// attributes WATT (60) and COLOR (WARM WHITE), inserted at the points tagged LAMPPOS1 (100,50)
    /// and LAMPPOS2 (200,50).
    /// </summary>
    public class ValidationBlockTests
    {
        /// <summary>
        /// The four polylines close a 10 by 10 square around the origin. The two points only carry
        /// the positions that the instances are checked against.
        /// </summary>
        private const string Lamp =
            "Layer Name=Lamp\n" +
            "PolyLine Layer=Lamp Vertices=-5,-5;5,-5 CustomData=DraftSightExam:LAMP\n" +
            "PolyLine Layer=Lamp Vertices=5,-5;5,5 CustomData=DraftSightExam:LAMP\n" +
            "PolyLine Layer=Lamp Vertices=5,5;-5,5 CustomData=DraftSightExam:LAMP\n" +
            "PolyLine Layer=Lamp Vertices=-5,5;-5,-5 CustomData=DraftSightExam:LAMP\n" +
            "Point Position=100,50,0 CustomData=DraftSightExam:LAMPPOS1\n" +
            "Point Position=200,50,0 CustomData=DraftSightExam:LAMPPOS2\n";

        /// <summary>
        /// The colour default is quoted because it contains a space. The parameters let a test
        /// supply a wrong default, as watt "40" does further down.
        /// </summary>
        private static string Block(string watt = "60", string color = "\"WARM WHITE\"") =>
            "BlockDefinition Name=LAMP\n" +
            $"AttributeDefinition Block=LAMP Name=WATT Value={watt}\n" +
            $"AttributeDefinition Block=LAMP Name=COLOR Value={color}\n";

        /// <summary>The first count of the lamp's polylines moved into the block LAMP.</summary>
        private static string InBlock(string drawing, int count = 4) => new Regex("PolyLine ").Replace(drawing, "PolyLine Block=LAMP ", count);

        /// <summary>
        /// Each attribute becomes a quoted NAME:VALUE pair. With none given, the instance carries
        /// no attribute values, which the instance test uses to make the attribute step fail.
        /// </summary>
        private static string Inst(string xy, params string[] attributes) =>
            $"BlockInstance Definition=LAMP Position={xy},0" + string.Concat(attributes.Select(a => $" Attribute=\"{a}\"")) + "\n";

        /// <summary>
        /// Every question in this class is of kind "block", and the given text is its only drawing.
        /// </summary>
        private static ValidationHarness Open(string id, string drawing, params Validation[] validations) =>
            ValidationHarness.Open(Question(id, "block", "1. Make the lamp a block. 2. Insert it.", validations, Drawing(drawing)));

        [Fact]
        public void LampQuestionGivesItsMarksForTheFullAnswerAndLosesOnlyTheInsertionGroupForAMisplacedLamp()
        {
            TestEnvironment.OnUiThread(() =>
            {
                // The marks total 8: steps 1, 2 and 3 give 2 each, and 1.v2 and 2.v2 give 1 each.
                var h = Open("BLK-LAMP", Lamp,
                    Step("1", 2, "BlockDefinition,CreateBlock,blockName:LAMP,EntityCount:4", "LAMP:4", "None:PolyLine"),
                    Step("1.v2", 1, "BlockDefinition,Block Attributes,blockName:LAMP,defaultvalues,WATT:60,COLOR:WARM WHITE"),
                    Step("2", 2, "BlockInstance,BlockInstLocation,blockName:LAMP", "LAMPPOS1,LAMPPOS2", "Point,Point"),
                    Step("2.v2", 1, "BlockInstance,CheckInstanceCount,blockName:LAMP,InstanceCount:2"),
                    Step("3", 2, "BlockInstance,Block Attributes,LAMP,blockName:LAMP,values,WATT:60,COLOR:WARM WHITE", "LAMPPOS1", "Point"));
                // Both answers below share this block part and differ only in their instances.
                // Their "Warm White" values are expected to match the step's "WARM WHITE".
                string made = InBlock(h.Document.Drawing.ToText()) + Block();

                Assert.Equal(new[] { true, true, true, true, true },
                    Results(h, made + Inst("100,50", "WATT:60", "COLOR:Warm White") + Inst("200,50", "WATT:60", "COLOR:Warm White"), out int full));
                Assert.Equal(8, full);

                // The second lamp 0.001 off its point: group 2 (2 + 1) is lost, the first lamp's attributes still count.
                h.Draw(_ => made + Inst("100,50", "WATT:60", "COLOR:Warm White") + Inst("200.001,50", "WATT:60", "COLOR:Warm White"));
                // An offset of 0.001 fails step 2, so its whole group is lost: 8 minus (2 + 1)
                // leaves 5.
                Response mistake = h.Validate();
                Assert.Equal(5, mistake.Marks);
                Assert.False(mistake.ResponseValidationList.Single(v => v.SubPartID == "2").IsCorrect);
            });
        }

        [Fact]
        public void BlockDefinitionNeedsExactlyTheTaggedEntitiesAndTheDefaultValues()
        {
            TestEnvironment.OnUiThread(() =>
            {
                // The attribute step writes names and values in a different case and spacing from
                // the definitions, and the test expects them to match.
                var h = Open("BLK-DEF", Lamp,
                    Step("1", 1, "BlockDefinition,CreateBlock,blockName:LAMP,EntityCount:4", "LAMP:4", "None:PolyLine"),
                    Step("2", 1, "BlockDefinition,Block Attributes,blockName:LAMP,defaultvalues,watt:60, Color :Warm White"));
                string start = h.Document.Drawing.ToText();

                Assert.Equal(new[] { true, true }, Results(h, InBlock(start) + Block(), out int marks));
                Assert.Equal(2, marks);
                // An untagged entity in the block, or only three of the four polylines in it.
                Assert.Equal(new[] { false, true }, Results(h, InBlock(start) + Block() + "Line Block=LAMP Start=0,0,0 End=1,1,0\n", out _));
                // With a count of 3 the fourth polyline stays in the model. The block then holds
                // three entities, so step 1 fails while the attribute step still passes.
                Assert.Equal(new[] { false, true }, Results(h, InBlock(start, 3) + Block(), out _));
                // A wrong default value, or no attribute definitions at all.
                Assert.Equal(new[] { true, false }, Results(h, InBlock(start) + Block(watt: "40"), out _));
                // The block exists with no attribute definitions, so only the default-value step
                // fails.
                Assert.Equal(new[] { true, false }, Results(h, InBlock(start) + "BlockDefinition Name=LAMP\n", out _));
                // No block LAMP.
                Assert.Equal(new[] { false, false }, Results(h, start, out _));

                // Fewer LAMP polylines in blocks and the model than LAMP:4 asks: not graded.
                h.Draw(_ => new Regex("^PolyLine .*\n", RegexOptions.Multiline).Replace(start, "", 1));
                // Removing the first polyline line leaves three tagged polylines where LAMP:4 asks
                // for four. Validation then returns false with an error message instead of
                // grading.
                Assert.False(h.Core.ValidateQuestion(0));
                Assert.Equal("Exam Entities are deleted", h.Core.LastErrorMsg);
            });
        }

        [Fact]
        public void InstancesGoByTheirTaggedPointsAndCountAndTheListedAttributesOfTheInstanceThere()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("BLK-INST", InBlock(Lamp) + Block(),
                    Step("1", 1, "BlockInstance,BlockInstLocation,blockName:LAMP", "LAMPPOS1,LAMPPOS2", "Point,Point"),
                    Step("2", 1, "BlockInstance,CheckInstanceCount,blockName:LAMP,InstanceCount:2"),
                    Step("3", 1, "BlockInstance,Block Attributes,LAMP,blockName:LAMP,values,COLOR:WARM WHITE", "LAMPPOS2", "Point"));
                string start = h.Document.Drawing.ToText();
                // COLOR:Red here has no effect, because step 3 reads only the instance at
                // LAMPPOS2.
                string first = Inst("100,50", "WATT:60", "COLOR:Red");

                // Only the listed attribute (COLOR) of the instance at LAMPPOS2 is compared.
                Assert.Equal(new[] { true, true, true }, Results(h, start + first + Inst("200,50", "WATT:100", "COLOR:warmwhite"), out int marks));
                Assert.Equal(3, marks);
                // Cool differs from WARM WHITE under any case or spacing, so only the attribute
                // step fails.
                Assert.Equal(new[] { true, true, false }, Results(h, start + first + Inst("200,50", "WATT:100", "COLOR:Cool"), out _));
                // Without a COLOR value the listed attribute has nothing to compare, and the step
                // fails.
                Assert.Equal(new[] { true, true, false }, Results(h, start + first + Inst("200,50", "WATT:60"), out _));
                // Within 0.0001 of the point; a third lamp breaks the count.
                Assert.Equal(new[] { true, false, true }, Results(h, start + first + Inst("200.00005,50", "COLOR:Warm White") + Inst("300,50"), out _));
                // Nothing at LAMPPOS2: neither its place nor its attributes.
                Assert.Equal(new[] { false, true, false }, Results(h, start + first + Inst("200.001,50", "COLOR:Warm White"), out _));
                // With no instances at all, every step fails, including the count of 2.
                Assert.Equal(new[] { false, false, false }, Results(h, start, out _));
            });
        }
    }
}
