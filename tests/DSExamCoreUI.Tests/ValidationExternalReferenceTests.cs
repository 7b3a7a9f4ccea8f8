using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// externalreference (ExternalReferanceVdnCore): the question's drawing has the plan attached
    /// from D:\Plans\Reference.dwg as "Reference", its insertion tagged XREF1; the question's second
    /// drawing is laid out as C:\DraftSightExam\Reference.dwg. The candidate points the reference to
    /// that file, renames it BASEPLAN and makes it an overlay.
    /// </summary>
    public class ValidationExternalReferenceTests
    {
        private const string Plan =
            "ExternalReference Name=Reference PathName=D:\\Plans\\Reference.dwg\n" +
            "BlockInstance Definition=Reference Position=0,0,0 CustomData=DraftSightExam:XREF1\n";

        private const string Path = @"C:\DraftSightExam\Reference.dwg";

        /// <summary>The reference as the candidate leaves it: its line replaced, its insertion following the name.</summary>
        private static string Reference(string start, string name, string path = Path, string type = "dsExternalReferenceType_Overlay") =>
            Regex.Replace(start, "^ExternalReference .*$", $"ExternalReference Name={name} PathName={path} ReferenceType={type}", RegexOptions.Multiline)
                .Replace("Definition=Reference", "Definition=" + name);

        private static ValidationHarness Open(string id, params Validation[] validations) =>
            ValidationHarness.Open(Question(id, "externalreference", "1. Repath the plan. 2. Rename it. 3. Overlay it.", validations,
                Drawing(Plan), Drawing("Line Start=0,0,0 End=100,0,0\n")));

        [Fact]
        public void PlanQuestionGivesItsMarksForTheFullAnswerAndLosesOnlyThePathGroupForAWrongName()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("XR-PLAN",
                    Step("1", 2, @"ReferenceFilePath,FilePath:C:\DraftSightExam\Reference.dwg", "XREF1", "None"),
                    Step("1.v2", 1, "RefName,NewName:BASEPLAN"),
                    Step("2", 1, "RefType,Type:Overlay"));
                string start = h.Document.Drawing.ToText();

                Assert.Equal(new[] { true, true, true }, Results(h, Reference(start, "BASEPLAN"), out int full));
                Assert.Equal(4, full);

                // Renamed BASE: group 1 (2 + 1) is lost.
                Assert.Equal(new[] { true, false, true }, Results(h, Reference(start, "BASE"), out int mistake));
                Assert.Equal(1, mistake);
            });
        }

        [Fact]
        public void NameAndTypeAreReadFromTheReferenceFoundByPathAndTag()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var h = Open("XR-RULES",
                    Step("1", 1, @"ReferenceFilePath,FilePath:c:\draftsightexam\REFERENCE.dwg", "XREF1", "None"),
                    Step("2", 1, "RefName,NewName:baseplan"),
                    Step("3", 1, "RefType,Type:dsExternalReferenceType_Overlay"),
                    Step("4", 1, "RefType,Type:attach"));
                string start = h.Document.Drawing.ToText();

                Assert.Equal(new[] { true, true, true, false }, Results(h, Reference(start, "BASEPLAN"), out int marks));
                Assert.Equal(3, marks);
                Assert.Equal(new[] { true, true, false, true }, Results(h, Reference(start, "BASEPLAN", type: "dsExternalReferenceType_Attachment"), out _));
                // Left at its old path: no reference is found, so its name and type aren't either.
                Assert.Equal(new bool[4], Results(h, Reference(start, "BASEPLAN", @"D:\Plans\Reference.dwg"), out _));
                // Another reference at the path, but not the one tagged XREF1.
                Assert.Equal(new bool[4], Results(h, start + $"ExternalReference Name=BASEPLAN PathName={Path}\nBlockInstance Definition=BASEPLAN Position=0,0,0\n", out _));

                // The tagged insertion gone (its tag changed, or the reference detached): not graded.
                h.Draw(_ => Reference(start, "BASEPLAN").Replace(":XREF1", ":XREF2"));
                Assert.False(h.Core.ValidateQuestion(0));
                Assert.Equal("One or more mandatory External Reference is missing", h.Core.LastErrorMsg);
                h.Draw(_ => Regex.Replace(start, "^(ExternalReference|BlockInstance) .*\n", "", RegexOptions.Multiline));
                Assert.False(h.Core.ValidateQuestion(0));
            });
        }
    }
}
