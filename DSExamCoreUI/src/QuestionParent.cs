/*
 * Grades a DraftSight drawing against an exam question read from JSON and serves as the base for
 * concrete question types. A caller loads the question with ReadObject. InitializeAllPointers then
 * binds the document, its managers and the active sketch manager, and decodes each validation's
 * steps. EvaluateQuestion runs the subclass's Validate, which fills checkCorrectAnswer, and turns
 * those flags into marks with CalculateMarks. Pre-validation helpers compare the "DraftSightExam"
 * custom data stored on the model and on entities with expected values, and set ForcedNoValidation
 * when they differ; SaveDocument and UpdateJsonFile write results back through the shared
 * SplitJSON object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.IO;
using DraftSight.Interop.dsAutomation;

namespace DSExamCoreUI
{
    //abstract class inherits all datamembers and member functions as they are. 
    internal abstract class QuestionParent
    {
        # region Question Classes
        protected Application dsApp;

        protected Document dsDoc;

        protected DimensionStyleManager dsDimensionStyleManager;

        protected EntityHelper eh;

        protected Model dsModel;

        protected SketchManager dsSketchManager;

        protected SelectionManager dsSelectionManager;

        protected SelectionFilter dsSelectionFilter;

        protected DimensionStyle dimStyle;

        protected DimensionStyleLinearDimensionOptions linearDimensionOptions;

        protected CommandMessage dsCommandMessage;

        protected ProfileManager dsProfileManager;

        protected bool docDirty;

        /// <summary>
        /// Cleared by InitializeAllPointers and set by CheckCommonCustDataEntities when required
        /// exam entities cannot be found.
        /// </summary>
        internal string LastErrorMessage;
        #endregion

        #region VAR

        # region VAR for Check Custom Data
        internal string LastErrorMessageDelimiter = " $, ";

        /// <summary>
        /// Filled by SetCustDataList: entries whose type text does not contain "None", each key as
        /// "name" or "name:count", with the type list at the same index in CustDataTypeGenList.
        /// </summary>
        internal List<string> CustDataGenList = new List<string>();
        internal List<List<string>> CustDataTypeGenList = new List<List<string>>();

        /// <summary>
        /// Entries whose type text contains "None", kept index-parallel with CustDataTypeSpecList;
        /// CheckCommonCustDataEntities does not read them.
        /// </summary>
        internal List<string> CustDataSpecList = new List<string>();
        internal List<List<string>> CustDataTypeSpecList = new List<List<string>>();
        # endregion

        public abstract void Validate();

        public abstract void CleanValidationVar();

        # region VAR for Reading the Json Question File
        internal SplitJSON splitJsonObj { get; set; }
        internal QuesDocData QuesDocDataObj { get; set; }

        /// <summary>
        /// One flag per validation entry, in the same order as SplitQuestion.Validation, expected
        /// to be filled by Validate before CalculateMarks reads it.
        /// </summary>
        protected bool[] checkCorrectAnswer;

        private JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        #endregion VAR for Reading the Json Question File

        #region Initialize pointers
        /// <summary>
        /// Requires dsApp and splitJsonObj to be set first, since both are dereferenced here; call
        /// it again whenever the active document changes.
        /// </summary>
        public void InitializeAllPointers(Document doc)
        {
            this.dsDoc = doc;
            LastErrorMessage = null;
            this.dsDimensionStyleManager = dsDoc.GetDimensionStyleManager();
            this.dsSelectionManager = dsDoc.GetSelectionManager();
            this.dsSelectionFilter = dsSelectionManager.GetSelectionFilter();
            this.dsCommandMessage = dsApp.GetCommandMessage();
            this.dsProfileManager = dsApp.GetProfileManager();
            this.dsModel = dsDoc.GetModel();
            this.eh = dsApp.GetEntityHelper();

            // Entities are drawn either in model space or on a sheet, so the sketch manager comes
            // from whichever is active; if neither is active, dsSketchManager keeps its earlier
            // value.
            if (this.dsModel.IsActive())
            {
                this.dsSketchManager = this.dsModel.GetSketchManager();
            }
            else 
            {
                foreach (Sheet sheetItem in dsDoc.GetSheets2())
                {

                    if (sheetItem.IsActive()) 
                    {
                        // The loop does not stop, so if several sheets report active the last one
                        // wins.
                        this.dsSketchManager = sheetItem.GetSketchManager();
                    }
                }
            }

            // Decoding happens here so Validate sees the steps; any exception is caught, so
            // entries decoded before a failure keep their steps and initialization still
            // completes.
            try
            {
                DecryptSteps(splitJsonObj, 2);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Marks are only written after Validate returns, so Validate must have set
        /// checkCorrectAnswer with at least as many entries as it will be indexed by.
        /// </summary>
        public void EvaluateQuestion()
        {
            if (dsDoc == null)
            {
                Logger.Log($"{splitJsonObj.SplitQuestion.QuesCategory} Validation : Document Not Found", true);
                return;
            }

            splitJsonObj.Response.ID = splitJsonObj.SplitQuestion.QuesID;
            Validate();
            splitJsonObj.Response.ResponseMessage = "Success";
            splitJsonObj.Response.Marks = CalculateMarks(checkCorrectAnswer);

            Logger.Log("---------------------------------------------------------------");
        }

        #region General Validate Function
        public virtual void GetInfo(string InfoType, Object info, Type typeObj)
        {
        }

        #endregion


        #region Start of Custom Data Check
        /// <summary>
        /// Only entries whose steps are still null are decoded, so repeated calls leave already
        /// decoded entries alone; a decoded text such as "a,b,c" becomes three steps, and empty
        /// text leaves steps null.
        /// </summary>
        public void DecryptSteps(SplitJSON splitJsonObj, int shift)
        {
            SplitQuestion splitQuestion = splitJsonObj.SplitQuestion;

            for (int i = 0; i < splitQuestion.Validation.Length; i++)
            {
                Validation valObj = splitQuestion.Validation[i];

                if (valObj.steps == null)
                {
                    string StepsString = EncryptDecryptCls.Decrypt(EncryptDecryptCls.StepAlgo(valObj.steps_en, shift));

                    if (string.IsNullOrEmpty(StepsString))
                    {
                        valObj.steps = null;
                    }
                    else
                    {
                        valObj.steps = StepsString.Split(',');
                    }
                }
            }
        }

        /// <summary>
        /// Sets ForcedNoValidation but never clears it, so once a mismatch is found the document
        /// stays excluded for later checks.
        /// </summary>
        public void CheckCustomDataInputs(string cusDataStrng)
        {
            QuesDocData quesDocData = QuesDocDataObj;
            //Add check if to ensure that the input file is the actual question paper file
            if (!splitJsonObj.Response.ResponseFileCDChk)
            {
                quesDocData.ForcedNoValidation = true;
                Logger.Log($"Input file does not match with the question paper file or Copied from external source.");
            }
            else
            {
                CustomData cd = quesDocData.Document.GetModel().GetCustomData("DraftSightExam");
                String Data;

                // Slot 0 of the model's "DraftSightExam" custom data holds the string compared
                // exactly, case included, with the expected value.
                cd.GetStringData(0, out Data);
                if (Data != cusDataStrng)
                {
                    quesDocData.ForcedNoValidation = true;
                    Logger.Log($"Changes detected in Input file and it does not match with the question paper file.");
                }
            }
        }

        /// <summary>
        /// Returns false without touching the drawing when there is no document data or it is
        /// already excluded; otherwise the result depends on the custom data comparison.
        /// </summary>
        public bool CommonPreValidationCheck(string cusDataStrng)
        {
            bool isValidationPassed = true;

            if (QuesDocDataObj == null)
            {
                Logger.Log("Document Data Not Found");
                isValidationPassed = false;
            }
            else if (QuesDocDataObj.ForcedNoValidation)
            {
                Logger.Log("ForcedNoValidation");
                isValidationPassed = false;
            }

            if (isValidationPassed)
            {
                CheckCustomDataInputs(cusDataStrng);
                if (QuesDocDataObj.ForcedNoValidation)
                {
                    isValidationPassed = false;
                }
            }

            return isValidationPassed;
        }

        public virtual bool SpecificPreValidationCheck() { return true; }
        #endregion


        #region File Input Output Functions
        public void ReadObject(string filePath, out SplitJSON splitJsonObj)
        {
            var data = System.IO.File.ReadAllText(filePath);
            splitJsonObj = serializer.Deserialize<SplitJSON>(data);
        }

        /// <summary>
        /// Only an existing file is overwritten; a blank path or missing file returns false and
        /// nothing is written.
        /// </summary>
        public bool UpdateJsonFile(string filePath, SplitJSON responseObj)
        {
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                string fileDataDir = Path.GetDirectoryName(filePath);
                if (File.Exists(filePath))
                {
                    var stringResp = serializer.Serialize(responseObj);
                    File.WriteAllText(filePath, stringResp);

                    return true;
                }
            }
            return false;
        }

        private string GetByteFromDwg(string filePath)
        {
            return Convert.ToBase64String(File.ReadAllBytes(filePath));
        }
        #endregion


        #region Doc Related functions - SaveDocument()
        /// <summary>
        /// After a successful save, the file at the document's current path is read back and stored
        /// as Base64, and the response is marked as seen.
        /// </summary>
        public void SaveDocument()
        {
            // The save result is compared as an integer; 0 is treated as success and any other
            // value leaves the response untouched.
            int res = (int)dsDoc.Save();

            if (res == 0)
            {
                //fetch changed file path
                string fileResPath = dsDoc.GetPathName();
                splitJsonObj.Response.ResponseFilePath = fileResPath;
                splitJsonObj.Response.ResponseFileData = this.GetByteFromDwg(fileResPath);

                //To update file stauts as seen.
                splitJsonObj.Response.ResStatus = ResponseStatus.Seen;
            }
        }
        #endregion

        /// <summary>
        /// Returns the integer value of a showing enum name in enumType and corresponding to a inputStr
        /// </summary>
        /// <param name="enumType">The enum type to search.</param>
        /// <param name="inputStr">The search of keyword string.</param>
        /// <returns>The integer value corresponding to enaname that contains inputStr.</returns>
        public int GetEnumInt(Type enumType, string inputStr)
        {
            // Matching is a case-insensitive substring test, so the first value in Enum.GetValues
            // order whose name contains inputStr wins; with "dsLineType" a longer name that
            // contains it could match first if it sorts earlier.
            Console.WriteLine($"Values of Enum '{enumType.Name}':");

            foreach (int value in Enum.GetValues(enumType))
            {
                if (Enum.ToObject(enumType, value).ToString().IndexOf(inputStr, StringComparison.OrdinalIgnoreCase) >= 0)
                { 
                    return value;
                }
            }
            // Callers cast this -1 straight back to the enum, so an unknown name becomes an
            // out-of-range type value rather than an error.
            return -1;
        }

        /// <summary>
        /// This method is to get all layer names on which custom data entities are supposed to be present.
        /// </summary>
        /// <returns>Layer name array.</returns>
        public string[] GetLayerNames()
        {
            LayerManager layerMgr = dsDoc.GetLayerManager();
            object[] layers = layerMgr.GetLayers();
            String[] layerNames = new String[layers.Length];
            for (int i = 0; i < layers.Length; ++i)
            {
                Layer layer = layers[i] as Layer;
                // Locked layers leave a null slot that the filter below removes, so only entities
                // on unlocked layers are searched.
                if (!layer.Locked)
                    layerNames[i] = layer.Name;
            }

            layerNames = (layerNames).Where(item => item != null).ToArray();

            return layerNames;
        }

        /// <summary>
        /// This method is to get all entities of type that 
        /// has custom data matching to matchCustmData.
        /// </summary>
        /// <param name="matchType">dsObjectType to match with.</param>
        /// <param name="matchCustmData">Custom data value to match.</param>
        /// <returns>Entities whose custom data matches.</returns>
        public object[] GetObjByCstmData(dsObjectType_e matchType, string matchCustmData)
        {
            var matchTypeLst = new List<dsObjectType_e>();
            matchTypeLst.Add(matchType);

            return GetObjByCstmData(matchTypeLst, matchCustmData);
        }



        /// <summary>
        /// This method is to get all entities of type that 
        /// has custom data matching to matchCustmData.
        /// </summary>
        /// <param name="matchTypeLst">list of dsObjectType to match with.</param>
        /// <param name="matchCustmData">Custom data value to match.</param>
        /// <returns>Entities whose custom data matches.</returns>
        public object[] GetObjByCstmData(List<dsObjectType_e> matchTypeLst, string matchCustmData)
        {
            // Clears and replaces the shared selection filter, so any filter set earlier through
            // PrepareSelectionFilter is lost after this call.
            var entList = new List<Object>();
            dsSelectionFilter.Clear();

            foreach (dsObjectType_e matchType in matchTypeLst)
            {
                dsSelectionFilter.AddEntityType(matchType);
            }
            dsSelectionFilter.Active = true;

            //Get All Layers
            String[] layerNames = GetLayerNames();

            dsSketchManager.GetEntities(dsSelectionFilter, layerNames, out object vObjTypes, out object vEntities);
            dsObjectType_e[] validObjTypes = (dsObjectType_e[])vObjTypes;
            object[] validEntity = (object[])vEntities;

            Boolean matchDataObjFound = false;

            if (validEntity != null)
            {
                for (int i = 0; i < validEntity.Length; i++)
                {
                    // Each entity's "DraftSightExam" custom data slot 0 is compared exactly with
                    // matchCustmData; an empty result is an empty array, never null.
                    eh.GetCustomData(validEntity[i], "DraftSightExam").GetStringData(0, out string data);
                    if (data == matchCustmData)
                    {
                        matchDataObjFound = true;
                        entList.Add(validEntity[i]);
                    }
                }
            }

            if (!matchDataObjFound)
            {
                Logger.Log("Changes Made to the " + matchCustmData + " Entity");
            }

            return entList.ToArray();
        }
        #endregion


        #region Common Function area
        public string[] extractStatementFromQuestion(string questionValue)
        {
            // The lazy .+? takes exactly one character, so each split point is digits, a dot and
            // one more character: "1. Draw 2. Dim" gives ["Draw", "Dim"], and a number like "3.5"
            // in the text also splits.
            String statementCheck = @"\d+\..+?";

            return Regex.Split(questionValue, statementCheck)
                .Where(statement => !string.IsNullOrWhiteSpace(statement.Trim()))
                .Select(statement => statement.Trim())
                .ToArray();
        }

        public void PrepareSelectionFilter(dsObjectType_e[] typesToAdd)
        {
            dsSelectionFilter.Clear();

            foreach (var typeAdd in typesToAdd)
                dsSelectionFilter.AddEntityType(typeAdd);

            this.dsSelectionFilter.Active = true;
        }

        /// <summary>
        /// An id is a sub-part when any dot-separated segment is "v" plus digits other than "v1",
        /// case-sensitive: "2.v3" is true, "2.v1" and "2.V3" are false.
        /// </summary>
        protected bool CheckSubPart(string id)
        {
            if (id.Split('.').Any(item =>
                    Regex.IsMatch(item, @"^v\d+$")
                    && item != "v1"
                    ))
            {
                return true;
            }
            return false;
        }

        #region Calculate Marks 
        /// <summary>
        /// Walks backwards so each sub-part's weight and result build up until the main entry
        /// before it closes the group; a group scores its summed weight only if every entry in it
        /// is correct.
        /// </summary>
        protected int CalculateMarks(bool[] checkCorrectAnswer)
        {
            Validation[] splitValidations = splitJsonObj.SplitQuestion.Validation;
            int ansLength = checkCorrectAnswer.Length;

            int exMarks = 0;
            int partMarks = 0;

            bool isPartCorr = true;
            // Example: ids "1.v1", "1.v2", "2" with weights 2, 3, 5 and answers true, false, true:
            // "2" closes alone for 5, then "1.v2" fails, so "1.v1" closes a group of 5 that earns
            // nothing; the total is 5.
            for (int i = ansLength - 1; i >= 0; i--)
            {
                Validation splitValidation = splitValidations[i];

                string id = splitValidation.id;

                isPartCorr = isPartCorr && checkCorrectAnswer[i];
                partMarks += splitValidation.weightage;

                if (!CheckSubPart(id))
                {
                    if (isPartCorr)
                    {
                        exMarks += partMarks;
                    }
                    isPartCorr = true;
                    partMarks = 0;
                }
            }
            return exMarks;
        }
        #endregion


        /// <summary>
        /// Splits each item at its first colon only and compares trimmed keys case-insensitively:
        /// ["Color : Red", "Layer:A:B"] with "layer" gives "A:B"; no match gives null.
        /// </summary>
        public string GetValueByAttrName(string[] AttributeArr, string AttrName)
        {
            return AttributeArr.Select(p => p.Split(new[] { ':' }, 2))
                .Where(parts => parts.Length == 2
                    && parts[0].Trim().Equals(AttrName.Trim(), StringComparison.OrdinalIgnoreCase))
                .Select(parts => parts[1].Trim())
                .FirstOrDefault();
        }
        #region Sort points

        /// <summary>
        /// Sorts the passed array in place by X, then Y for exactly equal X, and returns that same
        /// array.
        /// </summary>
        public _Point[] GetSortedArray(_Point[] VertexArr)
        {
            Array.Sort(VertexArr, (p1, p2) =>
            {
                if (p1.X == p2.X)
                {
                    return p1.Y.CompareTo(p2.Y);
                }
                else
                {
                    return p1.X.CompareTo(p2.X);
                }
            });
            return VertexArr;
        }
        #endregion

        #region Prepare lists to validate
        public void SetCustDataList()
        {
            // Pairs comma-separated names with types by position; a validation whose two lists
            // differ in length contributes nothing.
            var multipleCustData = splitJsonObj.SplitQuestion.Validation
                .Where(i => !string.IsNullOrWhiteSpace(i.SpecObjAttribute)
                    && !string.IsNullOrWhiteSpace(i.SpecObjAttrType))
                .SelectMany(i =>
                {
                    string[] specObjAttrSplt = i.SpecObjAttribute.Split(',');
                    string[] types = i.SpecObjAttrType.Split(',');

                    if (specObjAttrSplt.Length != types.Length)
                    {
                        return Enumerable.Empty<KeyValuePair<string, string>>();
                    }

                    return specObjAttrSplt
                        .Select((n, index) =>
                            new KeyValuePair<string, string>(
                                n.Trim(),
                                types[index].Trim()
                            )
                        ).Where(x => !string.IsNullOrWhiteSpace(x.Key) && !string.IsNullOrWhiteSpace(x.Value));
                })
                .Distinct().ToList();


            // Example: names "Line1:2, Circle1" with types "Line, Circle:Arc" give keys
            // ["Line1:2", "Circle1"] and type lists [["Line"], ["Circle", "Arc"]].
            var distinctCustData = multipleCustData
                .Where(x => !x.Value.Contains("None"))
                .Distinct().ToList();
            CustDataGenList = distinctCustData.Select(x => x.Key).ToList();
            CustDataTypeGenList = distinctCustData.Select(x => x.Value.Split(':').ToList()).ToList();

            var distinctCustDataNeg = multipleCustData.Where(x => x.Value.Contains("None"))
                .Distinct().ToList();
            CustDataSpecList = distinctCustDataNeg.Select(x => x.Key).ToList();
            CustDataTypeSpecList = distinctCustDataNeg.Select(x => x.Value.Split(':').ToList()).ToList();
        }
        #endregion

        #region check method to run before doing any validation.
        /// <summary>
        /// Stops at the first missing entity, so LastErrorMessage reports only that a required
        /// entity is gone, not which one.
        /// </summary>
        public bool CheckCommonCustDataEntities()
        {
            bool validCu = true;

            if (CustDataGenList.Count != CustDataTypeGenList.Count)
            {
                Logger.Log("Exam Specific Data is Inconsistent");
                validCu = false;
                return validCu;
            }

            for (int i = 0; i < CustDataGenList.Count; i++)
            {
                var dsObjectType_Ems = new List<dsObjectType_e>();

                foreach (string dsType in CustDataTypeGenList[i])
                {
                    // A type name such as "Line" is looked up as "dsLineType" through GetEnumInt's
                    // substring match.
                    var dsObjectType_Em = (dsObjectType_e)GetEnumInt(typeof(dsObjectType_e), "ds" + dsType + "Type");
                    dsObjectType_Ems.Add(dsObjectType_Em);
                }

                string[] matchDataObjStrings = CustDataGenList[i].Split(':');

                int expectedMatchCount = 1;
                // A key like "Line1:2" requires at least two entities carrying "Line1"; a count
                // that is not a number makes int.Parse throw.
                if (matchDataObjStrings.Length > 1)
                    expectedMatchCount = int.Parse(matchDataObjStrings[1]);

                object[] matchedObjects = GetObjByCstmData(dsObjectType_Ems, matchDataObjStrings[0]);
                
                if (matchedObjects == null || matchedObjects.Length < expectedMatchCount)
                {
                    LastErrorMessage = "Exam Entities are deleted";
                    validCu = false;
                    break;
                }
            }
            return validCu;
        }

        #endregion check method to run before doing any validation.
        #endregion
    }
}
