/*
 * Plain data holders with auto-properties and no logic: MergeResponseJson gathers marks, session,
 * timing and profile values, and nests one User_Inputs object and a list of Response items.
 */
using System.Collections.Generic;

namespace DSExamCoreUI
{
    public class MergeResponseJson
    {
        public string BuilVersion { get; set; }
        public string QuestionID { get; set; }
        public int FinalMarksObtained { get; set; }
        public int FinalMarksTotal { get; set; }
        public string SessionID { get; set; }
        /// <summary>
        /// A string rather than a number or TimeSpan, so nothing here checks or computes its
        /// format.
        /// </summary>
        public string TotalTimeTaken { get; set; }
        public string ProfileName { get; set; }
        public User_Inputs UserInputs { get; set; }
        public List<Response> Response { get; set; }
    }

    public class User_Inputs
    {
        public bool UserIpForSaveAndValidate { get; set; }
        public string[] WithUserIpValidateQuestions { get; set; }
        public string[] ClosedDocumentsQuestions { get; set; }
        public string[] ForcedValidatedQuestions { get; set; }
    }
}
