/*
 * Grades annotation answers in an open DraftSight drawing by reading dimension-style and note
 * settings and comparing them with expected values from splitJsonObj. Validate walks the
 * validation entries in order and picks a group dispatcher or the note check from each entry's
 * steps. It stores the outcome both in checkCorrectAnswer and in the response entry with the same
 * sub-part id. Each check first calls a loader that fills a shared option field, from the first
 * tagged rotated dimension or, when SpecObjAttribute is null, from the active dimension style, and
 * then compares one property with the expected answer.
 */
using DraftSight.Interop.dsAutomation;
using System;

namespace DSExamCoreUI
{
    /// <summary>
    /// Grades the annotation sub-questions. Each validation entry is routed by its steps to one
    /// check, and the outcome is written to both checkCorrectAnswer and the matching response
    /// entry.
    /// </summary>
    class Question5_Validation : QuestionParent
    {
        /// <summary>
        /// Fit options loaded by GetFitOps and read by the five fit checks right after loading. The
        /// field is shared, so its value reflects the most recent entry that loaded it.
        /// </summary>
        DimensionStyleFitOptions dsDimensionStyleFitOptions;
        /// <summary>
        /// Text options loaded by GetTextOps and read by the ten text checks that TextOptionsSwitch
        /// routes to.
        /// </summary>
        DimensionStyleTextOptions dsDimensionStyleTextOptions;
        /// <summary>
        /// Angular options loaded by GetAngularDimensionOps and read by the five angular checks.
        /// </summary>
        DimensionStyleAngularDimensionOptions dsDimensionStyleAngularDimensionOptions;
        /// <summary>
        /// Radial and diameter options loaded by GetRadialDiameterDimensionOps and read by the two
        /// radial checks.
        /// </summary>
        DimensionStyleRadialDiameterDimensionOptions dsDimensionStyleRadialDiameterDimensionOptions;
        /// <summary>
        /// Line options loaded by GetDimensionStyleLineOps and read by the fifteen line checks.
        /// </summary>
        DimensionStyleLineOptions dsDimensionStyleLineOptions;
        TextStyleManager dsTextStyleManager;
        /// <summary>
        /// Set by GetNoteOps and read by CheckForNote. Null means no tagged note was found for the
        /// current entry.
        /// </summary>
        Note dsNote;
        /// <summary>
        /// Holds the general dimension of the last tagged rotated dimension read by any loader or
        /// arrow check. It is the step between the RotatedDimension and its style user data.
        /// </summary>
        GeneralDimension dimGenObj;

        /// <summary>
        /// Stores the application and the parsed question and response pair in inherited fields.
        /// Nothing is read from the drawing until Validate runs.
        /// </summary>
        public Question5_Validation(Application app, SplitJSON splitJson)
        {   
            dsApp = app;
            splitJsonObj = splitJson;
        }

        public override void Validate()
        {
            Logger.Log("----------------Annotation Validation ------------");
            // One flag per validation entry, in the same order. Entries that are skipped or have
            // no steps keep the default false.
            checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
            // Fetched once and searched by id for each graded entry, so its order does not need to
            // match the validation list.
            ResponseValidation[] respValidnList = splitJsonObj.Response.ResponseValidationList;

            // validnCount indexes both checkCorrectAnswer and the validation array. That shared
            // index is what lets a dependent entry read slot validnCount - 1.
            for (int validnCount = 0; validnCount < splitJsonObj.SplitQuestion.Validation.Length; validnCount++)
            {
                Validation validnItem = splitJsonObj.SplitQuestion.Validation[validnCount];
                // Entries with no steps are not graded, so their response entry is never touched.
                if (validnItem.steps != null && validnItem.steps.Length != 0)
                {
                    ResponseValidation Respvalidn;
                    // A dependent sub-part is graded only if the entry just before it passed. It
                    // reads index validnCount - 1, so a dependent entry cannot be first in the
                    // list.
                    bool isDependent = CheckSubPart(validnItem.id);
                    // A skipped dependent entry stays false, and its response IsCorrect is not set
                    // here.
                    if (isDependent && !checkCorrectAnswer[validnCount - 1])
                        continue;

                    // steps[0] picks the subject, steps[1] the option group, steps[2] the option,
                    // and steps[3] the expected answer. Note entries instead use steps[2] for the
                    // text and steps[4] for the font.
                    string validnSubject = validnItem.steps[0].Trim();

                    // Subject and group names are compared exactly, after trimming only. A
                    // different case matches no branch and leaves the entry false.
                    if (validnSubject == "DimensionStyle")
                    {
                        // DimensionStyle entries need at least four steps, because steps[2] and
                        // steps[3] are indexed without a length check and a shorter array throws
                        // IndexOutOfRangeException. A group name that matches none of the four
                        // branches still reaches the response update below and writes false.
                        if (validnItem.steps[1].Trim() == "LinearDimensionOptions")
                        {
                            // SpecObjAttribute becomes the customData argument. Null grades the
                            // active dimension style, and anything else grades the first rotated
                            // dimension found with that tag. Example: steps "DimensionStyle",
                            // "LinearDimensionOptions", "Precision", "2" with a null
                            // SpecObjAttribute pass only if the active style's precision enum has
                            // the integer value 2.
                            checkCorrectAnswer[validnCount] = LinearDimensionSwitch(validnItem.steps[2].Trim(), validnItem.steps[3].Trim(), validnItem.SpecObjAttribute);
                        }
                        else if (validnItem.steps[1].Trim() == "ArrowOptions")
                        {
                            // Arrow answers are enum member names. The arrow checks log
                            // ArrowType.ToString(), which prints the member name, so a logged run
                            // shows the text that such an answer must contain.
                            checkCorrectAnswer[validnCount] = ArrowOptionsSwitch(validnItem.steps[2].Trim(), validnItem.steps[3].Trim(), validnItem.SpecObjAttribute);
                        }
                        else if (validnItem.steps[1].Trim() == "FitOptions")
                        {
                            // GetFitOps reloads the fit options for every entry, so two fit
                            // entries with different tags each read their own dimension.
                            checkCorrectAnswer[validnCount] = FitOptionsSwitch(validnItem.steps[2].Trim(), validnItem.steps[3].Trim(), validnItem.SpecObjAttribute);
                        }
                        else if (validnItem.steps[1].Trim() == "TextOptions")
                        {
                            // Text checks use three answer formats: numbers for height, scale and
                            // offset; enum integers for colors, positions and alignment; and plain
                            // or bool text for style and frame. steps[3] must use the format of
                            // the option it names.
                            checkCorrectAnswer[validnCount] = TextOptionsSwitch(validnItem.steps[2].Trim(), validnItem.steps[3].Trim(), validnItem.SpecObjAttribute);
                        }
                    }
                    else if (validnSubject == "note")
                    {
                        // Both note arguments are lowercased here because the note text is
                        // lowercased before the Contains checks.
                        checkCorrectAnswer[validnCount] = CheckForNote(validnItem.SpecObjAttribute, validnItem.steps[2].ToLower().Trim(), validnItem.steps[4].ToLower().Trim());
                    }

                    // Response entries are matched to validation entries by sub-part id, so every
                    // graded id must appear in ResponseValidationList.
                    Respvalidn = Array.Find(respValidnList, respValidnItem => respValidnItem.SubPartID == validnItem.id);
                    // Array.Find returns the first matching entry, so with duplicate SubPartIDs
                    // only the first one is updated. With no match it returns null, and this
                    // assignment throws NullReferenceException, which stops the loop.
                    Respvalidn.IsCorrect = checkCorrectAnswer[validnCount];

                }
            }
        }

        /// <summary>
        /// Routes a text option name to its check. An unknown option name grades as false.
        /// </summary>
        private bool TextOptionsSwitch(string TextStyleOps, string correctAns, string customData)
        {
            bool result = false;
            // The option name arrives trimmed from Validate but is matched case-sensitively. For
            // example, "height" falls through to default and grades false.
            switch (TextStyleOps)
            {
                case "Height":
                    result = CheckTextHeight(correctAns, customData);
                    break;
                case "Style":
                    result = CheckTextStyle(correctAns, customData);
                    break;
                case "Color":
                    // Color and FillColor expect the integer value of a named color, which is
                    // parsed with int.Parse.
                    result = CheckTextColor(correctAns, customData);
                    break;
                case "FillColor":
                    result = CheckTextFillColor(correctAns, customData);
                    break;
                case "FractionalScale":
                    result = CheckTextFractionalScale(correctAns, customData);
                    break;
                case "FrameDimensionText":
                    // FrameDimensionText expects "true" or "false" in any case.
                    // HorizontalPosition, VerticalPosition and Alignment expect enum integers.
                    result = CheckTextFrameDimension(correctAns, customData);
                    break;
                case "HorizontalPosition":
                    result = CheckTextHorizontalPosition(correctAns, customData);
                    break;
                case "VerticalPosition":
                    result = CheckTextVerticalPosition(correctAns, customData);
                    break;
                case "OffsetFromDimensionLines":
                    result = CheckTextOffset(correctAns, customData);
                    break;
                case "Alignment":
                    result = CheckTextAlignment(correctAns, customData);
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Routes a linear dimension option name to its check. Names are case-sensitive, and
        /// unknown ones grade as false.
        /// </summary>
        private bool LinearDimensionSwitch(string LinDimStyleOps, string correctAns, string customData)
        {
            bool result = false;
            // Every case reloads the linear options through GetLinDimOps, so each entry reads the
            // drawing again instead of reusing a previous entry's object.
            switch (LinDimStyleOps)
            {
                case "Precision":
                    result = CheckLinDimOpsPrecision(correctAns, customData);
                    break;
                case "Format":
                    result = CheckLinDimOpsFormat(correctAns, customData);
                    break;
                case "Suffix":
                    result = CheckLinDimOpsSuffix(correctAns, customData);
                    break;
                case "Prefix":
                    result = CheckLinDimOpsPreffix(correctAns, customData);
                    break;
                case "HideLeadingZeroes":
                    result = CheckLinDimOpsHideLeadingZeroes(correctAns, customData);
                    break;
                case "HideTrailingZeroes":
                    result = CheckLinDimOpsHideTrailingZeroes(correctAns, customData);
                    break;
                case "HideZeroesIf0Feet":
                    result = CheckLinDimOpsHideZeroesIf0Feet(correctAns, customData);
                    break;
                case "HideZeroesIf0Inches":
                    result = CheckLinDimOpsHideZeroesIf0Inches(correctAns, customData);
                    break;
                case "ZeroesDisplayFollowSheetDimensions":
                    result = CheckLinDimOpsZeroesDisplayFollowSheet(correctAns, customData);
                    break;
                case "MeasurementScaleFactor":
                    // MeasurementScaleFactor is graded as text and RoundToTheNearest as a parsed
                    // double, so the same answer "1.0" fails the first for a stored 1.0, which
                    // formats as "1", and passes the second.
                    result = CheckLinDimOpsMeasurementScaleFactor(correctAns, customData);
                    break;
                case "RoundToTheNearest":
                    result = CheckLinDimOpsRoundToTheNearest(correctAns, customData);
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Routes an arrow option to its check. Each check reads either the arrow of a found
        /// dimension or the arrow of the active style.
        /// </summary>
        private bool ArrowOptionsSwitch(string ArrowOp, string correctAns, string customData)
        {
            bool result = false;
            // The arrow checks use no loader. Each one does its own lookup and returns false early
            // when the tagged dimension is missing.
            switch (ArrowOp)
            {
                case "StartArrow":
                    result = CheckStartArrow(correctAns, customData);
                    break;
                case "EndArrow":
                    result = CheckEndArrow(correctAns, customData);
                    break;
                case "LeaderArrow":
                    result = CheckLeaderArrow(correctAns, customData);
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Routes a fit option to its check. Unknown names grade as false.
        /// </summary>
        private bool FitOptionsSwitch(string FitOp, string correctAns, string customData)
        {
            bool result = false;
            // All five fit checks go through GetFitOps. DimensionScale alone converts its answer
            // with Enum.Parse instead of GetEnumInt.
            switch (FitOp)
            {
                case "FitDimensionText":
                    result = CheckFitDimensionText(correctAns, customData);
                    break;
                case "FitGeometry":
                    result = CheckFitGeometry(correctAns, customData);
                    break;
                case "HideArrows":
                    result = CheckFitHideArrows(correctAns, customData);
                    break;
                case "SpecifyTextPlacement":
                    result = CheckFitSpecifyTextPlacement(correctAns, customData);
                    break;
                case "DimensionScale":
                    result = CheckFitDimensionScale(correctAns, customData);
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Finds the note tagged with customData and stores it in dsNote. If customData is null or
        /// nothing is found, dsNote is null.
        /// </summary>
        private void GetNoteOps(string customData)
        {
            // Lookup order is: clear dsNote, search by custom data, keep the first hit. A null
            // customData or a null first element reaches the Not Found log. An empty or null
            // result list returns before that log, without logging anything.
            dsObjectType_e expObjType;
            object[] objList;

            object obj = null;
            // Cleared first so that a failed lookup cannot leave the note from an earlier entry
            // for CheckForNote to grade.
            dsNote = null;

            if (customData != null)
            {
                expObjType = dsObjectType_e.dsNoteType;
                objList = GetObjByCstmData(expObjType, customData);
                if (objList == null || objList.Length == 0)
                    return;

                // Only the first matching note is graded.
                obj = objList[0];
            }
            

            // The cast throws InvalidCastException if the search returns an object that is not a
            // Note.
            if (obj != null)
                dsNote = (Note)obj;
            else
            {
                Logger.Log("Annotation Validation --> Note Not Found", true);
                return;
            }
        }

        /// <summary>
        /// Passes only if the note text contains both the expected text and the font switch "\f"
        /// followed by the expected font name. Both tests are case-insensitive because every side
        /// is lowercased.
        /// </summary>
        private bool CheckForNote(string customData, string containValue, string fontValue)
        {
            // Validate passes steps[2] and steps[4], so a note entry needs at least five steps. If
            // no note is found, the result stays false and no note text is logged.
            bool result = false;
            string textValue = "";

            GetNoteOps(customData);
            if(dsNote!=null)
            {
                // Example: the lowercased text "\farial;part a" contains "part a" and "\farial",
                // so containValue "part a" with fontValue "arial" passes, while fontValue "times"
                // fails. An empty containValue matches any text, because Contains with an empty
                // string is true.
                textValue = dsNote.Text.ToLower().Trim();
                Logger.Log("Annotation Validation --> Note Text : " + textValue, true);
                // The font is matched as a substring after "\f", so an expected font "arial" also
                // matches a longer name that starts with it.
                result = textValue.ToLower().Contains(containValue) && textValue.ToLower().Contains("\\f" + fontValue);
            }

            return result;
        }
          
        /// <summary>
        /// With customData, the options come from the tagged rotated dimension's own style data.
        /// Without it, they come from the active dimension style.
        /// </summary>
        private void GetLinDimOps(string customData)
        {
            // Reset before loading, so when the lookup fails the calling check sees null and
            // returns false instead of grading options left over from another entry.
            linearDimensionOptions = null;
            if (customData != null)
            {
                object obj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                // The search asks for rotated dimensions only, and the cast in GetLinDimOpsOnObj
                // depends on that filter.
                objList = GetObjByCstmData(ExpectedObjType, customData);
                // When no tagged dimension is found, the method returns before the null log, with
                // linearDimensionOptions null.
                if (objList == null || objList.Length == 0)
                    return;

                // Only the first tagged dimension is read.
                obj = objList[0];

                if (obj != null)
                    GetLinDimOpsOnObj(obj);
            }
            else
                GetGeneralLinDimOps();

            // Reached when the active-style path gives null or the first hit is null. The early
            // return above skips this log when the search itself finds nothing.
            if (linearDimensionOptions == null)
                Logger.Log("Annotation Validation --> Linear Dimension Object is NULL", true);
        }

        private void GetGeneralLinDimOps()
        {
            // Overwrites the shared dimStyle with the active style on every call.
            // dsDimensionStyleManager is used without a null check, so this path needs it set
            // before Validate runs.
            dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
            linearDimensionOptions = dimStyle.GetDimensionStyleLinearDimensionOptions();
        }

        /// <summary>
        /// Goes from the RotatedDimension to its general dimension, then to that dimension's style
        /// user data, and takes the linear options from there. The graded values are the ones the
        /// dimension reports for itself, not the active style's.
        /// </summary>
        private void GetLinDimOpsOnObj(object TartgetObj)
        {
            DimensionStyleUserData dimStUData;

            // The cast assumes GetObjByCstmData returned a RotatedDimension, which the
            // dsRotatedDimensionType filter requests.
            RotatedDimension dimObj = (RotatedDimension)TartgetObj;
            dimGenObj = dimObj.GetGeneralDimension();
            dimStUData = dimGenObj.GetDimensionStyleUserData();
            linearDimensionOptions = dimStUData.GetDimensionStyleLinearDimensionOptions();
        }

        /// <summary>
        /// Example: a precision enum whose integer is 3 passes with answer "3". The answer "0.000"
        /// makes int.Parse throw FormatException, which propagates out of Validate.
        /// </summary>
        private bool CheckLinDimOpsPrecision(string correctValue, string customData)
        {
            bool result = false;
            int currValue = -1;

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                // Precision is compared as the enum's integer value, so the expected answer must
                // be an integer string such as "2". int.Parse throws on anything else.
                currValue = (int)linearDimensionOptions.Precision;
                Logger.Log(string.Format("Annotation Validation --> Precision : {0} ", currValue), true);
                result = (int.Parse(correctValue) == currValue);
            }

            return result;
        }

        /// <summary>
        /// The answer is an enum member name. The log prints currValue.ToString(), which is the
        /// member name, so a logged run shows the exact text to use as the answer.
        /// </summary>
        private bool CheckLinDimOpsFormat(string matchType, string customData)
        {
            bool result = false;
            dsLinearDimensionFormat_e currValue = default(dsLinearDimensionFormat_e);

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.Format;
                // The expected format is given by enum member name and converted by GetEnumInt.
                // The comparison is done on integer values.
                int expectedValue = GetEnumInt(typeof(dsLinearDimensionFormat_e), matchType);

                Logger.Log("Annotation Validation --> Format : " + currValue.ToString(), true);
                // Example: if Format is the member whose integer is 2 and matchType names that
                // same member, GetEnumInt yields 2 and the entry passes.
                result = ((int)currValue == expectedValue);
            }
            return result;
        }

        /// <summary>
        /// Validate trims the expected answer, so a suffix with leading or trailing spaces in the
        /// drawing cannot match any answer.
        /// </summary>
        private bool CheckLinDimOpsSuffix(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.Suffix;
                Logger.Log("Annotation Validation --> Suffix :" + currValue, true);
                // Suffix and prefix are compared exactly, with case and spacing significant. An
                // empty expected string matches an unset suffix only if the API returns an empty
                // string.
                result = (currValue == correctValue);
            }

            return result;
        }

        /// <summary>
        /// Uses the same exact comparison and trimming rule as the suffix check, applied to Prefix.
        /// </summary>
        private bool CheckLinDimOpsPreffix(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.Prefix;
                Logger.Log("Annotation Validation --> Preffix :" + currValue, true);
                result = (currValue == correctValue);
            }

            return result;
        }

        private bool CheckLinDimOpsHideLeadingZeroes(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                // bool.ToString gives "True" or "False". The case-insensitive compare lets answers
                // like "true" match.
                currValue = linearDimensionOptions.HideLeadingZeroes.ToString();
                Logger.Log("Annotation Validation --> Hide Leading Zeroes :" + currValue, true);
                result = (string.Equals(currValue, correctValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        /// <summary>
        /// Same bool-text rule as the leading-zeroes check. Only "true" or "false", in any case,
        /// can match, so "1" or "yes" fails.
        /// </summary>
        private bool CheckLinDimOpsHideTrailingZeroes(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.HideTrailingZeroes.ToString();
                Logger.Log("Annotation Validation --> Hide Trailing Zeroes :" + currValue, true);
                result = (string.Equals(currValue, correctValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        /// <summary>
        /// Graded like the other zero flags. GetLinDimOps runs again here, so the tagged dimension
        /// is searched once per entry and not once per run.
        /// </summary>
        private bool CheckLinDimOpsHideZeroesIf0Feet(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.HideZeroesIf0Feet.ToString();
                Logger.Log("Annotation Validation --> Hide Zeroes If 0 Feet : " + currValue, true);
                result = (string.Equals(currValue, correctValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        private bool CheckLinDimOpsHideZeroesIf0Inches(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.HideZeroesIf0Inches.ToString();
                Logger.Log("Annotation Validation --> Hide Zeroes If 0 Inches : " + currValue, true);
                result = (string.Equals(currValue, correctValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        /// <summary>
        /// Uses the bool-text comparison. LinearDimensionSwitch maps the step name
        /// ZeroesDisplayFollowSheetDimensions to this method.
        /// </summary>
        private bool CheckLinDimOpsZeroesDisplayFollowSheet(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.ZeroesDisplayFollowSheetDimensions.ToString();
                Logger.Log("Annotation Validation --> Zeroes Display follow Sheet : " + currValue, true);
                result = (string.Equals(currValue, correctValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        private bool CheckLinDimOpsMeasurementScaleFactor(string correctValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                // The scale factor is compared as text, not as a number. A value of 1.0 formats as
                // "1", so an expected "1.0" fails. The result also depends on the current
                // culture's decimal separator.
                currValue = linearDimensionOptions.MeasurementScaleFactor.ToString();
                Logger.Log("Annotation Validation --> Measurement Scale Factor : " + currValue, true);
                result = (string.Equals(currValue, correctValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        /// <summary>
        /// Example: answer "0.5" parses to 0.5 and passes when the option holds 0.5. The parse uses
        /// the current culture's number format, so the same text can be read differently on
        /// machines with a different decimal separator.
        /// </summary>
        private bool CheckLinDimOpsRoundToTheNearest(string correctValue, string customData)
        {
            bool result = false;
            double expectedValue;
            double currValue = -1;

            // If correctValue does not parse, expectedValue stays 0, so a drawing value of 0 would
            // then pass.
            double.TryParse(correctValue, out expectedValue);

            GetLinDimOps(customData);
            if (linearDimensionOptions != null)
            {
                currValue = linearDimensionOptions.RoundToTheNearest;
                Logger.Log(string.Format("Annotation Validation --> Round To Nearest :{0}" ,currValue), true);
                // Exact double equality. 0.25 matches 0.25, but a stored 0.2500001 does not.
                result = (expectedValue == currValue);
            }

            return result;
        }

        /// <summary>
        /// Checks the start arrow type on the tagged dimension, or on the active style when
        /// customData is null. A tagged dimension that cannot be found grades as false.
        /// </summary>
        private bool CheckStartArrow(string matchType, string customData)
        {
            // ArrowType starts at the enum default, but GetStartArrow overwrites it on both paths
            // before it is compared.
            dsDimensionArrowType_e ArrowType = default(dsDimensionArrowType_e);
            string BlockName;

            if (customData != null)
            {
                object DimObj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                // Returns false without logging when no tagged dimension is found, so the log
                // shows no arrow line for that entry.
                if (objList == null || objList.Length == 0)
                    return false;

                // Only the first tagged dimension is read, as in the loaders.
                DimObj = objList[0];

                if (DimObj != null)
                {
                    RotatedDimension dimObj;
                    // The cast relies on the rotated-dimension filter passed to GetObjByCstmData.
                    dimObj = (RotatedDimension)DimObj;
                    dimGenObj = dimObj.GetGeneralDimension();
                    DimensionStyleUserData dimStUData = dimGenObj.GetDimensionStyleUserData();

                    DimensionStyleArrowsOptions dsArrOps = dimStUData.GetDimensionStyleArrowsOptions();
                    // The block name is read but not graded. Only the arrow type enum is compared.
                    dsArrOps.GetStartArrow(out ArrowType,out BlockName);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Active-style path, taken when customData is null. It also overwrites the shared
                // dimStyle.
                dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
                DimensionStyleArrowsOptions dsArrOps = dimStyle.GetDimensionStyleArrowsOptions();
                dsArrOps.GetStartArrow(out ArrowType, out BlockName);
            }

            // The expected arrow type is an enum member name, compared through its integer value.
            int expectedValue = GetEnumInt(typeof(dsDimensionArrowType_e), matchType);
            Logger.Log("Annotation Validation --> Start Arrow Type : " + ArrowType.ToString(), true);
            return ((int)ArrowType == expectedValue);
           
        }

        /// <summary>
        /// Same lookup and comparison as the start arrow check, but reads the end arrow.
        /// </summary>
        private bool CheckEndArrow(string matchType, string customData)
        {
            // Differs from the start arrow check only in calling GetEndArrow. The lookup code is
            // repeated in each arrow check, so the three stay consistent only if they are edited
            // together.
            dsDimensionArrowType_e ArrowType = default(dsDimensionArrowType_e);
            string BlockName;

            if (customData != null)
            {
                object DimObj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                // An empty search grades false before any arrow is read.
                if (objList == null || objList.Length == 0)
                    return false;

                DimObj = objList[0];

                if (DimObj != null)
                {
                    RotatedDimension dimObj;
                    dimObj = (RotatedDimension)DimObj;
                    dimGenObj = dimObj.GetGeneralDimension();
                    DimensionStyleUserData dimStUData = dimGenObj.GetDimensionStyleUserData();

                    DimensionStyleArrowsOptions dsArrOps = dimStUData.GetDimensionStyleArrowsOptions();
                    dsArrOps.GetEndArrow(out ArrowType, out BlockName);
                }
                else
                    return false;
            }
            else
            {
                // Reads the end arrow of the active style when no tag is given.
                dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
                DimensionStyleArrowsOptions dsArrOps = dimStyle.GetDimensionStyleArrowsOptions();
                dsArrOps.GetEndArrow(out ArrowType, out BlockName);
            }

            int expectedValue = GetEnumInt(typeof(dsDimensionArrowType_e), matchType);
            Logger.Log("Annotation Validation --> End Arrow Type :" + ArrowType.ToString(), true);
            return ((int)ArrowType == expectedValue);
        }

        /// <summary>
        /// Same lookup and comparison as the start arrow check, but reads the leader arrow.
        /// </summary>
        private bool CheckLeaderArrow(string matchType, string customData)
        {
            dsDimensionArrowType_e ArrowType = default(dsDimensionArrowType_e);
            string BlockName;

            if (customData != null)
            {
                object DimObj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                if (objList == null || objList.Length == 0)
                    return false;

                DimObj = objList[0];

                if (DimObj != null)
                {
                    RotatedDimension dimObj;
                    dimObj = (RotatedDimension)DimObj;
                    dimGenObj = dimObj.GetGeneralDimension();
                    DimensionStyleUserData dimStUData = dimGenObj.GetDimensionStyleUserData();

                    DimensionStyleArrowsOptions dsArrOps = dimStUData.GetDimensionStyleArrowsOptions();
                    // GetLeaderArrow fills the same two out values, and only ArrowType is
                    // compared.
                    dsArrOps.GetLeaderArrow(out ArrowType, out BlockName);
                }
                else
                    return false;
            }
            else
            {
                dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
                DimensionStyleArrowsOptions dsArrOps = dimStyle.GetDimensionStyleArrowsOptions();
                dsArrOps.GetLeaderArrow(out ArrowType, out BlockName);
            }

            int expectedValue = GetEnumInt(typeof(dsDimensionArrowType_e), matchType);
            Logger.Log("Annotation Validation --> Leader Arrow Type : " + ArrowType.ToString(), true);
            return ((int)ArrowType == expectedValue);
        }

        /// <summary>
        /// Loads the fit options from the tagged dimension or the active style, with the same
        /// lookup rules as the linear options.
        /// </summary>
        private void GetFitOps(string customData)
        {
            // Reset first, as in GetLinDimOps, so a failed lookup makes the fit checks return
            // false.
            dsDimensionStyleFitOptions = null;
            if (customData != null)
            {
                object obj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                // An empty lookup leaves dsDimensionStyleFitOptions null.
                if (objList == null || objList.Length == 0)
                    return;

                obj = objList[0];

                // A null first element leaves the field null and falls through to the log below.
                if (obj != null)
                    GetFitOpsOnObj(obj);
            }
            else
                GetGeneralFitOps();

            if (dsDimensionStyleFitOptions == null)
                Logger.Log("Annotation Validation --> Fit Dimension Style Object is NULL", true);
        }

        private void GetGeneralFitOps()
        {
            // Overwrites dimStyle with the active style before reading its fit options.
            dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
            dsDimensionStyleFitOptions = dimStyle.GetDimensionStyleFitOptions();
        }

        private void GetFitOpsOnObj(object TartgetObj)
        {
            DimensionStyleUserData dimStUData;

            // Uses the same chain as the linear loader: rotated dimension, general dimension,
            // style user data, then fit options.
            RotatedDimension dimObj = (RotatedDimension)TartgetObj;
            dimGenObj = dimObj.GetGeneralDimension();
            dimStUData = dimGenObj.GetDimensionStyleUserData();
            dsDimensionStyleFitOptions = dimStUData.GetDimensionStyleFitOptions();
        }

        private bool CheckFitDimensionText(string matchType, string customData)
        {
            bool result = false;
            // The initial value is used only for the declaration. It is overwritten before any
            // comparison.
            dsDimensionFitDimensionText_e currValue = dsDimensionFitDimensionText_e.dsDimensionFitDimensionText_NextToDimensionLine;

            GetFitOps(customData);
            if (dsDimensionStyleFitOptions != null)
            {
                currValue = dsDimensionStyleFitOptions.FitDimensionText;
                // The answer is a dsDimensionFitDimensionText_e member name. GetEnumInt turns it
                // into an integer, which is compared with the current value's integer.
                int expectedValue = GetEnumInt(typeof(dsDimensionFitDimensionText_e), matchType);

                Logger.Log("Annotation Validation --> Fit Dimension Text :" + currValue.ToString(), true);
                result = ((int)currValue == expectedValue);
            }

            return result;
        }

        private bool CheckFitGeometry(string matchType, string customData)
        {
            bool result = false;
            dsDimensionFitGeometry_e currValue = default(dsDimensionFitGeometry_e);

            GetFitOps(customData);
            if (dsDimensionStyleFitOptions != null)
            {
                currValue = dsDimensionStyleFitOptions.FitGeometry;
                // Same name-to-integer comparison, for the fit geometry enum.
                int expectedValue = GetEnumInt(typeof(dsDimensionFitGeometry_e), matchType);

                Logger.Log("Annotation Validation --> Fit Geometry : " + currValue.ToString(), true);
                result = ((int)currValue == expectedValue); 
            }

            return result;
        }

        /// <summary>
        /// The expected answer is "true" or "false" in any case, matched against bool.ToString.
        /// </summary>
        private bool CheckFitHideArrows(string currectValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetFitOps(customData);
            if (dsDimensionStyleFitOptions != null)
            {
                currValue = dsDimensionStyleFitOptions.HideArrows.ToString();
                Logger.Log("Annotation Validation --> Hide Arrows : " + currValue, true);
                result = (string.Equals(currValue, currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        private bool CheckFitSpecifyTextPlacement(string currectValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetFitOps(customData);
            if (dsDimensionStyleFitOptions != null)
            {
                // The specify-text-placement flag uses the same case-insensitive bool-text rule as
                // HideArrows.
                currValue = dsDimensionStyleFitOptions.SpecifyTextPlacement.ToString();
                Logger.Log("Annotation Validation --> Specify Text Placement : " + currValue, true);
                result = (string.Equals(currValue, currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        /// <summary>
        /// Only the scale type is graded, and the scale factor is ignored.
        /// </summary>
        private bool CheckFitDimensionScale(string matchType, string customData)
        {
            bool result = false;
            dsDimensionScale_e scale_Type = default(dsDimensionScale_e);
            double scaleFactor = 0;

            GetFitOps(customData);
            if (dsDimensionStyleFitOptions != null)
            {
                // GetDimensionScale returns the scale type and the factor through out parameters.
                // scaleFactor exists only to satisfy the call.
                dsDimensionStyleFitOptions.GetDimensionScale(out scale_Type, out scaleFactor);
                // Enum.Parse is case-sensitive here and throws if matchType is not a member name
                // of dsDimensionScale_e.
                dsDimensionScale_e expectedValue = (dsDimensionScale_e)Enum.Parse(typeof(dsDimensionScale_e), matchType);

                Logger.Log(String.Format("Annotation Validation --> Fit Dimension Scale : {0}", scale_Type), true);
                // Enum.Parse also accepts a numeric string, so answer "1" becomes the value with
                // integer 1 and is compared the same way as a name. The ArgumentException for an
                // unknown name is not caught anywhere in this class.
                result = (scale_Type == expectedValue);
            }
            return result;
        }

        /// <summary>
        /// Loads the text options from the tagged dimension or the active style, with the same
        /// lookup rules as the fit options.
        /// </summary>
        private void GetTextOps(string customData)
        {            
            // Cleared before loading so that a missed lookup grades the text check false.
            dsDimensionStyleTextOptions = null;
            if (customData != null)
            {
                object obj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                if (objList == null || objList.Length == 0)
                    return;

                obj = objList[0];

                if (obj != null)
                    GetTextOpsOnObj(obj);
            }
            else
                GetGeneralTextOps();

            if (dsDimensionStyleTextOptions == null)
                Logger.Log("Annotation Validation --> Text Style Object is NULL", true);
        }

        private void GetGeneralTextOps()
        {
            dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
            dsDimensionStyleTextOptions = dimStyle.GetDimensionStyleTextOptions();
        }

        private void GetTextOpsOnObj(object TartgetObj)
        {
            DimensionStyleUserData dimStUData;
            RotatedDimension dimObj = (RotatedDimension)TartgetObj;
            dimGenObj = dimObj.GetGeneralDimension();
            dimStUData = dimGenObj.GetDimensionStyleUserData();
            // On the tagged path, text options come from the dimension's style user data.
            dsDimensionStyleTextOptions = dimStUData.GetDimensionStyleTextOptions();
        }

        private bool CheckTextHeight(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null)
            {
                currValue = dsDimensionStyleTextOptions.Height;
                Logger.Log(String.Format("Annotation Validation --> Text Height : {0}", currValue), true);
                // Example: a height of 0.18 passes with "0.18" or "0.180", which parse to the same
                // double, but fails if the stored height is 0.1800001. Exact equality allows no
                // tolerance.
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckTextStyle(string currectValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null)
            {
                // Validate trims the answer, so a style name with outer spaces in the drawing
                // cannot match.
                currValue = dsDimensionStyleTextOptions.Style;
                Logger.Log("Annotation Validation --> Text Style : " + currValue, true);
                // Style names are compared with ordinal, case-sensitive equality.
                result = (string.Equals(currectValue, currValue));
            }
            return result;
        }

        /// <summary>
        /// Only named colors can pass. A color that is not named leaves the result false, whatever
        /// the expected value is.
        /// </summary>
        private bool CheckTextColor(string currectValue, string customData)
        {
            bool result = false;
            Color currValue = null;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null){
                dsNamedColor_e keyColor;

                currValue = dsDimensionStyleTextOptions.Color;
                
                // A color that is not named makes the method return false without writing a color
                // line to the log.
                if (currValue.IsNamedColor())
                {
                    // Example: if GetNamedColor returns the member with integer 1, answer "1"
                    // passes. Writing the member's name instead makes int.Parse throw.
                    keyColor = currValue.GetNamedColor();
                    int actualValue = (int)keyColor;
                    Logger.Log("Annotation Validation --> Text Color : " + keyColor.ToString(), true);
                    // The expected answer is the integer value of a dsNamedColor_e member, not its
                    // name.
                    result = int.Parse(currectValue) == actualValue;
                }
            }


            return result;
        }

        private bool CheckTextFillColor(string currectValue, string customData)
        {
            bool result = false;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null)
            {
                // FillColor is read as a named color without first checking IsNamedColor.
                dsNamedColor_e keyColor = dsDimensionStyleTextOptions.FillColor.GetNamedColor();
                int actualValue = (int)keyColor;
                Logger.Log("Annotation Validation --> Text Fill Color : " + keyColor.ToString(), true);
                // Same integer answer format as the text color. A non-numeric answer throws
                // FormatException.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        private bool CheckTextFractionalScale(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null)
            {
                currValue = dsDimensionStyleTextOptions.FractionalScale;
                Logger.Log(String.Format("Annotation Validation --> Text Fractional Scale : {0}", currValue), true);
                // FractionalScale uses the same culture-dependent parse and exact equality as the
                // height check.
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckTextFrameDimension(string currectValue, string customData)
        {
            bool result = false;
            bool currValue = false;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null) {
                currValue = dsDimensionStyleTextOptions.FrameDimensionText;
                Logger.Log(String.Format("Annotation Validation -->  Frame Dimension Text : {0}" ,currValue ), true);
                // The frame flag is compared as "True" or "False", ignoring case.
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }

            return result;
        }

        private bool CheckTextHorizontalPosition(string currectValue, string customData)
        {
            bool result = false;
            dsDimensionTextHorizontalPosition_e currValue = dsDimensionTextHorizontalPosition_e.dsDimensionTextHorizontalPosition_Centered;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null) {
                // The log prints the member name, but the answer must be its integer, so the
                // logged text cannot be copied in as the answer.
                currValue = dsDimensionStyleTextOptions.HorizontalPosition;
                int actualValue = (int)currValue;
                Logger.Log("Annotation Validation --> Text Horizontal Position : " + currValue.ToString(), true);
                result = (int.Parse(currectValue) == actualValue);
            }
           
            return result;
        }

        private bool CheckTextVerticalPosition(string currectValue, string customData)
        {
            bool result = false;
            dsDimensionTextVerticalPosition_e currValue = dsDimensionTextVerticalPosition_e.dsDimensionTextVerticalPosition_Centered;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null) {
                currValue = dsDimensionStyleTextOptions.VerticalPosition;
                Logger.Log(String.Format("Annotation Validation --> Text Vertical Position : {0}" , currValue), true);
                int actualValue = (int)currValue;
                // Vertical position is graded by enum integer, so the answer must be a number
                // string.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        private bool CheckTextOffset(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null)
            {
                currValue = dsDimensionStyleTextOptions.OffsetFromDimensionLines;
                Logger.Log(String.Format("Annotation Validation --> Text Offset : {0} " ,currValue), true);
                // The offset uses exact double equality after a culture-dependent parse.
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckTextAlignment(string currectValue, string customData)
        {
            bool result = false;
            dsDimensionTextAlignment_e currValue = dsDimensionTextAlignment_e.dsDimensionTextAlignment_UseISOStandard;

            GetTextOps(customData);
            if (dsDimensionStyleTextOptions != null) {
                // Example: if Alignment's integer is 2, answer "2" passes. The value assigned at
                // the declaration is overwritten before the comparison.
                currValue = dsDimensionStyleTextOptions.Alignment;
                int actualValue = (int)currValue;
                Logger.Log("Annotation Validation --> Text Alignment : " + currValue.ToString(), true);
                // Alignment is graded by enum integer, and int.Parse throws on non-numeric
                // answers.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        /// <summary>
        /// Loads the angular options from the tagged rotated dimension or the active style. None of
        /// the dispatchers in Validate call these angular checks.
        /// </summary>
        private void GetAngularDimensionOps(string customData)
        {
            // Same lookup as the other loaders: a tagged search for rotated dimensions that takes
            // the first hit, or the active style when customData is null.
            if (customData != null)
            {
                object obj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                if (objList == null || objList.Length == 0)
                    return;

                obj = objList[0];

                if (obj != null)
                    GetAngularDimensionOpsOnObj(obj);
            }
            else
                GetGeneralAngularDimensionOps();

            if (dsDimensionStyleAngularDimensionOptions == null)
                Logger.Log("Annotation Validation --> Angular Dimension Object is NULL", true);
        }

        private void GetGeneralAngularDimensionOps()
        {
            dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
            // Reads the angular options from the active style and replaces dimStyle.
            dsDimensionStyleAngularDimensionOptions = dimStyle.GetDimensionStyleAngularDimensionOptions();
        }

        private void GetAngularDimensionOpsOnObj(object TartgetObj)
        {
            DimensionStyleUserData dimStUData;
            RotatedDimension dimObj = (RotatedDimension)TartgetObj; 
            dimGenObj = dimObj.GetGeneralDimension();
            dimStUData = dimGenObj.GetDimensionStyleUserData();
            // On the tagged path, angular options come from the dimension's style user data.
            dsDimensionStyleAngularDimensionOptions = dimStUData.GetDimensionStyleAngularDimensionOptions();
        }

        private bool CheckAngularDimArcLenSym(string currectValue, string customData)
        {
            bool result = false;
            dsArcLengthSymbols_e currValue = dsArcLengthSymbols_e.dsArcLengthSymbols_BeforeDimText;

            GetAngularDimensionOps(customData);
            if (dsDimensionStyleAngularDimensionOptions != null) {
                currValue = dsDimensionStyleAngularDimensionOptions.ArcLengthSymbols;
                int actualValue = (int)currValue;
                Logger.Log("Annotation Validation --> Arc Length Symbols : " + currValue.ToString(), true);
                // Arc length symbols are graded by enum integer.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        /// <summary>
        /// The linear format check takes an enum member name, but this one takes the integer value
        /// of dsDimensionStyleAngleFormat_e as its answer.
        /// </summary>
        private bool CheckAngularDimFormat(string currectValue, string customData) {
            bool result = false;
            dsDimensionStyleAngleFormat_e currValue = default(dsDimensionStyleAngleFormat_e);
            
            GetAngularDimensionOps(customData);
            if (dsDimensionStyleAngularDimensionOptions != null) {
                currValue = dsDimensionStyleAngularDimensionOptions.Format;
                int actualValue = (int)currValue;
                Logger.Log(String.Format("Annotation Validation --> Angular Dimension Format : {0}" ,currValue), true);
                // int.Parse throws on a member name here, so an answer written in the linear
                // format style does not work for this check.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        private bool CheckAngularDimHideLeadingZeroes(string currectValue, string customData){
            bool result = false;
            bool currValue;

            GetAngularDimensionOps(customData);
            if (dsDimensionStyleAngularDimensionOptions != null)
            {
                currValue = dsDimensionStyleAngularDimensionOptions.HideLeadingZeroes;
                Logger.Log(String.Format("Annotation Validation --> Angular Dimesion Hide Leading Zeroes : {0}", currValue), true);
                // The angular zero-suppression flags are compared as bool text, ignoring case.
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        /// <summary>
        /// Same bool-text rule as the angular leading-zeroes flag.
        /// </summary>
        private bool CheckAngularDimHideTrailingZeroes(string currectValue, string customData)
        {
            bool result = false;
            bool currValue;

            GetAngularDimensionOps(customData);
            if (dsDimensionStyleAngularDimensionOptions != null)
            {
                currValue = dsDimensionStyleAngularDimensionOptions.HideTrailingZeroes;
                Logger.Log(String.Format("Annotation Validation --> Angular Dimesion Hide Trailing Zeroes : {0}", currValue), true);
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        private bool CheckAngularDimPrecision(string currectValue, string customData)
        {
            bool result = false;
            dsUnitPrecision_e currValue = dsUnitPrecision_e.dsUnitPrecision_0;

            GetAngularDimensionOps(customData);
            if (dsDimensionStyleAngularDimensionOptions != null) {
                currValue = dsDimensionStyleAngularDimensionOptions.Precision;
                Logger.Log("Annotation Validation --> Angular Dimension Precision : " + currValue.ToString(), true);
                int actualValue = (int)currValue;
                // Angular precision is graded by the integer of dsUnitPrecision_e.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        /// <summary>
        /// Loads the radial and diameter options from the tagged rotated dimension or the active
        /// style.
        /// </summary>
        private void GetRadialDiameterDimensionOps(string customData)
        {
            // Same lookup pattern as the angular loader, filling
            // dsDimensionStyleRadialDiameterDimensionOptions.
            if (customData != null)
            {
                object obj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                if (objList == null || objList.Length == 0)
                    return;

                obj = objList[0];

                if (obj != null)
                    GetRadialDiameterDimensionOpsOnObj(obj);
            }
            else
                GetGeneralRadialDiameterDimensionOps();

            if (dsDimensionStyleRadialDiameterDimensionOptions == null)
                Logger.Log("Annotation Validation --> Radial Diameter Dimension Object is NULL", true);
        }

        private void GetGeneralRadialDiameterDimensionOps()
        {
            dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
            dsDimensionStyleRadialDiameterDimensionOptions = dimStyle.GetDimensionStyleRadialDiameterDimensionOptions();
        }

        private void GetRadialDiameterDimensionOpsOnObj(object TartgetObj)
        {
            DimensionStyleUserData dimStUData; 
            RotatedDimension dimObj = (RotatedDimension)TartgetObj; 
            dimGenObj = dimObj.GetGeneralDimension();
            dimStUData = dimGenObj.GetDimensionStyleUserData();
            // On the tagged path, radial and diameter options come from the dimension's style user
            // data.
            dsDimensionStyleRadialDiameterDimensionOptions = dimStUData.GetDimensionStyleRadialDiameterDimensionOptions(); ;
        }

        private bool CheckRadialDiaRadiusDimension(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetRadialDiameterDimensionOps(customData);
            if (dsDimensionStyleRadialDiameterDimensionOptions != null)
            {
                // RadiusDimensionJogAngle is compared with exact double equality after a
                // culture-dependent parse. The answer must equal the stored angle exactly, in the
                // units the API returns.
                currValue = dsDimensionStyleRadialDiameterDimensionOptions.RadiusDimensionJogAngle;
                Logger.Log(String.Format("Annotation Validation --> Dimesion Jog Angle Radius : {0}", currValue), true);
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckRadialDiaCenterMarkDisplay(string currectValue, string customData)
        {
            bool result = false;
            dsDimensionCenterMarkDisplay_e currValue = default(dsDimensionCenterMarkDisplay_e);
            double wordValue;

            GetRadialDiameterDimensionOps(customData);
            if (dsDimensionStyleRadialDiameterDimensionOptions != null) {
                // Only the center mark display type is graded. The size returned in wordValue is
                // ignored.
                dsDimensionStyleRadialDiameterDimensionOptions.GetCenterMarkDisplay(out currValue, out wordValue);
                Logger.Log("Annotation Validation --> Center Mark Display :" + currValue.ToString(), true);
                int actualValue = (int)currValue;
                // Example: if the display type's integer is 1, answer "1" passes whatever the
                // center mark size is.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }
    
        /// <summary>
        /// Loads the line options from the tagged dimension or the active style. None of the
        /// dispatchers in Validate call these line checks.
        /// </summary>
        private void GetDimensionStyleLineOps(string customData)
        {
            // Same lookup pattern as the other loaders, filling dsDimensionStyleLineOptions.
            if (customData != null)
            {
                object obj = null;
                dsObjectType_e ExpectedObjType;
                object[] objList;

                ExpectedObjType = dsObjectType_e.dsRotatedDimensionType;
                objList = GetObjByCstmData(ExpectedObjType, customData);
                if (objList == null || objList.Length == 0)
                    return;

                obj = objList[0];

                if (obj != null)
                    GetDimensionStyleLineOpsOnObj(obj);
            }
            else
                GetGeneralDimensionStyleLineOps();

            if (dsDimensionStyleLineOptions == null)
                Logger.Log("Annotation Validation --> Line Options Object is NULL", true);
        }

        private void GetGeneralDimensionStyleLineOps()
        {
            dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
            dsDimensionStyleLineOptions = dimStyle.GetDimensionStyleLineOptions();
        }

        private void GetDimensionStyleLineOpsOnObj(object TartgetObj)
        {
            DimensionStyleUserData dimStUData;
            RotatedDimension dimObj = (RotatedDimension)TartgetObj; 
            dimGenObj = dimObj.GetGeneralDimension();
            dimStUData = dimGenObj.GetDimensionStyleUserData();
            // On the tagged path, line options come from the dimension's style user data.
            dsDimensionStyleLineOptions = dimStUData.GetDimensionStyleLineOptions();
        }

        private bool CheckLineOpsColor(string currectValue, string customData)
        {
            bool result = false;
            Color currValue = null;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null)
            {
                currValue = dsDimensionStyleLineOptions.DimensionLineColor;
                // As with text color, only named colors can pass.
                if (currValue.IsNamedColor())
                {
                    dsNamedColor_e keyColor = currValue.GetNamedColor();
                    // The log shows the color name, but the answer must be its integer.
                    Logger.Log(String.Format("Annotation Validation --> Dimension Line Color : {0}", keyColor), true);
                    int actualValue = (int)keyColor;
                    result = int.Parse(currectValue) == actualValue;
                }
            }
            return result;
        }

        private bool CheckLineOpsDimensionLineDistancePastStartArrow(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null)
            {
                currValue = dsDimensionStyleLineOptions.DimensionLineDistancePastStartArrow;
                Logger.Log(String.Format("Annotation Validation --> Dimension Line Distance Past Start Arrow : {0}", currValue), true);
                // The distance uses exact double equality after a culture-dependent parse.
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckLineOpsLineWeight(string currectValue, string customData)
        {
            bool result = false;
            dsLineWeight_e currValue = dsLineWeight_e.dsLnWt_000;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) { 
                currValue = dsDimensionStyleLineOptions.DimensionLineLineWeight;
                Logger.Log("Annotation Validation --> Dimension Line Line Weight : " + currValue.ToString(), true);
                int actualValue = (int)currValue;
                // Line weight is graded by the integer of dsLineWeight_e.
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        private bool CheckLineOpsOffset(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null)
            {
                currValue = dsDimensionStyleLineOptions.DimensionLineOffset;
                Logger.Log(String.Format("Annotation Validation --> Dimension Line Offset : {0}", currValue), true);
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckLineOpsStyle(string currectValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) { 
                currValue = dsDimensionStyleLineOptions.DimensionLineStyle;
                Logger.Log("Annotation Validation --> Dimension Line Style : " + currValue, true);
                // Line type names are compared ordinally and case-sensitively.
                result = (string.Equals(currectValue, currValue));
            }
            return result;
        }

        private bool CheckLineOpsExLine1Style(string currectValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) {
                currValue = dsDimensionStyleLineOptions.ExtensionLine1Style;
                Logger.Log("Annotation Validation --> Extension Line1 Style : " + currValue, true);
                result = (string.Equals(currectValue, currValue));
            }
            return result;
        }

        private bool CheckLineOpsExLine2Style(string currectValue, string customData)
        {
            bool result = false;
            string currValue = "";

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) {
                currValue = dsDimensionStyleLineOptions.ExtensionLine2Style;
                Logger.Log("Annotation Validation --> Extension Line2 Style : " + currValue, true);
                result = (string.Equals(currectValue, currValue));
            }
            return result;
        }

        private bool CheckLineOpsExLineColor(string currectValue, string customData)
        {
            bool result = false;
            Color currValue = null;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null)
            {
                // Only named colors can pass, and the answer is the named color's integer.
                currValue = dsDimensionStyleLineOptions.ExtensionLineColor;
                if (currValue.IsNamedColor())
                {
                    dsNamedColor_e keyColor = currValue.GetNamedColor();
                    Logger.Log("Annotation Validation --> Extension Line Color : " + keyColor.ToString(), true);
                    int actualValue = (int)keyColor;
                    result = int.Parse(currectValue) == actualValue;
                }
            }
            return result;
        }

        private bool CheckLineOpsExtensionLineDistancePastDimensionLines(string currectValue,  string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null)
            {
                // Exact double comparison, as for the other distances.
                currValue = dsDimensionStyleLineOptions.ExtensionLineDistancePastDimensionLines;
                Logger.Log(String.Format("Annotation Validation --> Extension Line Distance Past Dimension Lines : {0}", currValue), true);
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckLineOpsExLineWeight(string currectValue, string customData)
        {
            bool result = false;
            dsLineWeight_e currValue = dsLineWeight_e.dsLnWt_000;

            GetDimensionStyleLineOps(customData);
            if(dsDimensionStyleLineOptions!=null){
                // Extension line weight is graded by the integer of dsLineWeight_e, parsed with
                // int.Parse.
                currValue = dsDimensionStyleLineOptions.ExtensionLineLineWeight;
                Logger.Log("Annotation Validation --> Extension Line LineWeight : " + currValue.ToString(), true);
                int actualValue = (int)currValue;
                result = (int.Parse(currectValue) == actualValue);
            }
            return result;
        }

        private bool CheckLineOpsExLineOffset(string currectValue, string customData)
        {
            bool result = false;
            double currValue = 0f;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null)
            {
                // Extension line offset, compared as an exact double after a culture-dependent
                // parse.
                currValue = dsDimensionStyleLineOptions.ExtensionLineOffset;
                Logger.Log(String.Format("Annotation Validation --> Extension Line Offset : {0}", currValue), true);
                result = (Convert.ToDouble(currectValue) == currValue);
            }
            return result;
        }

        private bool CheckLineOpsHideDimensionLine1(string currectValue, string customData)
        {
            bool result = false;
            bool currValue = false;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null){ 
                currValue = dsDimensionStyleLineOptions.HideDimensionLine1;
                Logger.Log(String.Format("Annotation Validation --> Hide Dimension Line1 : {0}", currValue), true);
                // The hide flags are compared as bool text, ignoring case.
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        private bool CheckLineOpsHideDimensionLine2(string currectValue, string customData)
        {
            bool result = false;
            bool currValue = false;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) { 
                // Same bool-text rule, for the second dimension line.
                currValue = dsDimensionStyleLineOptions.HideDimensionLine2;
                Logger.Log(String.Format("Annotation Validation --> Hide Dimension Line2 : {0}",currValue), true);
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        private bool CheckLineOpsHideExLine1(string currectValue, string customData)
        {
            bool result = false;
            bool currValue = false;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) { 
                // The extension line hide flags follow the same bool-text rule.
                currValue = dsDimensionStyleLineOptions.HideExtensionLine1;
                Logger.Log(String.Format("Annotation Validation --> Hide Extension Line1 : {0}", currValue), true);
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        private bool CheckLineOpsHideExLine2(string currectValue, string customData)
        {
            bool result = false;
            bool currValue = false;

            GetDimensionStyleLineOps(customData);
            if (dsDimensionStyleLineOptions != null) { 
                currValue = dsDimensionStyleLineOptions.HideExtensionLine2;
                Logger.Log(String.Format("Annotation Validation --> Hide Extension Line2 : {0}", currValue), true);
                result = (string.Equals(currValue.ToString(), currectValue, StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        /// <summary>
        /// Clears the cached option objects and the note, so the next validation does not reuse
        /// them. linearDimensionOptions, dimStyle and dimGenObj are not cleared here.
        /// </summary>
        public override void CleanValidationVar()
        {
            // Releases the option objects kept from the last graded entry. The next successful
            // load overwrites each field anyway.
            dsDimensionStyleFitOptions=null;
            dsDimensionStyleTextOptions=null;
            dsDimensionStyleAngularDimensionOptions=null;
            dsDimensionStyleRadialDiameterDimensionOptions=null;
            dsDimensionStyleLineOptions=null;
            // dsNote is reset here as well, and GetNoteOps also clears it at the start of each
            // note lookup.
            dsNote=null;
        }
    }
}
