/*
 * Data classes for handling one question at a time. SplitJSON pairs a SplitQuestion with the
 * candidate's Response. The SplitQuestion carries its index, local file paths, validation rules,
 * marks, category and paper version. Validation describes one checkable sub-part with its steps
 * and weightage. A Response gathers the answer value, the response file, a status and message, and
 * one ResponseValidation per checked sub-part recording whether it was correct and what it weighs.
 */
using System;

namespace DSExamCoreUI
{
    public class SplitJSON
    {
        public SplitQuestion SplitQuestion { get; set; }
        public Response Response { get; set; }
    }

    public class SplitQuestion
    {
        public int QuesIndex { get; set; }
        public string QuesID { get; set; }
        public string QuestionValue { get; set; }
        /// <summary>
        /// Arrays of paths, so one question can carry several drawing and image files.
        /// </summary>
        public string[] DWG_filePath { get; set; }
        public string[] SupportImgPath { get; set; }

        /// <summary>
        /// Same Validation type as QuestionDetails.Validation in RawData.cs.
        /// </summary>
        public Validation[] Validation { get; set; }

        public int TotalMarks { get; set; }

        public string QuesCategory { get; set; }

        public double QPVersion { get; set; }

    }

    public class Validation
    {
        public string id { get; set; }

        public string steps_en { get; set; }

        public string[] steps { get; set; }

        public string statement { get; set; }

        public string substatement { get; set; }

        public int weightage { get; set; }

        public string SpecObjAttribute { get; set; }

        public string SpecObjAttrType { get; set; }
    }

    public class ResponseValidation
    {
        public string SubPartID { get; set; }
        public bool IsCorrect { get; set; }
        public int Weightage { get; set; }
    }

    public class Response
    {
        public string ID { get; set; }
        public int Marks { get; set; }
        public string Value { get; set; }

        public string ResponseFileData { get; set; }

        public string ResponseFilePath { get; set; }

        public bool ResponseFileCDChk { get; set; }

        public ResponseValidation[] ResponseValidationList { get; set; }

        public ResponseStatus ResStatus { get; set; }

        public string ResponseMessage { get; set; }

        /// <summary>
        /// UTC time of day of the last validation; zero means never validated.
        /// </summary>
        public TimeSpan ResponseValidationTimeStamp { get; set; }

        /// <summary>
        /// Held as a TimeSpan, so it has no date part.
        /// </summary>
        public TimeSpan ResponseSaveTimeStamp { get; set; }

    }

}
