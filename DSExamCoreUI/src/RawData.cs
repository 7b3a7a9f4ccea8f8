/*
 * Plain data classes shaped like a question paper. A root object carries the paper's id, version,
 * totals and session id, and holds an array of questions. Each question carries its text,
 * weightage, category, supporting files and a QuestionDetails that wraps the Validation rules
 * declared in SplitData.cs.
 */
using System.Web.Script.Serialization;

namespace DSExamCoreUI
{
    public class RootObject
    {
        public string QuestionPaperId { get; set; }
        public int NumberOfQuestions { get; set; }
        public Questions[] Questions { get; set; }
        public int TotalMarks { get; set; }
        public string session_id { get; set; }

        public double QPVersion { get; set; }
    }

    public class Questions
    {
        public string QuestionId { get; set; }
        public string QuestionValue { get; set; }
        /// <summary>
        /// Each entry pairs a file type with its data held as a string.
        /// </summary>
        public SupportinfFiles[] SupportingFiles { get; set; }
        public int Weightage { get; set; }
        public QuestionDetails QuestionDetails { get; set; }

        public string Category { get; set; }
    }

    public class SupportinfFiles
    {
        public string FileType { get; set; }
        public string FileData { get; set; }
    }

    public class QuestionDetails
    {
        /// <summary>
        /// Uses the same Validation type as SplitQuestion, so rules can move between the two shapes
        /// without conversion.
        /// </summary>
        public Validation[] Validation { get; set; }
    }
}
