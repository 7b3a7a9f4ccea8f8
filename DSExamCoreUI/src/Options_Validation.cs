/*
 * Compares DraftSight application options and document command options with expected values taken
 * from a Validation's steps array. ApplicationOptionsSwitch and CommandOptionSwitch pick the
 * option kind from the steps and hand the option name and expected value to a typed check. Each
 * check turns the name into the matching option enum through the inherited GetEnumInt, reads the
 * current value from dsApp's application options or from dsDoc, logs it with Logger.Log, and then
 * compares. The numeric and boolean application checks return false when the expected text does
 * not parse; command checks also require the read to report success.
 */
using DraftSight.Interop.dsAutomation;
using System;

namespace DSExamCoreUI
{
    class Options_Validation : QuestionParent
    {
        /// <summary>
        /// Stores the application and document in the inherited dsApp and dsDoc fields; application
        /// checks read through dsApp, command checks through dsDoc.
        /// </summary>
        public Options_Validation(Application App, Document Doc) 
        {
            dsApp = App;
            dsDoc = Doc;
        }

        public override void Validate()
        {
        }

        public override void CleanValidationVar()
        {
        }

        public bool ApplicationOptionsSwitch(Validation validn)
        {
            bool valMatch = false;
            // FindIndex ignores case, so "API" or "Api" also mark the position; the steps after it
            // are read as kind, option name and expected value.
            int apiInd = Array.FindIndex(validn.steps, st => st.Equals("api", StringComparison.OrdinalIgnoreCase));
            // If no step is "api", FindIndex returns -1 and steps[0] is read as the kind. Example:
            // steps {"q1", "api", "GetApplicationOptionBool", "SomeOption", "true"} gives apiInd
            // 1, with the kind at 2, the name at 3 and the expected value at 4; for a recognized
            // kind, fewer than apiInd + 4 steps throws IndexOutOfRangeException.
            switch (validn.steps[apiInd + 1])
            {
                // The bare and the Get-prefixed kind names lead to the same check; the switch
                // matches exactly and case-sensitively, and an unknown kind leaves valMatch false.
                case "ApplicationOptionInt16":
                case "GetApplicationOptionInt16":
                    valMatch = CheckAppOptionInt16_e(validn.steps[apiInd + 2],validn.steps[apiInd + 3],validn.SpecObjAttribute);
                    break;
                case "ApplicationOptionInt32":
                case "GetApplicationOptionInt32":
                    valMatch = CheckAppOptionInt32_e(validn.steps[apiInd + 2], validn.steps[apiInd + 3], validn.SpecObjAttribute);
                    break;
                case "ApplicationOptionBool":
                case "GetApplicationOptionBool":
                    valMatch = CheckAppOptionBool_e(validn.steps[apiInd + 2], validn.steps[apiInd + 3], validn.SpecObjAttribute);
                    break;
                case "ApplicationOptionDouble":
                case "GetApplicationOptionDouble":
                    valMatch = CheckAppOptionDouble_e(validn.steps[apiInd + 2], validn.steps[apiInd + 3], validn.SpecObjAttribute);
                    break;
                case "ApplicationOptionString":
                case "GetApplicationOptionString":
                    valMatch = CheckAppOptionString_e(validn.steps[apiInd + 2], validn.steps[apiInd + 3], validn.SpecObjAttribute);
                    break;
            }
            return valMatch;
        }
        public bool CommandOptionSwitch(Validation validn)
        {
            bool valMatch = false;
            // Positions are fixed here rather than found from an "api" step: steps[1] is the kind,
            // steps[2] the option name and steps[3] the expected value, with the point kinds
            // taking X, Y and Z from steps[3] onward.
            switch (validn.steps[1])
            {
                case "CommandOptionBool":
                    valMatch = CheckCmdOptionBool_e(validn.steps[2], validn.steps[3], validn.SpecObjAttribute);
                    break;
                case "CommandOptionDouble":
                    valMatch = CheckCmdOptionDouble_e(validn.steps[2], validn.steps[3], validn.SpecObjAttribute);
                    break;
                case "CommandOptionInt8":
                    valMatch = CheckCmdOptionInt8_e(validn.steps[2], validn.steps[3], validn.SpecObjAttribute);
                    break;
                case "CommandOptionInt16":
                    valMatch = CheckCmdOptionInt16_e(validn.steps[2], validn.steps[3], validn.SpecObjAttribute);
                    break;
                case "CommandOptionInt32":
                    valMatch = CheckCmdOptionInt32_e(validn.steps[2], validn.steps[3], validn.SpecObjAttribute);
                    break;
                case "CommandOptionString":
                    valMatch = CheckCmdOptionString_e(validn.steps[2], validn.steps[3], validn.SpecObjAttribute);
                    break;
                case "CommandOptionPoint2D":
                    // Point2D needs five steps (indices 0 to 4) and Point3D six; a shorter array
                    // throws IndexOutOfRangeException.
                    valMatch = CheckCmdOptionPoint2D_e(validn.steps[2], validn.steps[3], validn.steps[4], validn.SpecObjAttribute);
                    break;
                case "CommandOptionPoint3D":
                    valMatch = CheckCmdOptionPoint3D_e(validn.steps[2], validn.steps[3], validn.steps[4], validn.steps[5],validn.SpecObjAttribute);
                    break;
            }
            return valMatch;
        }
        private bool CheckAppOptionInt16_e(string matchType, string matchValue, string customData)
        {
            // Each application check fetches the options object again rather than keeping one.
            DraftSight.Interop.dsAutomation.ApplicationOptions appOptions = dsApp.GetApplicationOptions();
            dsApplicationOptionInt16_e dsMatchType = (dsApplicationOptionInt16_e)GetEnumInt(typeof(dsApplicationOptionInt16_e), matchType);

            int iValue;
            appOptions.GetApplicationOptionInt16(dsMatchType, out iValue);

            int matchIV;
            // A non-numeric or out-of-int-range expected value fails TryParse, and the check
            // returns false whatever the option holds.
            bool parseStatus = int.TryParse(matchValue, out matchIV);
            // Logged before the comparison, so the actual value is recorded whether or not it
            // matches.
            Logger.Log($"AppOps Validation --> AppOpp Int16 {dsMatchType} value: {iValue}", true);
            if (parseStatus && iValue == matchIV)
            {
                return true;
            }

            return false;
        }
        private bool CheckAppOptionInt32_e(string matchType, string matchValue, string customData)
        {
            DraftSight.Interop.dsAutomation.ApplicationOptions appOptions = dsApp.GetApplicationOptions();
            dsApplicationOptionInt32_e dsMatchType = (dsApplicationOptionInt32_e)GetEnumInt(typeof(dsApplicationOptionInt32_e), matchType);

            int iValue;
            appOptions.GetApplicationOptionInt32(dsMatchType, out iValue);

            int matchIV;
            // Same flow as the Int16 check: "42" parses to 42 and matches only when the option
            // reads 42.
            bool parseStatus = int.TryParse(matchValue, out matchIV);
            Logger.Log($"AppOps Validation --> AppOpp Int32 {dsMatchType} value: {iValue}", true);
            if (parseStatus && iValue == matchIV)
            {
                return true;
            }

            return false;
        }
        private bool CheckAppOptionBool_e(string matchType, string matchValue, string customData)
        {
            DraftSight.Interop.dsAutomation.ApplicationOptions appOptions = dsApp.GetApplicationOptions();
            dsApplicationOptionBool_e dsMatchType = (dsApplicationOptionBool_e)GetEnumInt(typeof(dsApplicationOptionBool_e), matchType);

            bool bValue;
            appOptions.GetApplicationOptionBool(dsMatchType, out bValue);

            bool matchBV;
            // bool.TryParse ignores case, so "true" and "True" both parse, while "1" fails and
            // makes the check false.
            bool parseStatus = bool.TryParse(matchValue, out matchBV);
            Logger.Log($"AppOps Validation --> AppOpp Bool {dsMatchType} value: {bValue}", true);
            if (parseStatus && bValue == matchBV)
            {
                return true;
            }

            return false;
        }
        private bool CheckAppOptionDouble_e(string matchType, string matchValue, string customData)
        {
            DraftSight.Interop.dsAutomation.ApplicationOptions appOptions = dsApp.GetApplicationOptions();
            dsApplicationOptionDouble_e dsMatchType = (dsApplicationOptionDouble_e)GetEnumInt(typeof(dsApplicationOptionDouble_e), matchType);
            double dValue;
            appOptions.GetApplicationOptionDouble(dsMatchType, out dValue);

            double matchIV;
            // Parsed with the current culture and compared exactly; "0.5" matches only a stored
            // 0.5.
            bool parseStatus = double.TryParse(matchValue, out matchIV);
            Logger.Log($"AppOps Validation --> AppOpp Double {dsMatchType} value: {dValue}", true);
            if (parseStatus && dValue == matchIV)
            {
                return true;
            }

            return false;
        }
        private bool CheckAppOptionString_e(string matchType, string matchValue, string customData)
        {
            DraftSight.Interop.dsAutomation.ApplicationOptions appOptions = dsApp.GetApplicationOptions();
            dsApplicationOptionString_e dsMatchType = (dsApplicationOptionString_e)GetEnumInt(typeof(dsApplicationOptionString_e), matchType);
            string sValue;
            // The string read here is compared as-is; a null from the options equals only a null
            // expected value.
            appOptions.GetApplicationOptionString(dsMatchType, out sValue);
            Logger.Log($"AppOps Validation --> AppOpp String {dsMatchType} value: {sValue}", true);
            // No parsing: == is an ordinal, case-sensitive comparison, so the expected text must
            // equal the option text exactly.
            if (sValue == matchValue)
            {
                return true;
            }

            return false;
        }


        private bool CheckCmdOptionBool_e(string matchType, string matchValue, string customData)
        {
            bool valMatch = false;
            // Unlike the application checks, command checks read from dsDoc and receive a result
            // code alongside the value.
            dsCommandOptionBool_e dsMatchType = (dsCommandOptionBool_e)GetEnumInt(typeof(dsCommandOptionBool_e), matchType);

            bool value;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionBool(dsMatchType, out value, out result);
            Logger.Log($"AppOps Validation --> CmdOpp Bool {dsMatchType} value: {value}", true);
            // && short-circuits, so Convert.ToBoolean runs only after a successful read; it
            // accepts "True" or "False" in any case, throws FormatException for other text, and
            // converts a null expected value to false.
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToBoolean(matchValue) == value)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionDouble_e(string matchType, string matchValue, string customData)
        {
            bool valMatch = false;
            dsCommandOptionDouble_e dsMatchType = (dsCommandOptionDouble_e)GetEnumInt(typeof(dsCommandOptionDouble_e), matchType);

            double value;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionDouble(dsMatchType, out value, out result);
            Logger.Log($"AppOps Validation --> CmdOpp Double {dsMatchType} value: {value}", true);
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToDouble(matchValue) == value)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionInt16_e(string matchType, string matchValue, string customData)
        {
            bool valMatch = false;
            dsCommandOptionInt16_e dsMatchType = (dsCommandOptionInt16_e)GetEnumInt(typeof(dsCommandOptionInt16_e), matchType);

            int value;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionInt16(dsMatchType, out value, out result);
            Logger.Log($"AppOps Validation --> CmdOpp Int16 {dsMatchType} value: {value}", true);
            // Convert.ToInt16 limits the expected value to -32768..32767; "40000" throws
            // OverflowException instead of failing the match.
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToInt16(matchValue) == value)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionInt32_e(string matchType, string matchValue, string customData)
        {
            bool valMatch = false;
            dsCommandOptionInt32_e dsMatchType = (dsCommandOptionInt32_e)GetEnumInt(typeof(dsCommandOptionInt32_e), matchType);

            Int32 value;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionInt32(dsMatchType, out value, out result);
            Logger.Log($"AppOps Validation --> CmdOpp Int32 {dsMatchType} value: {value}", true);
            // Convert.ToInt32 throws FormatException on text such as "abc"; nothing here catches
            // it.
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToInt32(matchValue) == value)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionInt8_e(string matchType, string matchValue, string customData)
        {
            bool valMatch = false;
            dsCommandOptionInt8_e dsMatchType = (dsCommandOptionInt8_e)GetEnumInt(typeof(dsCommandOptionInt8_e), matchType);

            int value;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionInt8(dsMatchType, out value, out result);
            Logger.Log($"AppOps Validation --> CmdOpp Int8 {dsMatchType} value: {value}", true);
            // The Int8 expected value goes through Convert.ToInt16, so "200" converts without
            // error and is compared with the int read from the option.
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToInt16(matchValue) == value)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionString_e(string matchType, string matchValue, string customData)
        {
            bool valMatch = false;
            dsCommandOptionString_e dsMatchType = (dsCommandOptionString_e)GetEnumInt(typeof(dsCommandOptionString_e), matchType);
            string value;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionString(dsMatchType, out value, out result);
            Logger.Log($"AppOps Validation --> CmdOpp String {dsMatchType} value: {value}", true);
            // Ordinal, case-sensitive comparison, checked only when the read succeeded.
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && matchValue == value)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionPoint2D_e(string matchType, string matchValueX, string matchValueY, string customData)
        {
            bool valMatch = false;
            dsCommandOptionPoint2d_e dsMatchType = (dsCommandOptionPoint2d_e)GetEnumInt(typeof(dsCommandOptionPoint2d_e), matchType);
            double valueX, valueY;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionPoint2D(dsMatchType, out valueX, out valueY, out result);
            Logger.Log($"AppOps Validation --> AppOpp Point2D {dsMatchType} value: X {valueX} Y {valueY}", true);
            // Both coordinates must match exactly: expected "1" and "2" match a point (1, 2) but
            // not (1, 2.0001).
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToDouble(matchValueX) == valueX && Convert.ToDouble(matchValueY) == valueY)
            {
                valMatch = true;
            }
            return valMatch;
        }
        private bool CheckCmdOptionPoint3D_e(string matchType, string matchValueX, string matchValueY, string matchValueZ, string customData)
        {
            bool valMatch = false;
            dsCommandOptionPoint3d_e dsMatchType = (dsCommandOptionPoint3d_e)GetEnumInt(typeof(dsCommandOptionPoint3d_e), matchType);
            double valueX, valueY, valueZ;
            dsGetCommandOptionResult_e result;
            dsDoc.GetCommandOptionPoint3D(dsMatchType, out valueX, out valueY, out valueZ, out result);
            Logger.Log($"AppOps Validation --> CmdOpp Point3D {dsMatchType} value: X {valueX} Y {valueY} Z {valueZ}", true);
            if (result == dsGetCommandOptionResult_e.dsGetCommandOptionResult_Success && Convert.ToDouble(matchValueX) == valueX && Convert.ToDouble(matchValueY) == valueY && Convert.ToDouble(matchValueZ) == valueZ)
            {
                valMatch = true;
            }
            return valMatch;
        }
    }
}
