/*
 * Grades print-configuration exam answers in DraftSight. Validate walks the question's validation
 * entries. In each entry, the first step names a check and the remaining steps carry the expected
 * value. A checkcfgfile step loads a print configuration XML into printConfigNode, and the
 * printer, paper, orientation, range, scale and offset checks then read child nodes of that shared
 * node. Each result is stored in checkCorrectAnswer by validation position and copied onto the
 * response item with the matching SubPartID. Active-config checks read config.map from the print
 * settings folder instead, and a pre-validation step confirms that exam custom data still exists
 * on the drawing's sheets.
 */
using DraftSight.Interop.dsAutomation;
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace DSExamCoreUI
{
    /// <summary>
    /// Validator for the print configuration category; its checks compare the expected values with
    /// what is stored in the user's print configuration files.
    /// </summary>
    class Question4_Validation : QuestionParent
    {
        MathUtility dsMathUtility;
        /// <summary>
        /// Tolerance for the scale comparison and for offsets once they are converted to
        /// millimetres.
        /// </summary>
        const double diffConstant = 0.001;
        PrintManager printManager;
        /// <summary>
        /// Root PrintConfiguration element of the last loaded config file. GetPrintConfig sets it,
        /// the printer, paper, orientation, range, scale and offset checks read it, and
        /// CleanValidationVar clears it. Those checks assume it is non-null.
        /// </summary>
        XmlNode printConfigNode;
        DrawingSupportFiles dsDrawingSupportFiles;

        public Question4_Validation(Application app, SplitJSON splitJson)
        {
            dsApp = app;
            splitJsonObj = splitJson;
            dsMathUtility = dsApp.GetMathUtility();
            printManager = dsApp.GetPrintManager();
        }
        public override void Validate()
        {
            Logger.Log("----------------Print Configuration Validation ------------");
            ResponseValidation[] responseValidationArray = splitJsonObj.Response.ResponseValidationList;
            // Entries start false, so an unrecognised check name, or a step list lacking its
            // expected value, records an incorrect result.
            checkCorrectAnswer = new bool[responseValidationArray.Length];

            // The results array is sized from the response list but indexed by validation
            // position, so both lists must be the same length.
            for (int validnCount = 0; validnCount < splitJsonObj.SplitQuestion.Validation.Length; validnCount++)
            {
                Validation validn = splitJsonObj.SplitQuestion.Validation[validnCount];

                // A validation with no steps is skipped entirely, leaving its response item's
                // IsCorrect untouched.
                if (validn.steps == null || validn.steps.Length == 0)
                {
                    continue;
                }

                int stepIndex = 0;
                // Check names match case-insensitively and ignore surrounding whitespace, so "
                // Orientation " becomes "orientation".
                var validationType = validn.steps[stepIndex].ToLower().Trim();
                switch (validationType)
                {

                    case "checkcfgfile":
                        // Filename is looked up among the steps after the check name.
                        string filename = GetValueByAttrName(validn.steps.Skip(1).ToArray(), "Filename");
                        string sheetname = GetValueByAttrName(validn.steps.Skip(1).ToArray(), "Sheetname");
                        // Loading the config here fills printConfigNode, so this step must come
                        // before the other print checks in the validation list.
                        bool printFileExists = GetPrintConfig(filename);
                        checkCorrectAnswer[validnCount] = printFileExists;

                        // When the file is missing, Validate returns at once: later validations
                        // are not evaluated and their response items are not updated.
                        if (printFileExists == false)
                        {
                            Logger.Log("PrintConfig Validation: Print config File Not Found", isEncrypted: true);
                            Logger.Log("---------------------------------------------------------------");
                            return;
                        }
                        break;

                    case "printername":
                        if (validn.steps.Length > 1)
                        {
                            checkCorrectAnswer[validnCount] = CheckPrinter(validn.steps[1]);
                        }
                        break;

                    case "paper size":
                        if (validn.steps.Length > 1)
                        {
                            checkCorrectAnswer[validnCount] = CheckPaperSize(validn.steps[1]);
                        }
                        break;

                    case "orientation":
                        if (validn.steps.Length > 1)
                        {
                            checkCorrectAnswer[validnCount] = CheckOrientation(validn.steps[1]);
                        }
                        break;
                    case "range":
                        if (validn.steps.Length > 1)
                        {
                            checkCorrectAnswer[validnCount] = CheckRange(validn.steps[1]);
                        }
                        break;
                    case "scale":
                        if (validn.steps.Length > 1)
                        {
                            checkCorrectAnswer[validnCount] = CheckScale(validn.steps[1]);
                        }
                        break;
                    case "offset":
                        // Offset needs at least two values after the check name, one for X and one
                        // for Y.
                        if (validn.steps.Length > 2)
                        {
                            checkCorrectAnswer[validnCount] = CheckOffset(validn.steps.Skip(1).ToArray());
                        }
                        break;

                    case "activecfg":
                        if (validn.steps.Length > 1)
                        {
                            // Here the sheet name is looked up in the full step list, including
                            // the check name.
                            string sheetName = GetValueByAttrName(validn.steps, "sheetname");
                            checkCorrectAnswer[validnCount] = CheckActiveCFG(validn.steps[1], sheetName);
                        }
                        break;
                    default:
                        break;
                }

                // The response item is matched by a SubPartID equal to the validation id.
                var responseValid = Array.Find(responseValidationArray, (respValidnItem) =>
                {
                    return respValidnItem.SubPartID == validn.id;
                });

                responseValid.IsCorrect = checkCorrectAnswer[validnCount];
            }
        }


        /// <summary>
        /// Compares the Printer node's Name attribute with the answer, ignoring case.
        /// </summary>
        public bool CheckPrinter(string answer)
        {
            var printerNode = printConfigNode.SelectSingleNode("Printer");
            string printerName = printerNode.Attributes["Name"]?.Value;
            Logger.Log("Printer Check: Printer Name : " + printerName.ToLowerInvariant() + " ", isEncrypted: true);
            if (printerName.ToLowerInvariant() == answer.ToLowerInvariant())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Compares the Paper node's Name attribute with the answer, ignoring case.
        /// </summary>
        public bool CheckPaperSize(string answer)
        {
            var paperNode = printConfigNode.SelectSingleNode("Paper");
            string paperType = paperNode.Attributes["Name"]?.Value;
            Logger.Log("Paper Check: Paper Size : " + paperType.ToLowerInvariant(), isEncrypted: true);
            if (paperType.ToLowerInvariant() == answer.ToLowerInvariant())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Derives the orientation from the Rotation attribute and the paper's proportions. When
        /// Height is at most Width, Rotation 1 means Portrait and any other value means Landscape;
        /// when Height exceeds Width the meanings swap. For example, Width 297, Height 210 and
        /// Rotation 1 give Portrait.
        /// </summary>
        public bool CheckOrientation(string answer)
        {
            var orientationNode = printConfigNode.SelectSingleNode("Orientation");
            var paperNode = printConfigNode.SelectSingleNode("Paper");
            string rotation = orientationNode.Attributes["Rotation"]?.Value;
            string paperHeight = paperNode.Attributes["Height"]?.Value;
            string paperWidth = paperNode.Attributes["Width"]?.Value;
            string orientationVal = null;

            // int.Parse and double.Parse throw on missing or non-numeric attributes instead of
            // returning false.
            int rotationVal = int.Parse(rotation);
            if (double.Parse(paperHeight) <= double.Parse(paperWidth))
            {
                orientationVal = rotationVal == 1 ? "Portrait" : "Landscape";
            }
            else
            {
                orientationVal = rotationVal == 1 ? "Landscape" : "Portrait";
            }
            Logger.Log("Orientation Check: Orientation Value :" + orientationVal.ToLowerInvariant(), isEncrypted: true);
            if (orientationVal != null)
                if (orientationVal.ToLowerInvariant() == answer.ToLowerInvariant())
                {
                    return true;
                }
            return false;
        }
        /// <summary>
        /// Maps the numeric Type of the Printrange node to a range name and compares it with the
        /// answer, ignoring case; Type 2, for example, gives DrawingBoundary.
        /// </summary>
        public bool CheckRange(string answer)
        {
            var rangeNode = printConfigNode.SelectSingleNode("Printrange");
            string Type = rangeNode.Attributes["Type"]?.Value;

            int rangeType = int.Parse(Type);
            string rangeValue = "";
            switch (rangeType)
            {
                case 0:
                    rangeValue = "CurrentView";
                    break;
                case 1:
                    rangeValue = "AllGeometry";
                    break;
                case 2:
                    rangeValue = "DrawingBoundary";
                    break;
                case 3:
                    rangeValue = "NamedView";
                    break;
                case 4:
                    rangeValue = "SpecifyWindow";
                    break;
                case 5:
                    rangeValue = "Sheet";
                    break;

            }
            // A Type outside 0 to 5 leaves rangeValue empty, so it matches no non-empty answer.
            Logger.Log("Range Check: Range Value :" + rangeValue.ToLowerInvariant(), isEncrypted: true);
            if (rangeValue.ToLowerInvariant() == answer.ToLowerInvariant())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Expects the answer as "numerator:denominator", and each side must be within diffConstant
        /// of the config's Numerator and Denominator. So "1:2" matches 1 and 2.0005 but not 1 and
        /// 2.01. An answer without a colon throws when scaleVal[1] is read.
        /// </summary>
        public bool CheckScale(string answer)
        {
            var scaleNode = printConfigNode.SelectSingleNode("Scale");
            double scaleNumerator = double.Parse(scaleNode.Attributes["Numerator"]?.Value);
            double scaleDenominator = double.Parse(scaleNode.Attributes["Denominator"]?.Value);
            string[] scaleVal = answer.Split(':');
            Logger.Log($"Scale Check: Scale :({scaleNumerator}:{scaleDenominator}) ", isEncrypted: true);
            if (Math.Abs(scaleNumerator - double.Parse(scaleVal[0])) <= diffConstant && Math.Abs(scaleDenominator - double.Parse(scaleVal[1])) <= diffConstant)
            {

                return true;
            }
            return false;
        }
        /// <summary>
        /// Takes answer entries such as "X:1" and "Y:0.5" in inches and finds the first entry
        /// containing X and the first containing Y, ignoring case. It converts each value to
        /// millimetres and compares it with the config's x and y within diffConstant. For example,
        /// "X:1" gives 25.4 mm, which matches an x of 25.4.
        /// </summary>
        public bool CheckOffset(string[] answerArr)
        {
            var offsetNode = printConfigNode.SelectSingleNode("Offset");
            double xVal = double.Parse(offsetNode.Attributes["x"]?.Value);
            double yVal = double.Parse(offsetNode.Attributes["y"]?.Value);
            Logger.Log($"Offset Check: X Value :{xVal} Y Value :{yVal} in mm", isEncrypted: true);
            var indexOfX = Array.FindIndex(answerArr, (str) => { return str.ToUpperInvariant().Contains("X"); });
            var indexOfY = Array.FindIndex(answerArr, (str) => { return str.ToUpperInvariant().Contains("Y"); });

            if (indexOfX != -1 && indexOfY != -1)
            {
                // The value is the text after the first colon; an entry with no colon throws,
                // while non-numeric text only makes the check fail.
                bool xTryParse = double.TryParse(answerArr[indexOfX].Split(':')[1], out double xInInches);
                bool yTryParse = double.TryParse(answerArr[indexOfY].Split(':')[1], out double yInInches);
                if (xTryParse && yTryParse)
                {
                    double xInMm = xInInches * 25.4;
                    double yInMm = yInInches * 25.4;
                    if (Math.Abs(xInMm - xVal) <= diffConstant && Math.Abs(yInMm - yVal) <= diffConstant)
                    {
                        return true;
                    }
                }
            }


            return false;
        }
        /// <summary>
        /// Resolves the file name to a full path through the shared utility instance. If the file
        /// exists, it is parsed and its PrintConfiguration root is cached in printConfigNode. A
        /// missing file leaves printConfigNode as it was and returns false.
        /// </summary>
        public bool GetPrintConfig(string fileName)
        {
            var configPath = UtilityFnctns.GetInstance(dsApp).GetConfigPath(fileName);

            Logger.Log("PrintConfig Validation: Print Config File Path :" + configPath, isEncrypted: true);
            if (File.Exists(configPath))
            {
                Logger.Log("PrintConfig Validation: Print Config File found", isEncrypted: true);
                XmlDocument printDoc = new XmlDocument();
                // With a null resolver, Load does not fetch external resources such as DTDs or
                // entities that the file references.
                printDoc.XmlResolver = null;

                printDoc.Load(configPath);
                printConfigNode = printDoc.SelectSingleNode("PrintConfiguration");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the full config name in config.map whose file name matches the given name,
        /// both without extension, ignoring case. Returns an empty string when the map or the
        /// entry is missing.
        /// </summary>
        public string GetConfigPath(string filename)
        {
            string printconfigPathStr = dsDrawingSupportFiles.PrintSettingsPath;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            string configMapPath = Path.Combine(printconfigPathStr, "config.map");
            if (File.Exists(configMapPath))
            {

                xmldoc.Load(configMapPath);
            }
            else
            {
                Logger.Log("Print Configuration Validation:Config.Map File Not Found", isEncrypted: true);
                return "";
            }
            string configFileNameWithoutExt = Path.GetFileNameWithoutExtension(filename);
            // Expects a PrintSettings/Configs path; a map lacking either element throws on the
            // chained SelectSingleNode.
            foreach (XmlNode configNode in xmldoc.SelectSingleNode("PrintSettings").SelectSingleNode("Configs").SelectNodes("Config"))
            {
                var configName = configNode.Attributes["Name"]?.Value;
                // Names are compared without extensions, so a Config named "A3.cfg" matches a
                // requested "a3".
                if (string.Equals(Path.GetFileNameWithoutExtension(configName), configFileNameWithoutExt, StringComparison.OrdinalIgnoreCase))
                {
                    return configName;
                }
            }
            return "";
        }
        /// <summary>
        /// Finds config.map in the print settings folder by a case-insensitive scan of file names.
        /// It then looks through the PrintSettings/Map/Mapping entries for one whose Sheet
        /// attribute equals sheetName, ignoring case. The check passes when that mapping's Config
        /// equals the answer, ignoring case; if an earlier mapping for the same sheet does not
        /// match, later ones are still checked.
        /// </summary>
        public bool CheckActiveCFG(string answer, string sheetName)
        {
            var mapFileName = "config.map";
            UtilityFnctns.GetInstance(dsApp).GetPrintSettPath(out string printConfigFolderPath);
            Logger.Log("ActiveCFG Check: Print Config Folder Path :" + printConfigFolderPath, isEncrypted: true);
            // A null or empty folder path skips the search, and the check fails.
            if (!string.IsNullOrEmpty(printConfigFolderPath))
            {
                foreach (var printCfgTempFile in Directory.GetFiles(printConfigFolderPath))
                {
                    if (mapFileName.ToLower() == Path.GetFileName(printCfgTempFile).ToLower())
                    {
                        Logger.Log("ActiveCFG Check: Config.map File Found", isEncrypted: true);
                        XmlDocument printConfigMapDoc = new XmlDocument();
                        printConfigMapDoc.XmlResolver = null;
                        printConfigMapDoc.Load(printCfgTempFile);
                        var mapNode = printConfigMapDoc.SelectSingleNode("PrintSettings").SelectSingleNode("Map");
                        if (mapNode != null)
                        {
                            var mapNodeList = mapNode.SelectNodes("Mapping");
                            for (int i = 0; i < mapNodeList.Count; i++)
                            {
                                XmlNode mappingNode = mapNodeList[i];
                                string sheetNameValFromConfigMap = mappingNode.Attributes["Sheet"]?.Value;
                                Logger.Log("ActiveCFG Check: Check For Sheet Name :" + sheetNameValFromConfigMap.ToLowerInvariant(), isEncrypted: true);

                                if (sheetNameValFromConfigMap.ToLowerInvariant() == sheetName.ToLowerInvariant())
                                {
                                    string activeCFG = mappingNode.Attributes["Config"]?.Value;
                                    Logger.Log("ActiveCFG Check: Active CFG Name :" + activeCFG.ToLowerInvariant(), isEncrypted: true);

                                    if (activeCFG.ToLowerInvariant() == answer.ToLowerInvariant())
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                Logger.Log("ActiveCFG Check:Print Config Directory Not Found", isEncrypted: true);
            }

            return false;
        }

        /// <summary>
        /// Drops the cached configuration so that the next checks cannot read a previously loaded
        /// file.
        /// </summary>
        public override void CleanValidationVar()
        {
            printConfigNode = null;
        }

        /// <summary>
        /// Passes when any non-blank name in CustDataSpecList equals a string entry of the
        /// "DraftSightExam" custom data on any sheet of dsDoc. Otherwise it sets LastErrorMessage
        /// and returns false.
        /// </summary>
        public override bool SpecificPreValidationCheck()
        {
            bool isExamEntityExists = false;
            EntityHelper entHelper = null;
            entHelper = dsApp.GetEntityHelper();

            for (int i = 0; i < CustDataSpecList.Count; i++)
            {
                string custDattSpecName = CustDataSpecList[i];
                if (!string.IsNullOrWhiteSpace(custDattSpecName))
                {
                    foreach (object sheetRef in (object[])dsDoc.GetSheets2())
                    {
                        CustomData custData = entHelper.GetCustomData(sheetRef, "DraftSightExam");
                        int count = custData.GetDataCount();
                        
                        if(count > 0)
                        {
                            for (int j = 0; j < count; j++)
                            {
                                dsCustomDataType_e custDataType = new dsCustomDataType_e();
                                custData.GetDataType(j, out custDataType);
                            
                                if (custDataType == dsCustomDataType_e.dsCustomDataType_String)
                                {
                                    string dataValue;
                                    custData.GetStringData(j, out dataValue);
                                    if (dataValue.Equals(custDattSpecName))
                                    {
                                        isExamEntityExists = true;
                                        // This break only leaves the entry loop; the remaining
                                        // sheets and names are still scanned, but the flag never
                                        // goes back to false.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (!isExamEntityExists)
            {
                LastErrorMessage = "Exam Entities are deleted";
            }
            return isExamEntityExists;
        }
    }
}
