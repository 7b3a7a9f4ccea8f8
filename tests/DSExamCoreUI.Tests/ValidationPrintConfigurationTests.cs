using System;
using System.IO;
using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// Printconfiguration (Question4_Validation): the print configuration file the candidate made in
    /// the host's "Print Settings" folder, and the sheet it is mapped to in config.map.
    /// </summary>
    public class ValidationPrintConfigurationTests
    {
        internal static string PrintSettings => Path.Combine(Environment.GetEnvironmentVariable("DSHOST_USERDATA"), "Print Settings");

        /// <summary>The exam drawing: its sheet carries the tag the question names (SpecObjAttrType None).</summary>
        internal const string Sheet = "Sheet Name=Sheet1 CustomData=DraftSightExam:PrintSheet\n";

        internal static readonly Validation[] Steps =
        {
            Step("1", 1, "checkcfgfile,Filename:ExamA4.cfg,Sheetname:Sheet1", "PrintSheet", "None"),
            Step("2", 1, "printername,DWG To PDF"),
            Step("2.v2", 1, "paper size,ISO A4"),
            Step("2.v3", 1, "orientation,Landscape"),
            Step("3", 1, "range,DrawingBoundary"),
            Step("4", 1, "scale,1:2"),
            Step("5", 2, "offset,X:0.5,Y:0.25"),
            Step("6", 1, "activecfg,ExamA4.cfg,Sheetname:Sheet1"),
        };

        /// <summary>
        /// The candidate's print configuration: A4 landscape to PDF, drawing boundary, 1:2, offset
        /// 0.5 x 0.25 inch (in mm), mapped to Sheet1 in config.map. Rotation 1 turns it portrait.
        /// </summary>
        internal static void MakePrintConfiguration(string rotation = "0", bool withConfigFile = true)
        {
            Directory.CreateDirectory(PrintSettings);
            System.IO.File.WriteAllText(Path.Combine(PrintSettings, "config.map"),
                "<PrintSettings>\n  <Configs><Config Name=\"ExamA4.cfg\"/></Configs>\n"
                + "  <Map><Mapping Sheet=\"Sheet1\" Config=\"ExamA4.cfg\"/></Map>\n</PrintSettings>\n");
            if (withConfigFile)
                System.IO.File.WriteAllText(Path.Combine(PrintSettings, "ExamA4.cfg"),
                    "<PrintConfiguration>\n  <Printer Name=\"DWG To PDF\"/>\n  <Paper Name=\"ISO A4\" Width=\"297\" Height=\"210\"/>\n"
                    + "  <Orientation Rotation=\"" + rotation + "\"/>\n  <Printrange Type=\"2\"/>\n"
                    + "  <Scale Numerator=\"1\" Denominator=\"2\"/>\n  <Offset x=\"12.7\" y=\"6.35\"/>\n</PrintConfiguration>\n");
        }

        internal static void RemovePrintConfiguration()
        {
            foreach (string name in new[] { "config.map", "ExamA4.cfg" })
                System.IO.File.Delete(Path.Combine(PrintSettings, name));
        }

        private static Response Run(string rotation, bool withConfigFile = true, Validation[] steps = null)
        {
            Response response = null;
            TestEnvironment.OnUiThread(() =>
            {
                var harness = ValidationHarness.Open(Question("PC", "printconfiguration", "1. Print configuration", steps ?? Steps, Drawing(Sheet)));
                try
                {
                    MakePrintConfiguration(rotation, withConfigFile);
                    response = harness.Validate();
                }
                finally { RemovePrintConfiguration(); }
            });
            return response;
        }

        [Fact]
        public void PrintConfigurationEarnsEveryMarkAndAPortraitSheetLosesThePrinterGroup()
        {
            Response full = Run("0");
            Assert.True(9 == full.Marks, string.Join(",", Results(full)));

            // Rotation 1 on a landscape A4: the sheet prints portrait, so 2.v3 and its group fail.
            Response portrait = Run("1");
            Assert.Equal(6, portrait.Marks);
            Assert.Equal(new[] { true, true, true, false, true, true, true, true }, Results(portrait));

            // The file named without its extension is the same configuration.
            Assert.Equal(1, Run("0", steps: new[] { Step("1", 1, "checkcfgfile,Filename:ExamA4,Sheetname:Sheet1", "PrintSheet", "None") }).Marks);
        }

        [Fact]
        public void AMappedConfigurationWhoseFileIsMissingGradesNothing()
        {
            // checkcfgfile fails and ends the validation: no later entry is graded.
            Response response = Run("0", withConfigFile: false);
            Assert.Equal("Success", response.ResponseMessage);
            Assert.Equal(0, response.Marks);
            Assert.All(Results(response), Assert.False);
        }
    }
}
