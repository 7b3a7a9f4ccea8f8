/*
 * Checks one property of a DraftSight note at a time against an expected value given as text.
 * Every check first calls GetNoteOps with a custom-data tag; that lookup goes through the
 * inherited GetObjByCstmData and leaves the note in the shared dsNote field, which the check then
 * reads straight away, since the next lookup replaces it. When no note is found, every check
 * returns false. Text properties compare case-sensitively, booleans and the background mask
 * compare their ToString text ignoring case, most enum properties compare as integers through
 * GetEnumInt, and numeric properties are parsed and compared for exact equality.
 */
using System;
using DraftSight.Interop.dsAutomation;

namespace DSExamCoreUI
{
    class Note_Validation : QuestionParent
    {
        /// <summary>
        /// Set by GetNoteOps: the note found by the last lookup, or null.
        /// </summary>
        Note dsNote;
        /// <summary>
        /// Private, so only code inside this class can create an instance; it stores the
        /// application and document in the inherited dsApp and dsDoc fields.
        /// </summary>
        private Note_Validation(Application App, Document Doc)
        {
            dsApp = App;
            dsDoc = Doc;
        }
        /// <summary>
        /// Finds the note tagged with customData and stores the first match in dsNote. If
        /// customData is null or nothing matches, dsNote is null.
        /// </summary>
        private void GetNoteOps(string customData)
        {
            object dsObj = null;
            // Cleared first so that a failed or skipped lookup never leaves the note from an
            // earlier call in place for the current check.
            dsNote = null;
            if (customData != null)
            {                
                dsObjectType_e objType = dsObjectType_e.dsNoteType;
                object[] validatnObj = GetObjByCstmData(objType, customData);
                // A null or empty result returns here with dsNote still null, which every caller
                // treats as no match.
                if (validatnObj == null || validatnObj.Length == 0)
                    return;
                // When several notes carry the same tag, only the first element returned is used.
                dsObj = validatnObj[0];
            }
            // dsObj stays null when customData is null, so the cast is skipped and dsNote stays
            // null.
            if (dsObj != null)
                dsNote = (Note)dsObj;
        }
        private bool CheckForNoteBackgroundBorderOffsetFactor(string matchValue, string customData)
        {
            double matchDbl;
            // If matchValue does not parse, TryParse leaves matchDbl at 0, so the check then
            // matches only a factor of exactly 0.
            bool parseStatus = double.TryParse(matchValue, out matchDbl);
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double value = dsNote.BackgroundBorderOffsetFactor;                
                // Exact comparison of doubles: "1.25" matches a stored 1.25 but not a value that
                // differs from it in its last bits.
                return (matchDbl == value);
            }
            return false;
        }
        private bool CheckForNoteBackgroundFillColor(string matchValue, string customData)
        {
            Color color = null;

            GetNoteOps(customData);
            if (dsNote != null)
            {
                color = dsNote.BackgroundFillColor;
                if (color.IsNamedColor())
                {
                    int val = (int)color.GetNamedColor();
                    int matchNum = int.Parse(matchValue);
                }
                else
                    return false;
            }

            return false;
        }
        private bool CheckForNoteBackgroundMask(string matchValue, string customData)
        {
            GetNoteOps(customData);
            if (dsNote != null)
            {
                dsMTextBackgroundMask_e value = dsNote.BackgroundMask;
                // Compares the enum's ToString text, which is the member name for a defined value,
                // with matchValue ignoring case, so here the expected value is a name, not the
                // integer used by the GetEnumInt checks.
                return (string.Equals(value.ToString(), matchValue, StringComparison.OrdinalIgnoreCase));
            }
            return false;
        }
        private bool CheckForNoteColor(string matchValue, string customData)
        {
            Color color = null;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                color = dsNote.Color;
                if (color.IsNamedColor())
                {
                    int val = (int)color.GetNamedColor();
                    int matchNum = int.Parse(matchValue);
                }
                else
                    return false;
            }

            return false;
        }
        private bool CheckForNoteDirection(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                var val = (int)dsNote.Direction;                
                // The note's direction is cast to int and compared with the integer GetEnumInt
                // returns for matchValue under dsNoteDirection_e.
                valMatch = (GetEnumInt(typeof(dsNoteDirection_e), matchValue) == val);
            }
            return valMatch;
        }
        private bool CheckForNoteErased(string matchValue, string customData)
        {
            bool valMatch = false;
            bool val = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = (bool)dsNote.Erased;
                // bool.ToString yields "True" or "False"; with the case-insensitive compare,
                // "true" and "TRUE" also match a note whose Erased is true, while "1" or "yes"
                // never match.
                valMatch = (string.Equals(val.ToString(), matchValue, StringComparison.OrdinalIgnoreCase));
            }
            return valMatch;
        }
        private bool CheckForNoteHandle(string matchValue, string customData)
        {
            bool valMatch = false;
            string val = "";
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.Handle;
                // string.Equals with two strings is ordinal, so matchValue must equal the handle
                // character for character, including case.
                valMatch = (string.Equals(matchValue, val));
            }
            return valMatch;
        }
        private bool CheckForNoteJustify(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                var val = (int)dsNote.Justify;
                valMatch = (GetEnumInt(typeof(dsNoteDirection_e), matchValue) == val);
            }
            return valMatch;
        }
        private bool CheckForNoteLayer(string matchValue, string customData)
        {
            bool valMatch = false;
            string val = "";
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.Layer;
                // Same ordinal, case-sensitive rule as the handle check: a layer named "Walls"
                // does not match "walls".
                valMatch = (string.Equals(matchValue, val));
            }
            return valMatch;
        }
        private bool CheckForNoteLineScale(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double val = dsNote.LineScale;
                double matchVal = 0.0;
                // TryParse follows the current culture and leaves matchVal at 0 when the text does
                // not parse, so unparseable text matches only a scale of exactly 0.
                double.TryParse(matchValue, out matchVal);
                valMatch = (val == matchVal);
            }
            return valMatch;
        }
        private bool CheckForNoteLineSpaceDistance(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double val = dsNote.LineSpaceDistance;
                double matchVal = 0.0;
                // Parsed and compared exactly like LineScale above; "2" matches a distance of 2.0.
                double.TryParse(matchValue, out matchVal);
                valMatch = (val == matchVal);
            }
            return valMatch;
        }
        private bool CheckForNoteLineSpaceFactor(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double val = dsNote.LineSpaceFactor;
                double matchVal = 0.0;
                // Exact equality again, so a factor of 1.0000001 does not match "1".
                double.TryParse(matchValue, out matchVal);
                valMatch = (val == matchVal);
            }
            return valMatch;
        }
        private bool CheckForNoteLineSpacingStyle(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                var val = (int)dsNote.LineSpacingStyle;
                // Integer comparison against GetEnumInt's value for matchValue under
                // dsNoteLineSpacingStyle_e.
                valMatch = (GetEnumInt(typeof(dsNoteLineSpacingStyle_e), matchValue) == val);
            }
            return valMatch;
        }
        private bool CheckForNoteLineStyle(string matchValue, string customData)
        {
            bool valMatch = false;
            string val = "";
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.LineStyle;
                // Case-sensitive ordinal match, as for the other text properties.
                valMatch = (string.Equals(matchValue, val));
            }
            return valMatch;
        }
        private bool CheckForNoteLineWeight(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                var val = (int)dsNote.LineWeight;
                // matchValue goes through GetEnumInt with dsLineWeight_e, and the integer result
                // is compared with the note's weight cast to int.
                valMatch = (GetEnumInt(typeof(dsLineWeight_e), matchValue) == val);
            }
            return valMatch;
        }
        private bool CheckForNotePrintStyle(string matchValue, string customData)
        {
            bool valMatch = false;
            string val = "";
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.PrintStyle;
                // Ordinal and case-sensitive; a null matchValue matches only a null print style.
                valMatch = (string.Equals(matchValue, val));
            }
            return valMatch;
        }       
        private bool CheckForNoteLineRotation(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double val = dsNote.Rotation;
                double matchVal = 0.0;
                // Exact equality with no angle wrapping: a rotation of 0 does not match "360".
                double.TryParse(matchValue, out matchVal);
                valMatch = (val == matchVal);
            }
            return valMatch;
        }
        private bool CheckForNoteText(string matchValue, string customData)
        {
            bool valMatch = false;
            string val = "";
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.Text;
                // The full text must match character for character, including case and whitespace.
                valMatch = (string.Equals(matchValue, val));
            }
            return valMatch;
        }
        private bool CheckForNoteTextHeight(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double val = dsNote.TextHeight;
                double matchVal = 0.0;
                // An expected "2.5" matches only a height of exactly 2.5; unparseable text acts as
                // 0.
                double.TryParse(matchValue, out matchVal);
                valMatch = (val == matchVal);
            }
            return valMatch;
        }
        private bool CheckForNoteTextStyle(string matchValue, string customData)
        {
            bool valMatch = false;
            string val = "";
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.TextStyle;
                // Ordinal and case-sensitive, as for Layer.
                valMatch = (string.Equals(matchValue, val));
            }
            return valMatch;
        }
        private bool CheckForNoteUseDrawingBackgroundColor(string matchValue, string customData)
        {
            bool valMatch = false;
            bool val = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.UseDrawingBackgroundColor;
                // Like Erased: compares "True" or "False" with matchValue ignoring case.
                valMatch = (string.Equals(val.ToString(), matchValue, StringComparison.OrdinalIgnoreCase));
            }
            return valMatch;
        }
        private bool CheckForNoteVisible(string matchValue, string customData)
        {
            bool valMatch = false;
            bool val = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                val = dsNote.Visible;
                // Same case-insensitive "True"/"False" comparison as the other boolean checks.
                valMatch = (string.Equals(val.ToString(), matchValue, StringComparison.OrdinalIgnoreCase));
            }
            return valMatch;
        }
        private bool CheckForNoteWidth(string matchValue, string customData)
        {
            bool valMatch = false;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                double val = dsNote.Width;
                double matchVal = 0.0;
                // Exact double comparison after a culture-dependent parse; text that fails to
                // parse gives 0.
                double.TryParse(matchValue, out matchVal);
                valMatch = (val == matchVal);
            }
            return valMatch;
        }
        private bool CheckForNotePosition(string matchValueX, string matchValueY, string matchValueZ, string customData)
        {
            bool valMatch = false;
            double valX = 0.0, valY = 0.0, valZ = 0.0;
            GetNoteOps(customData);
            if (dsNote != null)
            {
                // GetPosition fills all three coordinates through out parameters before any
                // comparison.
                dsNote.GetPosition(out valX, out valY, out valZ);
                double matchX = 0.0, matchY = 0.0, matchZ = 0.0;
                double.TryParse(matchValueX, out matchX);
                double.TryParse(matchValueY, out matchY);
                double.TryParse(matchValueZ, out matchZ);
                // All three coordinates must match exactly: expected ("10", "5", "0") matches a
                // note at (10, 5, 0), and a Z text that does not parse also becomes 0 and so
                // matches there too.
                valMatch = (valX == matchX && valY == matchY && valZ == matchZ);
            }
            return valMatch;
        }
        public override void Validate()
        {
        }

        public override void CleanValidationVar()
        {
        }
    }
}
