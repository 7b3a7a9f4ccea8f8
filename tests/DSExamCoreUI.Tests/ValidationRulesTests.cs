using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// The rules every validator rests on, through StartCoreCls.ValidateQuestion: marks by groups of
    /// a question and its sub-parts, the tagged entities a question needs, the session tag of the
    /// drawing, and the printconfiguration sheet tag. The questions are applicationoptions questions
    /// whose entries each pass or fail by one setting of the exam profile (applicationoptions,profile).
    /// </summary>
    public class ValidationRulesTests
    {
        private static Validation Setting(string id, int weight, string setting, string attribute = null, string type = null) =>
            Step(id, weight, "applicationoptions,profile,Exam," + setting + ",1", attribute, type);

        // ---- CalculateMarks and CheckSubPart ----

        [Fact]
        public void AGroupScoresItsWeightOnlyWhenItsEntryAndEverySubPartPass()
        {
            // id, weight, passes. Groups: 1 | 2, 2.v2 | 3.v1, 3.v2, 3.v10 | 4 | 4.V2 | 5.a, 5.a.v2 | 5.v
            var entries = new (string id, int weight, bool passes)[]
            {
                ("1", 1, true),
                ("2", 2, true), ("2.v2", 1, false),                      // a failing sub-part costs its whole group
                ("3.v1", 1, true), ("3.v2", 2, true), ("3.v10", 1, true), // v1 opens a group; v10 is a sub-part
                ("4", 1, false), ("4.V2", 2, true),                      // V2 in capitals is no sub-part: a group of its own
                ("5.a", 1, true), ("5.a.v2", 1, true),                   // a vN segment anywhere in the id
                ("5.v", 3, true),                                        // v without a number is no sub-part
            };
            var profile = ExamProfile(entries.SelectMany((e, i) => new[] { "s" + i, e.passes ? "1" : "0" }).ToArray());
            Validation[] steps = entries.Select((e, i) => Setting(e.id, e.weight, "s" + i)).ToArray();

            Response response = null;
            TestEnvironment.OnUiThread(() => InExam(Question("R1", "applicationoptions", "Marks", steps, Drawing("Model\n")), profile,
                harness => response = harness.Validate()));

            Assert.Equal(entries.Select(e => e.passes), response.ResponseValidationList.Select(v => v.IsCorrect));
            Assert.Equal(1 + 0 + 4 + 0 + 2 + 2 + 3, response.Marks);
        }

        // ---- CheckCommonCustDataEntities ----

        [Theory]
        [InlineData("Pin:2", "Circle", "Circle Center=0,0 Radius=5 CustomData=DraftSightExam:Pin\nCircle Center=20,0 Radius=5 CustomData=DraftSightExam:Pin\n", true)]
        [InlineData("Pin:2", "Circle", "Circle Center=0,0 Radius=5 CustomData=DraftSightExam:Pin\nLine Start=20,0 End=30,0 CustomData=DraftSightExam:Pin\n", false)]
        [InlineData("Pin:2", "Circle", "Layer Name=Kept Locked=true\nCircle Center=0,0 Radius=5 CustomData=DraftSightExam:Pin\nCircle Layer=Kept Center=20,0 Radius=5 CustomData=DraftSightExam:Pin\n", false)]
        [InlineData("Pin:2", "Circle:Line", "Circle Center=0,0 Radius=5 CustomData=DraftSightExam:Pin\nLine Start=20,0 End=30,0 CustomData=DraftSightExam:Pin\n", true)]
        [InlineData("Pin", "Circle", "Circle Center=0,0 Radius=5 CustomData=DraftSightExam:Pin\n", true)]
        [InlineData("Pin", "Circle", "Circle Center=0,0 Radius=5 CustomData=DraftSightExam:Bolt\n", false)]
        [InlineData("Pin,Bolt", "Circle,Line", "Circle Center=0,0 Radius=5 CustomData=DraftSightExam:Pin\n", false)]
        public void AQuestionIsGradedOnlyWhenItsTaggedEntitiesAreThereInTheNamedCount(string attribute, string type, string drawing, bool graded)
        {
            TestEnvironment.OnUiThread(() =>
            {
                InExam(Question("R2", "applicationoptions", "Tags", new[] { Setting("1", 1, "s", attribute, type) }, Drawing(drawing)),
                    ExamProfile("s", "1"), harness =>
                    {
                        Assert.Equal(graded, harness.Core.ValidateQuestion(0));
                        if (graded) Assert.Equal(1, harness.Validate().Marks);
                        else Assert.Equal("Exam Entities are deleted", harness.Core.LastErrorMsg);
                    });
            });
        }

        // ---- CommonPreValidationCheck ----

        [Fact]
        public void ADrawingCarryingAnotherSessionsTagIsNotGradedEvenOnceTheTagIsPutBack()
        {
            TestEnvironment.OnUiThread(() =>
            {
                InExam(Question("R3", "applicationoptions", "Session", new[] { Setting("1", 1, "s") }, Drawing("Model\n")), ExamProfile("s", "1"), harness =>
                {
                    string stamped = harness.Document.Drawing.ToText();
                    Assert.True(harness.Core.ValidateQuestion(0), harness.Core.LastErrorMsg);

                    harness.Draw(text => text.Replace("DraftSightExam:", "DraftSightExam:OTHER-SESSION"));
                    Assert.False(harness.Core.ValidateQuestion(0));

                    harness.Draw(text => stamped);
                    Assert.False(harness.Core.ValidateQuestion(0));
                });
            });
        }

        // ---- SpecificPreValidationCheck (printconfiguration: the sheet tag) ----

        [Theory]
        [InlineData("Sheet Name=Sheet1\nSheet Name=Sheet2 CustomData=DraftSightExam:Title|PrintSheet\n", true)]
        [InlineData("Sheet Name=Sheet1 CustomData=DraftSightExam:Title\n", false)]
        public void APrintConfigurationQuestionIsGradedOnlyWhileASheetCarriesItsTag(string sheets, bool graded)
        {
            TestEnvironment.OnUiThread(() =>
            {
                var harness = ValidationHarness.Open(Question("R4", "printconfiguration", "Print",
                    ValidationPrintConfigurationTests.Steps, Drawing(ValidationPrintConfigurationTests.Sheet)));
                harness.Draw(text => Stamped(text, sheets));
                Assert.Equal(graded, harness.Core.ValidateQuestion(0));
                if (!graded) Assert.Equal("Exam Entities are deleted", harness.Core.LastErrorMsg);
            });
        }
    }
}
