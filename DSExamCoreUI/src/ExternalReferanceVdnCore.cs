/*
 * Grades an exam answer about an external reference in the active DraftSight drawing. Validate
 * walks the question's validation entries in order, and the first step name of each entry picks
 * the check. A "ReferenceFilePath" step looks for a reference whose path matches and one of whose
 * block instances carries a matching "DraftSightExam" custom-data tag, and stores that reference
 * in dsRef. "RefName" and "RefType" steps only inspect dsRef, so they report false while it is
 * null. SpecificPreValidationCheck separately confirms that each required tag appears on some
 * reference, and CleanValidationVar clears the cached list and match.
 */
using System.Windows.Forms;

using System;
using DraftSight.Interop.dsAutomation;
using System.Web.Script.Serialization;
using System.Security.Cryptography;

namespace DSExamCoreUI
{
    class ExternalReferanceVdnCore : QuestionParent
    {
        /// <summary>
        /// Filled from the document in Validate and SpecificPreValidationCheck; dsRef is set only
        /// by CheckRefFilePath on a successful match.
        /// </summary>
        object[] references;
        EntityHelper entityHelper;
        ExternalReference dsRef;


        #region Validation Methods

        /// <summary>
        /// The entity helper is captured once here. The document is replaced by InitializeAllPointers
        /// when the question's drawing is opened.
        /// </summary>
        public ExternalReferanceVdnCore(DraftSight.Interop.dsAutomation.Application app, SplitJSON splitJSON)
        {
            dsApp = app;
            splitJsonObj = splitJSON;
            dsDoc = (Document)app.GetActiveDocument();
            entityHelper = dsApp.GetEntityHelper();
        }

        

        public override void Validate()
        {
            Logger.Log("----------------External Reference Validation ------------");
            if (dsDoc == null)
            {
                Logger.Log("ExRef Validation : Document Not Found", true);
                return;
            }

            // Re-read on each Validate call, so a list cached by the pre-validation check is not
            // reused.
            references = dsDoc.GetExternalReferences();


            Validation[] validnList = splitJsonObj.SplitQuestion.Validation;
            // One slot per validation entry, all false by default, so entries that are skipped or
            // not recognised count as incorrect.
            checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
            ResponseValidation[] respValidnList = splitJsonObj.Response.ResponseValidationList;

            for (int i = 0; i < validnList.Length; i++)
            {
                Validation validn = splitJsonObj.SplitQuestion.Validation[i];
                // Entries without steps are skipped entirely, and their response item is left
                // untouched.
                if (validn.steps != null && validn.steps.Length != 0)
                {
                    string refTask = validn.steps[0];
                    string validID = validn.id;
                    bool isChildPart = CheckSubPart(validID);
                    // A sub-part is graded only when the entry just before it passed; for example,
                    // entry 2 marked as a sub-part is checked only if checkCorrectAnswer[1] is
                    // true.
                    if (!isChildPart || (isChildPart && checkCorrectAnswer[i - 1]))
                    {
                        if (String.Equals(refTask, "ReferenceFilePath", StringComparison.OrdinalIgnoreCase))
                        {
                            string FilePath = GetValueByAttrName(validn.steps, "FilePath");
                            checkCorrectAnswer[i] = CheckRefFilePath(validn.SpecObjAttribute, FilePath);
                        }
                        else if (string.Equals(refTask, "RefName", StringComparison.OrdinalIgnoreCase))
                        {
                            string Name = GetValueByAttrName(validn.steps, "NewName");
                            checkCorrectAnswer[i] = CheckExternalReferenceName(Name);

                        }
                        else if (string.Equals(refTask, "RefType", StringComparison.OrdinalIgnoreCase))
                        {
                            string Type = GetValueByAttrName(validn.steps, "Type");
                            checkCorrectAnswer[i] = CheckReferenceType(Type);
                        }

                // Copies the result to the response item whose SubPartID equals this entry's id;
                // this also runs when the step name matched no branch, writing false.
                Array.Find<ResponseValidation>(respValidnList, (respValidnItem) => { return respValidnItem.SubPartID == validn.id; }).IsCorrect = checkCorrectAnswer[i];

                    }
                }
            }


        }

        /// <summary>
        /// Scans the references in order and returns true for the first one whose PathName equals
        /// FilePath, ignoring case, and whose block definition has an instance tagged with
        /// custData; that reference becomes dsRef for the later name and type checks.
        /// </summary>
        bool CheckRefFilePath(string custData, string FilePath)
        {

            if (references != null)
            {
                for (int i = 0; i < references.Length; i++)
                {
                    ExternalReference refItem = (ExternalReference)references[i];
                    if (refItem != null)
                    {
                        bool isRefPathCorrect = false;
                        bool isCustDataCorrect = false;
                        Logger.Log("ExRef Filepath Check: File Path :" + refItem.PathName, true);
                        isRefPathCorrect = String.Equals(FilePath, refItem.PathName,StringComparison.OrdinalIgnoreCase);


                        BlockDefinition definition = (BlockDefinition)refItem.GetBlockDefinition();
                        if (definition != null)
                        {
                            object[] blockInsts = (object[])definition.GetBlockInstances();
                            if (blockInsts != null)
                            {

                                for (int j = 0; j < blockInsts.Length; j++)
                                {


                                    // Only the first string in the instance's custom data is read
                                    // as the tag.
                                    CustomData instCustData = (CustomData)entityHelper.GetCustomData(blockInsts[j], "DraftSightExam");

                                    if (instCustData.GetDataCount() > 0)
                                    {
                                        string instTag;
                                        instCustData.GetStringData(0, out instTag);
                                        Logger.Log("ExRef Filepath Check: ExRef Custom Data value:" + instTag, true);
                                        // One instance of this block carrying the tag is enough.
                                        isCustDataCorrect |= String.Equals(custData, instTag,StringComparison.OrdinalIgnoreCase);
                                    }
                                    else
                                    {
                                        Logger.Log("ExRef Filepath Check: ExRef Custom Data value: NULL", true);
                                    }

                                }
                            }



                        }

                        // Both tests must pass for the same reference; a matching path on one
                        // reference and a matching tag on another does not count.
                        if (isRefPathCorrect & isCustDataCorrect)
                        {
                            dsRef = refItem;
                            return true;
                        }


                    }
                }
            }
            else
            {
                Logger.Log("ExRef Filepath Check:No ExRef Found", true);

            }

            return false;
        }


        /// <summary>
        /// Compares Name, ignoring case, against the reference chosen by the path check; without
        /// one it returns false.
        /// </summary>
        bool CheckExternalReferenceName(string Name)
        {

            if (dsRef != null)
            {
                Logger.Log("ExRef Name Check: ExRef Name :"+ dsRef.Name, true);
                if (string.Equals(Name, dsRef.Name,StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            else
            {
                Logger.Log("ExRef Name Check:ExRef Not Found", true);
            }
            return false;
        }


        bool CheckReferenceType(string Type)
        {
            if (dsRef != null)
            {
                dsExternalReferenceType_e refType = dsRef.ReferenceType;
                Logger.Log("ExRef Type Check: ExRef Type :"+refType.ToString(), true);
                // This is a substring test on the enum member's name, so a Type that is only part
                // of that name still passes.
                if (refType.ToString().IndexOf(Type,StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            else
            {
                Logger.Log("ExRef Type Check:ExRef Not Found", true);
            }

        return false;

        }

        #endregion

        #region Cleaning Methods

        /// <summary>
        /// Clearing dsRef stops a later Validate from reusing a reference matched in an earlier
        /// run.
        /// </summary>
        public override void CleanValidationVar()
        {
            references = null;
            dsRef = null;
        }

        #endregion


        #region PreValidation Methods

        /// <summary>
        /// For each required tag in CustDataSpecList, searches every reference's block instances
        /// for one whose first "DraftSightExam" string matches, ignoring case. It stops at the
        /// first tag not found, sets LastErrorMessage and returns false. With an empty
        /// CustDataSpecList the loop never runs, so checkCustomData stays false and the method also
        /// fails.
        /// </summary>
        public override bool SpecificPreValidationCheck()
        {
             bool checkCustomData = false;

            references = dsDoc.GetExternalReferences();

            if (references == null)
            {
                LastErrorMessage = "No ExternalReferences found";
                return false;
            }
            for(int j =0;j < CustDataSpecList.Count;j++)
            {
                // Reset for each tag so that a match for the previous tag does not carry over.
                checkCustomData = false;
                string custData = CustDataSpecList[j];

                foreach (Object item in references)
                {

                ExternalReference refItem = item as ExternalReference;
                if (refItem != null)
                {
                    BlockDefinition definition = (BlockDefinition)refItem.GetBlockDefinition();
                    if (definition != null)
                    {
                        object[] blockInsts = (object[])definition.GetBlockInstances();

                        if (blockInsts != null)
                        {
                            for (int i = 0; i < blockInsts.Length; i++)
                            {

                                CustomData instCustData = (CustomData)this.entityHelper.GetCustomData(blockInsts[i], "DraftSightExam");

                                if (instCustData.GetDataCount() > 0)
                                {
                                    string instTag;
                                    instCustData.GetStringData(0, out instTag);
                                    Logger.Log("ExRef Custom Data value:" + instTag, true);
                                    // Overwritten on each tagged instance; the break keeps a true
                                    // value once found.
                                    checkCustomData = String.Equals(custData, instTag,StringComparison.OrdinalIgnoreCase);
                                    if (checkCustomData)
                                        break;
                                }


                            }
                            // Only the break depends on the match; the log line below runs for
                            // each reference with instances where this tag was not found.
                            if (checkCustomData)
                                break;
                                Logger.Log("Mandatory  External Reference is missing: " + refItem.Name, true);
                            }
                     }
                }
            }
                // The first tag found on no reference ends the search, leaving checkCustomData
                // false.
                if (!checkCustomData)
                {
                    break;
                }
            }

            // This message is also set when CustDataSpecList is empty, since checkCustomData then
            // keeps its initial false.
            if (!checkCustomData)
            {
                LastErrorMessage = "One or more mandatory External Reference is missing";
            }

            return checkCustomData;
            
        }

        #endregion

    }
}
