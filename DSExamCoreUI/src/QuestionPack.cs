/*
 * Holds the state of each question's document and builds the validator for a question category.
 * The factory maps a category string to one QuestionParent subclass, and its caller then runs that
 * object's validation.
 */
using DraftSight.Interop.dsAutomation;
using System;

namespace DSExamCoreUI
{
    /// <summary>
    /// Record linking a question number to its open document and file paths, its dirty flag, and
    /// timings for validation, saving and profile export.
    /// </summary>
    public class QuesDocData
    {
        public Document Document { get; set; }
        public string DocPath { get; set; }
        public string Name { get; set; }
        public bool IsDocDirty { get; set; }
        public int QuesNo { get; set; }
        public string InputDocPath { get; set; }
        /// <summary>
        /// Forces the question to skip validation.
        /// </summary>
        public bool ForcedNoValidation { get; set; }

        public TimeSpan ValidationTimeStamp { get; set; }
        public TimeSpan SaveTimeStamp { get; set; }
        public TimeSpan ExportProfileTimeStamp { get; set; }
    }

    class QuesFactoryCls
    {

        /// <summary>
        /// Picks the validator by category name, ignoring case, so "PrintConfiguration" yields
        /// Question4_Validation. An unknown category returns null, and a null Category throws on
        /// ToLower.
        /// </summary>
        public static QuestionParent GetQuestionObj(string Category, Application app, SplitJSON splitJsonObj)
        {
            QuestionParent quesObj = null;
            switch (Category.ToLower())
            {
                case "geometry1":
                    quesObj = new Question1_Validation(app, splitJsonObj);
                    break;
                case "ccs":
                    quesObj = new Question2_Validation(app, splitJsonObj);
                    break;
                case "annotation":
                    quesObj = new Question5_Validation(app, splitJsonObj);
                    break;
                case "applicationoptions":
                    quesObj = new Question6_Validation(app, splitJsonObj);
                    break;
                case "printconfiguration":
                    quesObj = new Question4_Validation(app, splitJsonObj);
                    break;
                case "block":
                    quesObj = new BlockVdnCore(app, splitJsonObj);
                    break;
                case "geometry2":
                    quesObj = new Geometry2(app, splitJsonObj);
                    break;
                case "geometry3":
                    quesObj = new Geometry3(app, splitJsonObj);
                    break;
                case "externalreference":
                    quesObj = new ExternalReferanceVdnCore(app, splitJsonObj);
                    break;
            }
            return quesObj;
        }
    }
}
