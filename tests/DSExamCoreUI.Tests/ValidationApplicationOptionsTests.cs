using System;
using System.Collections.Generic;
using System.Linq;
using DraftSightHost;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// Applicationoptions (Question6_Validation with Options_Validation): options of the exam profile
    /// (read through the API and from the exported profile), a command option of the drawing, the
    /// linear precision of the active dimension style, the suffix of a tagged dimension and a table's
    /// data alignment.
    /// </summary>
    public class ValidationApplicationOptionsTests
    {
        private const string ShowLineWeight = "dsApplicationOptionBool_ShowLineWeight";

        private const string Question = "Layer Name=Dims\n"
            + "DimensionStyle Name=Standard Active=true Linear.Precision=dsUnitPrecision_1\n"
            + "RotatedDimension Layer=Dims CustomData=DraftSightExam:Dim1\n"
            + "Table DataAlignment=dsTableCellAlignment_TopLeft\n";

        // The style's precision set to 3, the suffix mm given to the tagged dimension, the table's
        // data centred; the point display mode (a command option of the drawing) as given.
        private static string Answer(string pointDisplayMode) => "Layer Name=Dims\n"
            + "DimensionStyle Name=Standard Active=true Linear.Precision=dsUnitPrecision_3\n"
            + "CommandOption Name=dsCommandOptionInt16_PointDisplayMode Value=" + pointDisplayMode + "\n"
            + "RotatedDimension Layer=Dims Linear.Suffix=mm CustomData=DraftSightExam:Dim1\n"
            + "Table DataAlignment=dsTableCellAlignment_MiddleCenter\n";

        private static readonly Validation[] Steps =
        {
            Step("1", 1, "applicationoptions,api,GetApplicationOptionBool,ShowLineWeight,true"),
            Step("2", 1, "applicationoptions,profile,Exam,enblzmwheel,short,1"),
            Step("2.v2", 1, "commandoptions,CommandOptionInt16,PointDisplayMode,3"),
            Step("3", 1, "dimensionstyle,lineardimensionoptions,precision,3"),
            Step("3.v2", 1, "dimensionstyle,lineardimensionoptions,Suffix,mm", "Dim1", "RotatedDimension"),
            Step("4", 1, "tablecellalignment,MiddleCenter"),
        };

        private static Response Run(string pointDisplayMode, string zoomWheel, params Validation[] steps)
        {
            Response response = null;
            TestEnvironment.OnUiThread(() =>
            {
                InExam(Question("AO", "applicationoptions", "1. Options 2. Points 3. Dimensions 4. Table", steps.Length > 0 ? steps : Steps, Drawing(Question)),
                    ExamProfile("enblzmwheel", "0", ShowLineWeight, "false"), harness =>
                    {
                        SetOption(harness.App, ShowLineWeight, "true");
                        SetOption(harness.App, "enblzmwheel", zoomWheel);
                        harness.Draw(text => Stamped(text, Answer(pointDisplayMode)));
                        response = harness.Validate();
                    });
            });
            return response;
        }

        [Fact]
        public void OptionsDimensionsAndTableEarnEveryMarkAndAWrongCommandOptionLosesItsGroup()
        {
            Response full = Run("3", "1");
            Assert.True(6 == full.Marks, string.Join(",", Results(full)));

            // The point display mode set to 2: 2.v2 fails, so the group of 2 scores 0.
            Response wrong = Run("2", "1");
            Assert.Equal(4, wrong.Marks);
            Assert.Equal(new[] { true, true, false, true, true, true }, Results(wrong));

            // An option step in the legacy form (no "api"), and the suffix step in lower case.
            Assert.Equal(2, Run("3", "1", Step("1", 1, "applicationoptions,GetApplicationOptionBool,ShowLineWeight,true"),
                Step("2", 1, "dimensionstyle,lineardimensionoptions,suffix,mm", "Dim1", "RotatedDimension")).Marks);
        }

        [Fact]
        public void ASubPartIsNotGradedWhenTheEntryBeforeItFails()
        {
            // The zoom wheel left at 0 in the profile: 2 fails, and 2.v2 keeps false though the
            // command option is right.
            Response response = Run("3", "0");
            Assert.Equal(4, response.Marks);
            Assert.Equal(new[] { true, false, false, true, true, true }, Results(response));
        }
    }
}
