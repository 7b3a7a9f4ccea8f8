using System.Linq;
using Xunit;
using static DSExamCoreUI.Tests.QuestionPaper;
using static DSExamCoreUI.Tests.ValidationHarness;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// Annotation (Question5_Validation): the active dimension style's options, the overrides of a
    /// tagged rotated dimension, and a tagged note's text and font.
    /// </summary>
    public class ValidationAnnotationTests
    {
        private const string Question = "Layer Name=Dims\n"
            + "DimensionStyle Name=Standard Active=true\n"
            + "RotatedDimension Layer=Dims CustomData=DraftSightExam:Dim1\n"
            + "Note Layer=Dims Position=0,-50 Text=TITLE CustomData=DraftSightExam:Note1\n";

        private const string Answer = "Layer Name=Dims\n"
            + "DimensionStyle Name=Standard Active=true Linear.Precision=dsUnitPrecision_3 Arrows.StartArrow=dsDimensionArrowType_Dot Fit.SpecifyTextPlacement=true\n"
            + "RotatedDimension Layer=Dims Text.Height=3.5 Linear.Suffix=mm Text.Color=Red CustomData=DraftSightExam:Dim1\n"
            + "Note Layer=Dims Position=0,-50 Text=\"{\\fArial|b0|i0;TITLE BLOCK}\" CustomData=DraftSightExam:Note1\n";

        private static readonly Validation[] Steps =
        {
            // 1: the active style (no tag): precision, start arrow, manual text placement.
            Step("1", 2, "DimensionStyle,LinearDimensionOptions,Precision,3"),
            Step("1.v2", 1, "DimensionStyle,ArrowOptions,StartArrow,Dot"),
            Step("1.v3", 1, "DimensionStyle,FitOptions,SpecifyTextPlacement,true"),
            // 2: the overrides of the dimension tagged Dim1: text height, suffix, text colour (Red).
            Step("2", 2, "DimensionStyle,TextOptions,Height,3.5", "Dim1", "RotatedDimension"),
            Step("2.v2", 1, "DimensionStyle,LinearDimensionOptions,Suffix,mm", "Dim1", "RotatedDimension"),
            Step("2.v3", 1, "DimensionStyle,TextOptions,Color,3", "Dim1", "RotatedDimension"),
            // 3: the note tagged Note1 says "title block" in Arial.
            Step("3", 2, "note,Text,title block,Font,arial", "Note1", "Note"),
        };

        /// <summary>Opens the question and validates each drawing in turn, as Save &amp; Next after each change.</summary>
        private static Response[] Run(Validation[] steps, string question, params string[] answers) =>
            ValidateEach(Question("AN1", "annotation", "1. Style 2. Dimension 3. Note", steps, Drawing(question)), answers);

        [Fact]
        public void StyleDimensionAndNoteEarnEveryMarkAndAWrongSuffixLosesTheDimensionGroup()
        {
            // The suffix override is "cm": 2.v2 fails (2.v3 is then not graded), so group 2 gives 0.
            // Then the candidate mends it and saves again: every mark.
            Response[] r = Run(Steps, Question, Answer.Replace("Linear.Suffix=mm", "Linear.Suffix=cm"), Answer);
            Assert.Equal(6, r[0].Marks);
            Assert.Equal(new[] { true, true, true, true, false, false, true }, Results(r[0]));
            Assert.True(10 == r[1].Marks, string.Join(",", Results(r[1])));
            Assert.All(Results(r[1]), Assert.True);

            // Nothing done: the note lacks "block", the style and dimension keep their defaults.
            Assert.Equal(0, Run(Steps, Question, Question)[0].Marks);
        }

        [Fact]
        public void AnUntaggedEntryReadsTheActiveStyleATaggedOneItsDimensionAndAMissingOneFails()
        {
            // Dim2 and Note2 are not in the drawing; their entries name no type, so the pre-check
            // doesn't look for them. Each missing one follows an entry that passed with the value it
            // expects: it must fail, not be graded on what the entry before it read.
            const string drawing = "Layer Name=Dims\n"
                + "DimensionStyle Name=Standard Text.Height=2.5\n"
                + "DimensionStyle Name=ISO Active=true Text.Height=5 Linear.Suffix=mm Fit.HideArrows=true\n"
                + "RotatedDimension Layer=Dims Style=Standard Linear.Suffix=cm CustomData=DraftSightExam:Dim1\n"
                + "Note Layer=Dims Position=0,0 Text=\"{\\fArial;TITLE BLOCK}\" CustomData=DraftSightExam:Note1\n";
            Validation[] steps =
            {
                Step("1", 1, "DimensionStyle,TextOptions,Height,5"),
                Step("2", 1, "DimensionStyle,TextOptions,Height,5", "Dim2"),
                Step("3", 1, "DimensionStyle,TextOptions,Height,2.5", "Dim1", "RotatedDimension"),
                Step("4", 1, "DimensionStyle,LinearDimensionOptions,Suffix,mm"),
                Step("5", 1, "DimensionStyle,LinearDimensionOptions,Suffix,mm", "Dim2"),
                Step("6", 1, "DimensionStyle,LinearDimensionOptions,Suffix,cm", "Dim1", "RotatedDimension"),
                Step("7", 1, "DimensionStyle,FitOptions,HideArrows,true"),
                Step("8", 1, "DimensionStyle,FitOptions,HideArrows,true", "Dim2"),
                Step("9", 1, "DimensionStyle,ArrowOptions,EndArrow,ClosedFilled"),
                Step("10", 1, "DimensionStyle,ArrowOptions,EndArrow,ClosedFilled", "Dim2"),
                Step("11", 1, "note,Text,title block,Font,arial", "Note1", "Note"),
                Step("12", 1, "note,Text,title block,Font,arial", "Note2"),
            };
            Response r = Run(steps, drawing, drawing)[0];
            Assert.Equal(new[] { true, false, true, true, false, true, true, false, true, false, true, false }, Results(r));
            Assert.Equal(7, r.Marks);
        }

        [Fact]
        public void EachAnswerIsMatchedAsItsKindReadsAndAnUnknownStepFails()
        {
            const string drawing = "DimensionStyle Name=Standard Linear.Precision=dsUnitPrecision_3 Linear.HideLeadingZeroes=true "
                + "Arrows.LeaderArrow=dsDimensionArrowType_Dot Text.Color=Red Angular.Precision=dsUnitPrecision_3\n"
                + "Note Position=0,0 Text=\"{\\fArial Narrow|b0;Title Block}\" CustomData=DraftSightExam:Note1\n";
            Validation[] steps =
            {
                Step("1", 1, "DimensionStyle,LinearDimensionOptions,Precision,3"),            // the precision's digit count
                Step("2", 1, "DimensionStyle,LinearDimensionOptions,HideLeadingZeroes,TRUE"), // a flag in any case
                Step("3", 1, "DimensionStyle,ArrowOptions,LeaderArrow,dot"),                  // part of an enum member's name, any case
                Step("4", 1, "DimensionStyle,TextOptions,Color,3"),                           // a named colour's number (Red)
                Step("5", 1, "note,Text,TITLE BLOCK,Font,arial", "Note1"),                    // text and font any case, the font's name begun
                Step("6", 1, "DimensionStyle,ArrowOptions,LeaderArrow,ClosedFilled"),
                Step("7", 1, "note,Text,title block,Font,times", "Note1"),
                Step("8", 1, "dimensionstyle,LinearDimensionOptions,Precision,3"),            // subject, group and option names exact
                Step("9", 1, "DimensionStyle,LinearDimensionOptions,precision,3"),
                Step("10", 1, "DimensionStyle,AngularDimensionOptions,Precision,3"),          // angular options are not graded
            };
            Response r = Run(steps, drawing, drawing)[0];
            Assert.Equal(new[] { true, true, true, true, true, false, false, false, false, false }, Results(r));
            Assert.Equal(5, r.Marks);
        }
    }
}
