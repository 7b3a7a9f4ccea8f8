/*
 * Runs a hands-on drawing exam inside the DraftSight host. A chosen zip is extracted into a
 * per-upload temp folder, and the decrypted root question package is split into encrypted
 * per-question files plus extracted drawings and images. Each question becomes a category-specific
 * QuestionParent, held in display order in lstOfQuestionObjs. Loading a question copies its input
 * drawings into the fixed working folder, stamps them with session custom data and opens them;
 * host save, option and command hooks then keep each question's dirty flag and save time current.
 * Validation compares save and validation times and writes an encrypted response file per
 * question. On submit the responses are merged into an encrypted Result.json, the exam profile and
 * print configuration are exported and the user's own restored, and the Result folder is zipped
 * for the user to save.
 */
using System;
using System.IO;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO.Compression;
using System.Collections.Specialized;
using dsi = DraftSight.Interop.dsAutomation;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;
using DSExamCoreUI.Properties;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace DSExamCoreUI
{
    public partial class StartCoreCls
    {
        #region JsonFileHandling
        /// <summary>
        /// Parsed root question package, set by ReadRootJson; SplitRootJson, MergeResponseJson and
        /// the upload checks read it, so a successful ReadRootJson must come first.
        /// </summary>
        RootObject rootJsonObj;
        JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }; // until ReadRootJson sizes it (a submitted exam restored reads Result.json only)

        private dsi.Application dsApp;
        private dsi.Document dsDoc;
        private dsi.Model dsModel;
        private dsi.ProfileManager dsProfileManager;
        /// <summary>
        /// Questions in display order: element i is question number i+1, whether built by
        /// SplitRootJson or re-sorted by QuesIndex on resume. Public methods take either 1-based
        /// numbers or 0-based indices into this list, so check which one each expects.
        /// </summary>
        private List<QuestionParent> lstOfQuestionObjs;
        /// <summary>
        /// Set by LoadQuestionValue and GetSupportingImgPaths; OpenDWGFile, ResetResponse, the save
        /// hooks and ValidateQuestion(-1) act on it, so a question must be loaded before those run.
        /// </summary>
        private QuestionParent currentQuestion;
        /// <summary>
        /// Collects the user's answer and the lists of forced, closed and to-validate questions;
        /// written as plain JSON to UserInput.json, which MergeResponseJson reads back.
        /// </summary>
        private User_Inputs userIp;
        private string UserInputPath;
        /// <summary>
        /// Set by ResetResponse while it closes and reopens a drawing, so OnActiveDocumentChanged
        /// stays silent during that switch.
        /// </summary>
        private bool bForceDocChange;
        private UtilityFnctns utilityFnctns;
        /// <summary>
        /// Text "sessionId;questionPaperId;folderStamp" built at the end of UploadNDProcessQP;
        /// stamped into each freshly copied working drawing and handed to CommonPreValidationCheck.
        /// </summary>
        private string mdlCstmData;

        /// <summary>
        /// Turns the root package into question objects in shuffled order. For each display
        /// position i it takes package question j from GetRadomizeIndexList, extracts its
        /// supporting files, builds a SplitJSON with QuesIndex i+1 and a fresh Unseen response,
        /// creates the category-specific object and writes the split data encrypted to examTempDir
        /// as &lt;QuestionId&gt;.json. The resume path in UploadNDProcessQP reads those files back
        /// instead of calling this again.
        /// </summary>
        public void SplitRootJson()
        {
            lstOfQuestionObjs = new List<QuestionParent>();

            List<int> quesOrderList = GetRadomizeIndexList();

            // Relies on NumberOfQuestions being no larger than Questions.Length. Otherwise
            // Questions[j] throws.
            for (int i = 0; i < rootJsonObj.NumberOfQuestions; i++)
            {
                // j is the package index of the question shown at position i; e.g. the list [2, 0,
                // 1] puts package question 2 first with QuesIndex 1.
                int j = quesOrderList.ElementAt<int>(i);

                string fileName = CombineWithinDir(examTempDir, rootJsonObj.Questions[j].QuestionId + ".json");
                string[] dWgfilePath;
                string[] imagefilePath;
                // Drawings and images are written to inputFilesDir here, so the split file stores
                // only their paths.
                ProcessSupportingFiles(j,out dWgfilePath,out imagefilePath);

                // Validation falls back to an empty array so CreateResponseValidationList and
                // BuildQuestionValue never receive null from this path.
                SplitJSON splitJsonobj = new SplitJSON()
                {
                    SplitQuestion = new SplitQuestion()
                    {
                        QuesIndex = i + 1,
                        QuesID = rootJsonObj.Questions[j].QuestionId,
                        QuestionValue = rootJsonObj.Questions[j].QuestionValue,
                        DWG_filePath = dWgfilePath,
                        SupportImgPath = imagefilePath,
                        Validation = rootJsonObj.Questions[j]?.QuestionDetails?.Validation ?? new Validation[0],
                        TotalMarks = rootJsonObj.Questions[j].Weightage,
                        QuesCategory = rootJsonObj.Questions[j]?.Category,
                        QPVersion = rootJsonObj.QPVersion,
                    }
                };
                // Runs before the factory call and the file write, so both the question object and
                // the split file carry the initial response.
                CreateResponseObj(splitJsonobj);

                QuestionParent quesObj = QuesFactoryCls.GetQuestionObj(rootJsonObj.Questions[j].Category, dsApp, splitJsonobj);
                quesObj.SetCustDataList();
                lstOfQuestionObjs.Add(quesObj);
                // ShiftEncode is applied over Encrypt; GetEncryptedJsonObjFromFile undoes them in
                // the opposite order.
                WriteEncryptedJsonObjToFile(splitJsonobj, fileName);
            }
        }

        /// <summary>
        /// Fisher–Yates shuffle of 0..NumberOfQuestions-1, followed by two placement rules on
        /// package indices 0, 6 and 7. Returns an empty list when there are no questions.
        /// </summary>
        private List<int> GetRadomizeIndexList()
        {
            Random rng = new Random();
            List<int> lstIndices = new List<int>();

            for (int i = 0; i <= rootJsonObj.NumberOfQuestions - 1; i++)
            {
                lstIndices.Add(i);
            }

            // Each step swaps position i with a random position k in 0..i, so every order is
            // equally likely before the rules below.
            for (int i = rootJsonObj.NumberOfQuestions - 1; i > 0; i--)
            {
                int k = rng.Next(0, i + 1);

                int temp = lstIndices[i];
                lstIndices[i] = lstIndices[k];
                lstIndices[k] = temp;
            }

            // Positions are looked up once; with fewer than seven questions, IndexOf gives -1 for
            // 6 and 7 and the rules below do nothing.
            int zeroIndex = lstIndices.IndexOf(0);
            int sixthIndex = lstIndices.IndexOf(6);
            int seventhIndex = lstIndices.IndexOf(7);

            // Puts package question 0 ahead of package question 6 by swapping their positions;
            // e.g. [6, 3, 0] becomes [0, 3, 6].
            if (sixthIndex != -1 && sixthIndex < zeroIndex)
            {
                int temp2 = lstIndices[sixthIndex];
                lstIndices[sixthIndex] = lstIndices[zeroIndex];
                lstIndices[zeroIndex] = temp2;
            }

            // If package question 7 landed first, it trades places with the second entry. After
            // the rule above, 0 precedes 6, so the entry moved to the front can't be 6 and that
            // rule still holds. seventhIndex taken before the first swap stays right because that
            // swap only touches the positions of 0 and 6.
            if (seventhIndex == 0)
            {
                int firstIndex = lstIndices[0];
                lstIndices[0] = lstIndices[1];
                lstIndices[1] = firstIndex;
            }

            return lstIndices;
        }

        private void ProcessSupportingFiles(int i,out string dwgfilePath, out string[] imageFilePaths)
        {
            dwgfilePath = "";
            List<string> imageFilePathsList = new List<string>();

            for (var k = 0; k < rootJsonObj.Questions[i].SupportingFiles.Length; k++)
            {
                SupportinfFiles supportFiles = rootJsonObj.Questions[i].SupportingFiles[k];
                string base64Data = supportFiles.FileData;
                string fileExtension = supportFiles.FileType?.ToLower();

                if (!string.IsNullOrEmpty(base64Data) && !string.IsNullOrEmpty(fileExtension))
                {
                    if (fileExtension == ".dwg")
                    {
                        dwgfilePath = CombineWithinDir(inputFilesDir, rootJsonObj.Questions[i].QuestionId + "_QN.dwg");
                        ExtractDrawingByte(base64Data, dwgfilePath);
                    }
                    else if (fileExtension == ".png" || fileExtension == ".jpg" || fileExtension == ".jpeg" || fileExtension == ".bmp")
                    {
                        string imageFilePath = CombineWithinDir(inputFilesDir, string.Format("{0}_IMG_{1}", rootJsonObj.Questions[i].QuestionId, k));
                        string imageExtension = GetImageExtensionFromBase64(base64Data);

                        if (!imageFilePath.EndsWith(imageExtension, StringComparison.OrdinalIgnoreCase))
                        {
                            imageFilePath += imageExtension;
                        }
                        
                        ExtractImageFromBase64(base64Data, imageFilePath);
                        imageFilePathsList.Add(imageFilePath);
                    }
                }
            }

            imageFilePaths = imageFilePathsList.ToArray();
        }

        /// <summary>
        /// Writes each non-empty .dwg and image entry of package question i into inputFilesDir and
        /// returns their paths in package order. A single drawing is named &lt;id&gt;_QN.dwg and a
        /// single image &lt;id&gt;_IMG&lt;ext&gt;; with several, 1-based counters give
        /// &lt;id&gt;_QN_1.dwg, &lt;id&gt;_QN_2.dwg and so on.
        /// </summary>
        private void ProcessSupportingFiles(int i, out string[] dwgFilePaths, out string[] imageFilePaths)
        {
            List<string> dwgFilePathsList = new List<string>();
            List<string> imageFilePathsList = new List<string>();

            SupportinfFiles[] supportingFilesArray = rootJsonObj.Questions[i].SupportingFiles;

            // These counts include entries whose FileData is empty, though the loop skips such
            // entries; e.g. two .dwg entries with one empty give a single file named
            // <id>_QN_1.dwg.
            List<SupportinfFiles> dwgfiles = supportingFilesArray.Where(sf => sf.FileType != null && sf.FileType.ToLower() == ".dwg").ToList();
            List<SupportinfFiles> imgfiles = supportingFilesArray.Where(sf => sf.FileType != null && (sf.FileType.ToLower() == ".png" || sf.FileType.ToLower() == ".jpg" || sf.FileType.ToLower() == ".jpeg" || sf.FileType.ToLower() == ".bmp")).ToList();

            int dwgfilesCount = dwgfiles.Count;
            int imagefilesCount = imgfiles.Count;

            int dwgCounter = 0;
            int imgCounter = 0;

            for (var k = 0; k < supportingFilesArray.Length; k++)
            {
                SupportinfFiles supportFiles = supportingFilesArray[k];
                string base64Data = supportFiles.FileData;
                string fileExtension = supportFiles.FileType?.ToLower();

                if (!string.IsNullOrEmpty(base64Data) && !string.IsNullOrEmpty(fileExtension))
                {
                    // Matching is on the declared FileType, lower-cased; any other type is
                    // ignored.
                    if (fileExtension == ".dwg")
                    {
                        string fileName ="";
                        if(dwgfilesCount == 1)
                        {
                            fileName = rootJsonObj.Questions[i].QuestionId + "_QN.dwg";
                        }
                        else
                        {
                            fileName = string.Format("{0}_QN_{1}.dwg", rootJsonObj.Questions[i].QuestionId, dwgCounter+1);
                        }
                        string dwgFilePath = CombineWithinDir(inputFilesDir, fileName);
                        ExtractDrawingByte(base64Data, dwgFilePath);
                        dwgFilePathsList.Add(dwgFilePath);
                        dwgCounter++;
                    }
                    else if (fileExtension == ".png" || fileExtension == ".jpg" || fileExtension == ".jpeg" || fileExtension == ".bmp")
                    {
                        // The saved extension comes from the data-URI prefix, not from FileType; a
                        // ".jpg" entry whose data begins "data:image/png" is written as .png.
                        string imageExtension = GetImageExtensionFromBase64(base64Data);

                        string fil_Name="";
                        if(imagefilesCount == 1)
                        {
                            fil_Name = rootJsonObj.Questions[i].QuestionId + "_IMG" + imageExtension;
                        }
                        else
                        {
                            fil_Name = string.Format("{0}_IMG_{1}{2}", rootJsonObj.Questions[i].QuestionId, imgCounter+1,imageExtension);
                        }

                        // CombineWithinDir throws if a question id makes the name resolve outside
                        // inputFilesDir, which stops the whole split.
                        string imageFilePath = CombineWithinDir(inputFilesDir, fil_Name);

                        ExtractImageFromBase64(base64Data, imageFilePath);
                        imageFilePathsList.Add(imageFilePath);
                        imgCounter++;
                    }
                }
            }

            dwgFilePaths = dwgFilePathsList.ToArray();
            imageFilePaths = imageFilePathsList.ToArray();
        }

        /// <summary>
        /// One ResponseValidation per validation entry, in the same order, keyed by its id,
        /// carrying its weightage and starting as not correct; an empty input gives an empty array.
        /// </summary>
        private ResponseValidation[] CreateResponseValidationList(Validation[] validationList)
        {
            List<ResponseValidation> lstResValidation = new List<ResponseValidation>();
            for (int i = 0; i < validationList.Length; i++)
            {
                Validation val_Obj = validationList[i];

                ResponseValidation responseVal_Obj = new ResponseValidation();
                responseVal_Obj.SubPartID = val_Obj.id;
                responseVal_Obj.IsCorrect = false;
                responseVal_Obj.Weightage = val_Obj.weightage;
                lstResValidation.Add(responseVal_Obj);
            }

            return lstResValidation.ToArray();
        }

        /// <summary>
        /// Writes the decoded image bytes, replacing any existing file. Failures such as bad Base64
        /// or IO errors go to the console only, and the caller still records the path.
        /// </summary>
        private void ExtractImageFromBase64(string fileData, string tempFilePath)
        {
            try
            {
                // Everything up to the first comma is dropped, so "data:image/png;base64,AAAA"
                // decodes "AAAA"; with no comma IndexOf gives -1 and the whole string is decoded.
                byte[] imageBytes = Convert.FromBase64String(fileData.Substring(fileData.IndexOf(',') + 1)); // without a data-URI prefix

                if (File.Exists(tempFilePath))
                {
                    // Clearing attributes first lets a read-only leftover be deleted, since
                    // File.Delete refuses read-only files.
                    File.SetAttributes(tempFilePath, FileAttributes.Normal);
                    File.Delete(tempFilePath);
                }

                File.WriteAllBytes(tempFilePath, imageBytes);
                Console.WriteLine($"Image successfully saved to: {tempFilePath}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error saving image: {ex.Message}");
            }
        }

        /// <summary>
        /// Joins fileName onto baseDir and returns the joined path, not the full one, but only if
        /// its full path stays inside baseDir; otherwise it throws InvalidOperationException. A
        /// null or empty baseDir means the current directory.
        /// </summary>
        private static string CombineWithinDir(string baseDir, string fileName)
        {
            string combined = Path.Combine(baseDir ?? string.Empty, fileName);
            // The trailing separator stops a sibling with a shared prefix from passing: base
            // C:\t\In accepts C:\t\In\a.dwg but rejects C:\t\Input\a.dwg, and "..\x.dwg" resolving
            // to C:\t\x.dwg is rejected too.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(combined);
            // Case is ignored, matching Windows path rules.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("File name resolves outside of its target folder: " + fileName);
            }
            return combined;
        }

        /// <summary>
        /// Picks an extension from a data-URI prefix, compared case-sensitively; data without a
        /// recognised prefix, raw Base64 included, is treated as PNG.
        /// </summary>
        private string GetImageExtensionFromBase64(string base64String)
        {
            if (base64String.StartsWith("data:image/png")) return ".png";
            // Both JPEG spellings map to ".jpg".
            if (base64String.StartsWith("data:image/jpeg") || base64String.StartsWith("data:image/jpg")) return ".jpg";
            if (base64String.StartsWith("data:image/bmp")) return ".bmp";
            if (base64String.StartsWith("data:image/gif")) return ".gif";
            if (base64String.StartsWith("data:image/webp")) return ".webp";
            if (base64String.StartsWith("data:image/tiff")) return ".tiff";

            return ".png";
        }

        /// <summary>
        /// Decrypts and parses the root question package. Returns its session_id, or null when it
        /// can't be decrypted or read, with LastErrorMsg set.
        /// </summary>
        public string ReadRootJson()
        {
            string session_id = null;
            // The read sits outside the try, so a missing or unreadable file throws to the caller
            // instead of returning null.
            string fileData = File.ReadAllText(RootJsonFilePath);
            string rootFileString = "";
            try
            {
                rootFileString = EncryptDecryptCls.Decrypt(fileData);

                FileInfo fileInfo = new FileInfo(RootJsonFilePath);
                // The limit is five times the encrypted file size, computed in long and capped at
                // int.MaxValue; e.g. a 2,000,000-byte file allows 10,000,000 characters. Decrypted
                // text above the limit throws and is reported as an invalid paper.
                int maxLength = (int)Math.Min(fileInfo.Length * 5L, int.MaxValue);
                // Replacing the shared serializer also changes the limit for every later read and
                // write in the class.
                serializer = new JavaScriptSerializer() { MaxJsonLength = maxLength };
                rootJsonObj = serializer.Deserialize<RootObject>(rootFileString);
                // A package that deserializes to null gives a null session id without reaching the
                // catch; UploadNDProcessQP rejects that case.
                session_id = rootJsonObj?.session_id;
            }
            catch
            {
                LastErrorMsg = "Question Paper is invalid";
                Logger.Log(LastErrorMsg);
                return null;
            }

            return session_id;
        }

        public string RootJsonFilePath { get; set; }

        /// <summary>
        /// Splits text at numbered markers, trims the pieces and drops empty ones. The lazy ".+?"
        /// consumes exactly one character after each dot, so "1. Draw 2. Trim" gives ["Draw",
        /// "Trim"], while "1.Draw" would lose its "D".
        /// </summary>
        public string[] extractStatementFromQuestion(string questionValue)
        {
            string pattern = @"\d+\..+?";
            return Regex.Split(questionValue, pattern).Where(statment => !string.IsNullOrWhiteSpace(statment.Trim())).Select(statement => statement.Trim()).ToArray();
        }

        /// <summary>
        /// Whole drawing as Base64, stored in the response by MarkDocumentAsSaved.
        /// </summary>
        private string GetByteFromDwg(string filePath)
        {
            byte[] fileBytes = File.ReadAllBytes(filePath);
            return Convert.ToBase64String(fileBytes);
        }

        /// <summary>
        /// Decodes plain Base64, with no data-URI handling unlike images, and writes it over any
        /// existing file; bad Base64 throws FormatException to the caller.
        /// </summary>
        public void ExtractDrawingByte(string fileData, string tempFilePath)
        {
            string directory = Path.GetDirectoryName(tempFilePath);

            byte[] dwgBytes = Convert.FromBase64String(fileData);

            if (File.Exists(tempFilePath))
            {
                File.SetAttributes(tempFilePath, FileAttributes.Normal);
                File.Delete(tempFilePath);
            }

            File.WriteAllBytes(tempFilePath, dwgBytes);
        }

        /// <summary>
        /// Plain JSON through the shared serializer, overwriting the file; used for UserInput.json,
        /// which MergeResponseJson reads back without decryption.
        /// </summary>
        public void WriteJsonFile(string filePath, object jsonObj2Write)
        {
            string rootFileString = serializer.Serialize(jsonObj2Write);
            File.WriteAllText(filePath, rootFileString);
        }

        /// <summary>
        /// Builds the merged result from rootJsonObj and settings, the user inputs, and each
        /// question's in-memory Response in list order, summing their Marks. rootJsonObj and
        /// lstOfQuestionObjs must be filled first.
        /// </summary>
        public void MergeResponseJson()
        {
            // TimeTaken comes from the per-exam settings store and is used as text with " Seconds"
            // appended.
            string time = GetAppSettingpro("TimeTaken",false);
            string usrIpPath = GetPathFromFileName("UserInput.json");
            User_Inputs userInput = null;
            // Without UserInput.json (nothing validated yet) an empty User_Inputs is used rather
            // than null.
            if (usrIpPath != null)
            {
                userInput = GetJsonObjectFromFile<User_Inputs>(usrIpPath,false);
            }
            else
            {
                userInput = new User_Inputs();
            }

            int totalMarks = 0;

            MergeResponseJson mergeResponseObj = new DSExamCoreUI.MergeResponseJson()
            {
                BuilVersion = GetBuildVersion(),
                QuestionID = rootJsonObj.QuestionPaperId,
                FinalMarksTotal = rootJsonObj.TotalMarks,
                FinalMarksObtained = 0,
                SessionID = examId,
                TotalTimeTaken = time + " Seconds",
                ProfileName = profileName,
                UserInputs = userInput,
                Response = new List<Response>()
            };

            for (int i = 0; i < lstOfQuestionObjs.Count; i++)
            {
                mergeResponseObj.Response.Add(lstOfQuestionObjs[i].splitJsonObj.Response);
                // E.g. marks 4, 0 and 6 give FinalMarksObtained 10, while FinalMarksTotal stays
                // the package total.
                totalMarks += lstOfQuestionObjs[i].splitJsonObj.Response.Marks;
            }
            mergeResponseObj.FinalMarksObtained = totalMarks;

            WriteEncryptedJson(mergeResponseObj);
        }

        /// <summary>
        /// Result.json gets Encrypt only, without ShiftEncode, so it is read back with
        /// GetJsonObjectFromFile(path, true), as GetStatusdetails does.
        /// </summary>
        private void WriteEncryptedJson(MergeResponseJson mergeResponseObj)
        {
            string outputResponsePath = Path.Combine(resultDir, "Result.json");
            string rootFileString = serializer.Serialize(mergeResponseObj);

            string encrptedText = "";

            encrptedText = EncryptDecryptCls.Encrypt(rootFileString);
            File.WriteAllText(outputResponsePath, encrptedText);
        }
        /// <summary>
        /// Reads a file as plain or Encrypt-only JSON with the shared serializer, so the size limit
        /// set by ReadRootJson applies.
        /// </summary>
        public T GetJsonObjectFromFile<T>(string filePath, bool toDecrypt)
        {
            string fileData = File.ReadAllText(filePath);
            string decryptedResponseFileString = "";
            if (toDecrypt)
            {
                decryptedResponseFileString = EncryptDecryptCls.Decrypt(fileData);
            }
            else
            {
                decryptedResponseFileString = fileData;
            }
            return serializer.Deserialize<T>(decryptedResponseFileString);
        }

        /// <summary>
        /// Counterpart of WriteEncryptedJsonObjToFile: ShiftDecode runs first, then Decrypt,
        /// undoing the write order.
        /// </summary>
        public T GetEncryptedJsonObjFromFile<T>(string filePath)
        {
            string fileData = File.ReadAllText(filePath);
            string decryptedResponseFileString = "";

            decryptedResponseFileString = EncryptDecryptCls.Decrypt(EncryptDecryptCls.ShiftDecode(fileData));

            return serializer.Deserialize<T>(decryptedResponseFileString);
        }

        /// <summary>
        /// Returns true on every path that finishes; failures surface as exceptions.
        /// </summary>
        public bool WriteEncryptedJsonObjToFile<T>(T obj, string filePath)
        {
            string rootFileString = serializer.Serialize(obj);
            string encrptedText = "";

            encrptedText = EncryptDecryptCls.ShiftEncode(EncryptDecryptCls.Encrypt(rootFileString));
            File.WriteAllText(filePath, encrptedText);

            return true;
        }

        /// <summary>
        /// Replaces the file's text with its encrypted form in place; CreateZipFile calls it on the
        /// copy in Result so the live log stays plain.
        /// </summary>
        public static bool EncryptLoggerFile(string filePath)
        {
            string fileData = File.ReadAllText(filePath);
            string encryptedData = "";
            encryptedData = EncryptDecryptCls.Encrypt(fileData);
            File.WriteAllText(filePath, encryptedData);
            return true;
        }

        #endregion

        /// <summary>
        /// Looks only at the top level of examTempDir and returns null when the file is absent.
        /// </summary>
        internal string GetPathFromFileName(string fileName)
        {

            string fileInTempDir = Path.Combine(examTempDir, fileName);

            if (File.Exists(fileInTempDir))
            {
                return fileInTempDir;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces the question's Response with a fresh one: Unseen, empty message, one
        /// not-correct entry per validation, zero timestamps and the custom-data flag cleared. Zero
        /// timestamps mean never saved or validated to ForcedValidation, and the cleared flag makes
        /// OpenDWGFile copy the input drawing again.
        /// </summary>
        private void CreateResponseObj(SplitJSON splitJsonObj)
        {
            splitJsonObj.Response = new Response();
            splitJsonObj.Response.ID = splitJsonObj.SplitQuestion.QuesID;
            splitJsonObj.Response.ResponseMessage = "";
            splitJsonObj.Response.ResponseValidationList = CreateResponseValidationList(splitJsonObj.SplitQuestion.Validation);
            splitJsonObj.Response.ResStatus = ResponseStatus.Unseen;
            splitJsonObj.Response.ResponseValidationTimeStamp = TimeSpan.Zero;
            splitJsonObj.Response.ResponseSaveTimeStamp = TimeSpan.Zero;
            splitJsonObj.Response.ResponseFileCDChk = false;
        }

        #region Public Methods(API for UI)
        /// <summary>
        /// Raised with the modified state by OnDocumentModified, which drawing changes, host option
        /// changes and profile file writes all reach.
        /// </summary>
        public event Action<bool> DocumentModified;
        /// <summary>
        /// Carries the active question's number, or -1 when a drawing not tied to any question
        /// becomes active.
        /// </summary>
        public event Action<int> ActiveDocumentChanged;

        public string LastErrorMsg { get; set; }

        public string examId { get; set; }


        public int noOfQuestion { get; set; }
        public bool userYesNoInp { get; set; }

        /// <summary>
        /// Mirrors IsDirty of the active question drawing as of the last active-document switch.
        /// </summary>
        public bool enableSaveBtn { get; private set; } = false;

        private string profileName = "";
        private string profileDesc = "My imported profile for DraftSight Exam.";
        /// <summary>
        /// Passed to ImportProfile together with profileDesc.
        /// </summary>
        private bool isImportPathInfo = true;

        /// <summary>
        /// %TEMP%\&lt;folder stamp&gt;\DraftSightExam, set by CreateFolderStructure,
        /// EvaluateParamsInbtw or EvaluateMandateParameters; empty until one of them runs.
        /// </summary>
        private string examTempDir = "";
       
        /// <summary>
        /// Receives drawings and images extracted from the package; LoadQuestionValue copies
        /// drawings from here into WIPDwgDir.
        /// </summary>
        private string inputFilesDir;
        private string resultDir;  // Result Dir containing Response
        /// <summary>
        /// Holds &lt;QuesID&gt;_Res.json files written by SetResponseStatus and read by
        /// GetResponseObjs.
        /// </summary>
        private string responseDir;
        /// <summary>
        /// Set by CreateZipFile; DownloadResultZipFile rebuilds it when empty.
        /// </summary>
        private string resultZipPath;
        private string WIPDwgDir = @"C:\DraftSightExam"; //"Hard Code Environment Dependent Directory, To save the Dwg file after markin any changes. It should be consistent for print checking."
        /// <summary>
        /// Caches the active document and profile manager from the host and records the host
        /// version in the static buildVersion that CompareSettingValue reads.
        /// </summary>
        public StartCoreCls(dsi.Application App)
        {
            dsApp = App;
            dsDoc = dsApp.GetActiveDocument();

            dsProfileManager = dsApp.GetProfileManager();
            userIp = new User_Inputs();
            buildVersion = GetBuildVersion();
        }

        /// <summary>
        /// Starts or resumes an exam. With isUploaded false it asks for a new zip and builds a
        /// fresh folder; with true it rebuilds folder paths from the stored ExamFolderName. It then
        /// reads the root package, rejects reused, unreadable or pre-3.1 papers, and either splits
        /// the package or reloads the split files; on success it hooks host events and hides Save
        /// As. Failures, dialog cancel included, return false with LastErrorMsg set.
        /// </summary>
        public bool UploadNDProcessQP(bool isUploaded)
        {
            string timeStamp = "";
            if(!isUploaded)
            {
                bool isfileUploaded = GetUploadedFilePath();
                
                // Read after GetUploadedFilePath, whose CreateFolderStructure stores the new
                // stamp.
                timeStamp = GetAppSettingpro("ExamFolderName",false);

                if(!isfileUploaded)
                  return false;
            }
            else
            {
                timeStamp = GetAppSettingpro("ExamFolderName", false);
                EvaluateParamsInbtw(timeStamp);
            }
            Logger.CreateLogFile(examTempDir);
            // The root package is a .json anywhere under examTempDir whose name contains none of
            // "DES", "User" or "Result"; the first one enumerated is used.
            var rootFile = GetFilePath(examTempDir, "json", null, new string[] { "DES", "User", "Result" }).FirstOrDefault();
            if (!string.IsNullOrEmpty(rootFile))
            {
                RootJsonFilePath = rootFile;
                examId = ReadRootJson();
                // Session ids recorded by a finished download stay in PastSessionId in the fixed
                // settings store, so a paper already submitted can't be started again.
                if(CheckAppSettingPropValInColl("PastSessionId", examId))
                {
                    LastErrorMsg = "Hands-On question file with this Session ID "+ examId + " has already been attempted and cannot be reattempted.\n\nPlease upload correct Hands-On Question File.";
                    return false;
                }
                
                if (rootJsonObj == null || examId == null)
                {
                    LastErrorMsg = "Question Paper is invalid";
                    Logger.Log(LastErrorMsg);
                    return false;
                }

                // Papers below version 3.1 are refused; e.g. 3.0 fails and 3.1 passes.
                if (rootJsonObj.QPVersion < 3.1)
                {
                    LastErrorMsg = "Hands-On Question file is Out-dated,\nPlease upload correct Hands-On Question File.";
                    return false;
                }

                // Stored so EvaluateSubmitParameter can restore examId later.
                SetNdSaveAppSettingProp("SessionId", examId, false);


                Logger.Log("The root question paper has been read with session ID: " + examId + "  and Question Paper Id : "+ rootJsonObj?.QuestionPaperId);

                if (isUploaded)
                {
                    // On resume, the split files are read back, each with the validator of its own
                    // category, and the list is then re-sorted by QuesIndex to restore display order.
                    var files = GetFilePath(examTempDir, "json", new string[] { "DES" }, new string[] { "Res" });
                    lstOfQuestionObjs = new List<QuestionParent>();
                    for (int i = 0; i < files.Count; i++)
                    {
                        var file = files[i];
                        var splitJsonObj = GetEncryptedJsonObjFromFile<SplitJSON>(file);

                        QuestionParent quesObj = QuesFactoryCls.GetQuestionObj(splitJsonObj.SplitQuestion.QuesCategory, dsApp, splitJsonObj);
                        quesObj.SetCustDataList();
                        lstOfQuestionObjs.Add(quesObj);
                    }
                    lstOfQuestionObjs = lstOfQuestionObjs.OrderBy(a => a.splitJsonObj.SplitQuestion.QuesIndex).ToList();

                }
                else
                {
                    SplitRootJson();
                    Logger.Log("Question Paper Split done");
                }

                foreach (var quesObj in lstOfQuestionObjs)
                {
                    Logger.Log(string.Format("Category:{0} Index:{1}", quesObj.splitJsonObj.SplitQuestion.QuesCategory, quesObj.splitJsonObj.SplitQuestion.QuesIndex));
                }


                // Hooks are attached only after the question list exists, since the handlers look
                // questions up in it.
                AttachAppEvents();
                RemoveSaveASCmd();
                // Same NumberOfQuestions that SplitRootJson used as its loop count.
                noOfQuestion = rootJsonObj.NumberOfQuestions;
                // E.g. session "S1", paper "QP7" and folder "F" give "S1;QP7;F".
                mdlCstmData = examId + ";" + rootJsonObj.QuestionPaperId + ";" + timeStamp;
                return true;
            }
            // Reached when no root .json is found under examTempDir.
            LastErrorMsg = "An unexpected error occurred. Please restart your application.\n Still the issue persist, please contact exam administrator.";
            return false;

        }

        /// <summary>
        /// Derives the folder paths and profileName from a stored stamp without creating or
        /// clearing anything, unlike CreateFolderStructure.
        /// </summary>
        private void EvaluateParamsInbtw(string timeStamp)
        {
            examTempDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), timeStamp, "DraftSightExam");
            inputFilesDir = System.IO.Path.Combine(examTempDir, "InputFiles");
            resultDir = System.IO.Path.Combine(examTempDir, "Result");
            responseDir = System.IO.Path.Combine(examTempDir, "Response");

            profileName = timeStamp;
        }

        /// <summary>
        /// Sets only examTempDir and profileName, leaving the subfolder paths as they were; returns
        /// whether the exam folder still exists.
        /// </summary>
        public bool EvaluateMandateParameters()
        {
            string timeStamp = GetAppSettingpro("ExamFolderName",false);

            profileName = timeStamp;
            examTempDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), timeStamp, "DraftSightExam");

            return Directory.Exists(examTempDir);
        }

        /// <summary>
        /// Restores what submitting needs: the session id from settings, the folder paths and the
        /// log file.
        /// </summary>
        public void EvaluateSubmitParameter(string timeStamp)
        {
            profileName = timeStamp;
            examId = GetAppSettingpro("SessionId",false);
            EvaluateParamsInbtw(timeStamp);
            Logger.CreateLogFile(examTempDir);
        }

        /// <summary>
        /// Stores the user's active profile name for DltProfile, then imports the exam profile xml
        /// (a .xml under examTempDir whose name contains "Profile" and not "cur_profile") under the
        /// folder-stamp name and activates it. bPrintSetVal tells whether the print settings
        /// already match between the two profiles. Returns whether the import worked, even when
        /// activation fails.
        /// </summary>
        public bool ProfileModifications(out bool bPrintSetVal)
        {
            string prevActiveProfile = dsProfileManager.GetActiveProfile();
            SetNdSaveAppSettingProp("PrevActiveProfile", prevActiveProfile, false);

            var exam_profile = GetFilePath(examTempDir, "xml", new string[] { "Profile" }, new string[] { "cur_profile" }).FirstOrDefault();
            // Empty when no folder is found; CompareSettingValue then reads empty values for the
            // user's side and falls back to the build version for the printing flag.
            string prev_profilePath = GetProfilePathFromAppData(prevActiveProfile);

            bPrintSetVal = CompareSettingValue(exam_profile, prev_profilePath);

            profileName = GetAppSettingpro("ExamFolderName",false);
            bool isImported = dsProfileManager.ImportProfile(profileName, exam_profile, profileDesc, isImportPathInfo);
            if (isImported)
            {
                Logger.Log("Exam Profile Imported");
                AttachFileWatcherEvent(GetProfilePathFromAppData(profileName)); // as AttachAppEvents does once the profile is there

                if (dsProfileManager.SetActiveProfile(profileName))
                {
                    Logger.Log("Exam profile activated");
                    return isImported;
                }
                else
                {
                    Logger.Log("Exam profile activation failed");
                    return isImported;
                }
            }
            else
            {
                LastErrorMsg = "An error occurred while activating the profile";
                Logger.Log("An error occurred while activating the profile");
                return isImported;
            }
        }

        public string CopyXmlFileB4ProfileImport(string inputXmlFilePath)
        {
            return "";
        }

        /// <summary>
        /// Finds the user's profile.xml by scanning every folder under the host's user data path
        /// for one whose path contains the profile name, ignoring case, and taking the first such
        /// folder that holds profile.xml directly. Returns "" when none is found or the host gives
        /// no system files.
        /// </summary>
        private string GetProfilePathFromAppData(string prevActiveProfile)
        {
            string prevPath = "";
            #region Get UserData Path
            var sysFile = dsApp.GetSystemFiles();
            if (sysFile == null)
            {
                return "";
            }
            object[] supportPaths = sysFile.SupportPaths;
            string userDataPath = sysFile.GetUserDataPath();
            #endregion

            // The name "<<unnamed profile>>" is matched against folder paths as "unnamed profile".
            if (prevActiveProfile == "<<unnamed profile>>")
            {
                prevActiveProfile = "unnamed profile";
            }

            if (Directory.Exists(userDataPath))
            {
                string[] subDirs = Directory.GetDirectories(userDataPath, "*", SearchOption.AllDirectories);
                var subSetofSubDirs = new List<string>();
                foreach (var dir in subDirs)
                {
                    // Matching is by substring of the whole path, so any folder path containing
                    // the name qualifies; the first one in enumeration order that holds a
                    // profile.xml wins.
                    if (dir.ToLower().Contains(prevActiveProfile.ToLower()))
                        subSetofSubDirs.Add(dir);
                }

                foreach (var dir in subSetofSubDirs)
                {
                    var profile_files = Directory.GetFiles(dir, "profile.xml", SearchOption.TopDirectoryOnly);
                    if (profile_files.Length != 0)
                    {
                        prevPath = profile_files[0];
                        break;
                    }
                }
            }
            return prevPath;
        }

        /// <summary>
        /// Builds the displayed question text: the question value, then numbered statements and
        /// lettered sub-statements derived from the validation ids. Returns "" when there are no
        /// validations, even if the question value is set.
        /// </summary>
        public string BuildQuestionValue(SplitJSON questionData)
        {
            var validations = questionData?.SplitQuestion?.Validation;
            if (validations == null || validations.Length == 0)
            {
                return string.Empty;
            }

            Char a = 'a';

            StringBuilder question = new StringBuilder();
            question.AppendLine(questionData.SplitQuestion.QuestionValue);

            int st_counterr = 1;
            char curr = a;

            for (int i = 0; i < validations.Length; i++)
            {
                // Entries with an empty statement are skipped, sub-parts included.
                if (string.IsNullOrEmpty(validations[i].statement))
                {
                    continue;
                }

                string valId = validations[i].id;
                string statement = validations[i].statement?.Trim(); 
                string substatement = validations[i].substatement?.Trim();
                string[] valIdArr = valId.Split('.');
                // Id "N.vK": only variant v1 prints, as a numbered statement; "3.v1" prints and
                // "3.v2" is skipped.
                if (valIdArr.Length == 2 && valIdArr[1].StartsWith("v"))
                {
                    if(valIdArr[1] == "v1")
                    {
                        question.AppendLine(st_counterr + ". " + statement);
                        question.AppendLine();
                        st_counterr++;
                        curr = a;
                    }
                }
                else if (!valId.Contains("."))
                {
                    // An id without a dot prints as a numbered statement followed by a blank line,
                    // and lettering restarts at a.
                    question.AppendLine(st_counterr + ". " + statement);
                    question.AppendLine();
                    st_counterr++;
                    curr = a;
                }
                else if (valIdArr.Length > 2 && valIdArr[2] != "v1")
                {
                    // Ids with three or more parts print only when the third is "v1"; "2.b.v2" is
                    // skipped here, while "2.b.v1" goes on to the letter rules below.
                    continue;
                }
                else if (valIdArr[1] == "a")
                {
                    // Sub-part "N.a" opens a new numbered statement and prints its sub-statement
                    // with the current letter. Ids "1", "2.a", "2.b" give "1. S1", blank, "2. S2",
                    // "   a. subA", "   b. subB", blank.
                    question.AppendLine(st_counterr + ". " + statement);
                    question.AppendLine("   " + curr + ". " + substatement);
                    curr++;
                    st_counterr++;
                }
                else
                {
                    // A later sub-part adds one lettered line; a blank line closes the group when
                    // this is the last entry or the next id has a different leading number.
                    question.AppendLine("   " + curr + ". " + substatement);
                    curr++;
                    if (i == validations.Length - 1 || !validations[i + 1].id.StartsWith(valIdArr[0] + "."))
                    {
                        question.AppendLine();
                    }
                }
            }

            // Trim drops the trailing blank line.
            return question.ToString().Trim();
        }

        /// <summary>
        /// Loads question quesNo (1-based): makes it current, returns its built text and image
        /// paths, and opens its drawings. Errors are caught and reported in LastErrorMsg with an
        /// empty or partial result.
        /// </summary>
        public string LoadQuestionValue(int quesNo, out string[] supportingImgPth)
        {
            string queValue = "";
            supportingImgPth = Array.Empty<string>();

            try
            {
                // quesNo 0 or above the count throws here and is caught below.
                currentQuestion = lstOfQuestionObjs[quesNo - 1];
                var splitJson = currentQuestion.splitJsonObj;

                if (splitJson?.SplitQuestion?.SupportImgPath != null && splitJson.SplitQuestion.SupportImgPath.Length != 0)
                {
                    supportingImgPth = splitJson.SplitQuestion.SupportImgPath;
                }

                if (splitJson?.SplitQuestion?.DWG_filePath != null && splitJson.SplitQuestion.DWG_filePath.Length != 0)
                {
                    // Text is built only when the question has drawings; otherwise "" comes back
                    // with an error message.
                    queValue = BuildQuestionValue(splitJson);

                    string[] filePathsArray = splitJson.SplitQuestion.DWG_filePath;
                    string[] fileNamesArray = new string[filePathsArray.Length];
                    string[] copiedDwgFilePathsArray = new string[filePathsArray.Length];

                    for (int i = 0; i < filePathsArray.Length; i++)
                    {
                        // Working names for question 3 with two drawings are QN3.dwg and
                        // QN3_2.dwg; for an externalreference question every drawing after the
                        // first is named Reference.dwg.
                        if(splitJson.SplitQuestion.QuesCategory.ToLower() == "externalreference" && i > 0)
                        {
                            fileNamesArray[i] = "Reference.dwg";
                        }
                        else
                            fileNamesArray[i] = i == 0 ? "QN" + quesNo + ".dwg" : "QN" + quesNo + "_" + (i+1) + ".dwg";
                        // All working copies live in WIPDwgDir, the only save location
                        // OnFileSavePostHook accepts.
                        copiedDwgFilePathsArray[i] = Path.Combine(WIPDwgDir, fileNamesArray[i]);
                    }

                    OpenDWGFile(fileNamesArray, copiedDwgFilePathsArray, filePathsArray, quesNo.ToString());
                    Logger.Log("Question Value Loaded");
                }

                else
                {
                    LastErrorMsg = "No supporting DWG file found for this question.";
                    Logger.Log("No supporting DWG file found for this question.");
                }
            }
            catch (Exception ex)
            {
                LastErrorMsg = "Error loading question: " + ex.Message;
                Logger.Log("Error loading question: " + ex.Message);
            }

            return queValue;
        }

        /// <summary>
        /// Makes quesNo (1-based) current like LoadQuestionValue but opens nothing; an out-of-range
        /// number throws.
        /// </summary>
        public string[] GetSupportingImgPaths(int quesNo)
        {
            string[] supportingImgPth = Array.Empty<string>();
            currentQuestion = lstOfQuestionObjs[quesNo - 1];
            var splitJson = currentQuestion.splitJsonObj;

            if (splitJson?.SplitQuestion?.SupportImgPath != null && splitJson.SplitQuestion.SupportImgPath.Length != 0)
            {
                supportingImgPth = splitJson.SplitQuestion.SupportImgPath;
            }
            return supportingImgPth;
        }

        /// <summary>
        /// Copies with overwrite and returns true on success. Returns false when the source is
        /// missing, the two paths match ignoring case, or the extensions differ; creates the
        /// destination folder if needed. Exceptions are logged and give false.
        /// </summary>
        public bool CopyFile(string sourcePath, string destinationPath)
        {
            bool success = false;
            try
            {
                if (!File.Exists(sourcePath))
                {
                    Logger.Log("Source file does not exist: Source_Folder/" + Path.GetFileName(sourcePath));
                    return success;
                }

                if (string.Equals(sourcePath, destinationPath, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Log("Source and destination paths are the same. Copy operation aborted.");
                    return success;
                }

                string sourceExtension = Path.GetExtension(sourcePath);
                string destinationExtension = Path.GetExtension(destinationPath);
                if (!string.Equals(sourceExtension, destinationExtension, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Log("Source and destination file types do not match.");
                    return success;
                }

                string destinationDirectory = Path.GetDirectoryName(destinationPath);
                if (!Directory.Exists(destinationDirectory))
                {
                    Directory.CreateDirectory(destinationDirectory);
                    Logger.Log("Destination directory created");
                }
                File.Copy(sourcePath, destinationPath, true);
                success = true;

                Logger.Log("File copied successfully from Source_Folder/" + Path.GetFileName(sourcePath) + " to destination directory");

            }
            catch (Exception ex)
            {
                Logger.Log("An error occurred while copying the file: " + ex.Message);
            }
            return success;
        }

        /// <summary>
        /// Submit sequence. Result.json is merged first; the exam print config is copied into
        /// Result before it is deleted; the profile is exported into Result before DltProfile
        /// removes it; the zip is made last so it picks all of these up.
        /// </summary>
        internal void ProcessResponse()
        {
            MergeResponseJson();

            if (CopyPrintConfigFilesInRes())
            {
                DltExmCfgNdReplcWithOrgnlMap();
            }

            if (ExportProfile())
            {
                DltProfile();
            }

            Logger.Log("Response Json Merged");

            CreateZipFile();
        }

        public bool ExportProfile()
        {
            return ExportProfileinDir(resultDir, "ExportedProfile.xml");
        }

        /// <summary>
        /// Exports the exam profile (profileName) to dirPath\profileFileName, replacing any old
        /// file; returns false with a message when the host reports failure, and false on
        /// exceptions.
        /// </summary>
        public bool ExportProfileinDir(string dirPath, string profileFileName)
        {
            string outer_exported_profile_path = Path.Combine(dirPath, profileFileName);
            // The delete is outside the try, so a locked old file throws to the caller.
            if (File.Exists(outer_exported_profile_path))
                File.Delete(outer_exported_profile_path);
            try
            {
                string resultDirectory = Path.GetDirectoryName(outer_exported_profile_path);
                if (!Directory.Exists(resultDirectory))
                {
                    Directory.CreateDirectory(resultDirectory);
                }

                if (!dsProfileManager.ExportProfile(profileName, outer_exported_profile_path))
                {
                    LastErrorMsg = "Profile export failed.";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while exporting the profile: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Switches back to the profile stored by ProfileModifications, then removes the exam
        /// profile.
        /// </summary>
        public void DltProfile()
        {
            string prev_ActiveProfile = GetAppSettingpro("PrevActiveProfile",false);
            dsProfileManager.SetActiveProfile(prev_ActiveProfile);

            dsProfileManager.RemoveProfile(profileName);
        }

        /// <summary>
        /// Opens a question's drawing. If an open document already has one of the working file
        /// names, it is just activated, with nothing copied or re-initialised. Otherwise input
        /// drawings are copied to their working paths as needed, the first working drawing is
        /// opened, stamped if anything was copied, bound to currentQuestion and registered with its
        /// question number.
        /// </summary>
        public void OpenDWGFile(string[] fileNames, string[] copiedDwgPaths, string[] inputDwgPth ,string quesNo)
        {
            object[] allOpenDocs = (object[])dsApp.GetDocuments();

            bool isFileCopied = false;

            dsi.Document existingDoc = null;
            int index = 0;
            // The outer loop visits every document, so when several match, the last one is used.
            foreach (dsi.Document document in allOpenDocs)
            {
                string documentFileName = Path.GetFileName(document.GetPathName());
                for(int i=0;i<fileNames.Length;i++)
                {
                    if (string.Equals(documentFileName, fileNames[i], StringComparison.OrdinalIgnoreCase))
                    {
                        existingDoc = document;
                        index = i;
                        break;
                    }
                }
                
            }

            if (existingDoc != null)
            {
                if (!existingDoc.IsActive())
                {
                    existingDoc.Activate();
                }
            }
            else
            {
                for (int i = 0; i < copiedDwgPaths.Length; i++)
                {
                    string copiedDwgPath =  copiedDwgPaths[i];
                    // A working file that exists and is already stamped (ResponseFileCDChk) is
                    // kept, which preserves the candidate's work on reopen; the fresh response
                    // made by ResetResponse forces a new copy.
                    if (!File.Exists(copiedDwgPath) || !currentQuestion.splitJsonObj.Response.ResponseFileCDChk)
                    {
                        CopyFile(inputDwgPth[i], copiedDwgPath);
                        isFileCopied = true;
                    }
                }

                // index is still 0 on this branch, so the first drawing is opened.
                existingDoc = dsApp.OpenDocument2(copiedDwgPaths[index], dsi.dsDocumentOpenOption_e.dsDocumentOpen_Default, dsi.dsEncoding_e.dsEncoding_Default);
                // Stamping also saves the drawing through SetCustomData, and the flag set next
                // stops later re-copies.
                if (isFileCopied )
                {
                    Response response = currentQuestion.splitJsonObj.Response;
                    SetCustomData(existingDoc);
                    response.ResponseFileCDChk = true;
                }
                currentQuestion.InitializeAllPointers(existingDoc);
                // The input path is passed along with the number so the document record keeps its
                // source drawing.
                AddOrUpdateDocument(existingDoc, inputDwgPth[index], int.Parse(quesNo));
            }
            Logger.Log("Question DWG Opened");
        }        

        /// <summary>
        /// Replaces the model's "DraftSightExam" custom data with mdlCstmData as one string item
        /// (index 0, code 1000), then saves the document.
        /// </summary>
        public void SetCustomData(dsi.Document targetDoc)
        {
            if (targetDoc == null)
            {
                Logger.Log("Document is not opened correctly " + currentQuestion?.QuesDocDataObj.Name);
            }
            dsModel = targetDoc.GetModel();
            dsi.CustomData dsCusData = dsModel.GetCustomData("DraftSightExam");
            dsCusData.Empty();
            dsCusData.InsertStringData(0, 1000, mdlCstmData);
            dsModel.SetCustomData("DraftSightExam", dsCusData);
            Logger.Log("Input file in DraftSightExam folder is ready to use");
            targetDoc.Save();
        }

        /// <summary>
        /// Detects closed drawings: open documents whose names start with "qn" in any case are
        /// matched to questions by exact working file name. A question whose drawing isn't open
        /// gets Document null, which CheckValidationStatus and ForcedValidation read as closed.
        /// </summary>
        internal void RevalidateOpenDocuments()
        {
            object[] allOpenDocs = (object[])dsApp.GetDocuments();
            List<dsi.Document> allOpenDocsQn = new List<dsi.Document>();
            foreach (dsi.Document doc in allOpenDocs)
            {
                if(Path.GetFileName(doc.GetPathName()).ToLower().StartsWith("qn"))
                {
                    allOpenDocsQn.Add(doc);
                }
            }

            for (int i = 0; i < lstOfQuestionObjs.Count; i++)
            {
                var currentQue = lstOfQuestionObjs[i];
                if (currentQue.QuesDocDataObj != null)
                {
                    bool isDocOpen = false;
                    foreach (var document in allOpenDocsQn)
                    {
                        string documentFileName = Path.GetFileName(document.GetPathName());

                        if (string.Equals(currentQue.QuesDocDataObj.Name, documentFileName))
                        {
                            isDocOpen = true;
                            // Each open document satisfies one question at most; the break right
                            // after the removal stops the enumeration before it resumes.
                            allOpenDocsQn.Remove(document);
                            break;
                        }
                    }
                    if (!isDocOpen)
                    {
                        currentQue.QuesDocDataObj.Document = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the status in memory and writes only the Response, encrypted, to
        /// responseDir\&lt;QuesID&gt;_Res.json, which GetResponseObjs loads back.
        /// </summary>
        private void SetResponseStatus(QuestionParent currQues, ResponseStatus resStatus)
        {
            currQues.splitJsonObj.Response.ResStatus = resStatus;
            string resFilePath = CombineWithinDir(responseDir, currQues.splitJsonObj.SplitQuestion.QuesID + "_Res.json");
            WriteEncryptedJsonObjToFile(currQues.splitJsonObj.Response, resFilePath);
        }

        #endregion
        /// <summary>
        /// Host active-document handler; ignored while bForceDocChange is set and does nothing when
        /// no document is active.
        /// </summary>
        private void OnActiveDocumentChanged()
        {
            if (!bForceDocChange)
            {
                var activeDoc = dsApp.GetActiveDocument();

                if (activeDoc != null)
                {
                    QuestionParent activeQuestion = lstOfQuestionObjs.FirstOrDefault(q => q.QuesDocDataObj != null && q.QuesDocDataObj.Document == activeDoc);

                    if (activeQuestion != null)
                    {
                        // The save button follows the dirty state of the question drawing just
                        // activated.
                        enableSaveBtn = activeDoc.IsDirty();
                        ActiveDocumentChanged?.Invoke(activeQuestion.QuesDocDataObj.QuesNo);
                    }
                    else
                    {
                        ActiveDocumentChanged?.Invoke(-1);
                    }
                }
            }
        }

       
        /// <summary>
        /// Marks the current question's drawing as modified when it is open and raises
        /// DocumentModified. Setting changes arrive here too, so IsDocDirty can be true while the
        /// drawing itself is clean; CheckValidationStatus counts either.
        /// </summary>
        private void OnDocumentModified(bool isModified)
        {
            if (currentQuestion?.QuesDocDataObj != null && currentQuestion.QuesDocDataObj.Document != null)
            {
                currentQuestion.QuesDocDataObj.IsDocDirty = isModified;
            }
            DocumentModified?.Invoke(isModified);
        }

        /// <summary>
        /// Saves that are not autosaves (.ds$) and that target any path other than the question's
        /// own working path are redirected back to DocPath. Other drawings are saved as they are.
        /// </summary>
        private void OnFileSavePreHook(string strFileName, dsi.dsDocumentSaveAsOption_e dsDocSaveAsOp)
        {

            string docName = Path.GetFileName(strFileName);
            string directory = Path.GetDirectoryName(strFileName);
            var activeDoc = dsApp.GetActiveDocument();

            // The question is found from the active document, not from strFileName.
            QuesDocData existingDoc = lstOfQuestionObjs.FirstOrDefault(q => q.QuesDocDataObj != null && q.QuesDocDataObj.Document == activeDoc)?.QuesDocDataObj;

            if (existingDoc != null && !Path.GetExtension(docName).Equals(".ds$") && existingDoc.DocPath != strFileName)
            {
                MessageBox.Show("The file name or path is invalid. Redirecting to a valid location.", "Save Operation Adjusted", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dsi.dsDocumentSaveError_e dsDocSaveErr;
                activeDoc.SaveAs2(existingDoc.DocPath, dsi.dsDocumentSaveAsOption_e.dsDocumentSaveAs_Default, true, out dsDocSaveErr);
            }

        }
        /// <summary>
        /// A save outside WIPDwgDir (the full path, as the host names the file) marks the question
        /// as never to be validated. SaveTimeStamp is updated in every case where a question's
        /// drawing is open (none is after the upload, before Start).
        /// </summary>
        private void OnFileSavePostHook(string strFileName)
        {
            // The full path of WIPDwgDir is checked as a case-sensitive prefix of the saved name.
            if (!Path.GetExtension(strFileName).Equals(".ds$") && !strFileName.StartsWith(Path.GetFullPath(WIPDwgDir)))
            {
                MessageBox.Show("You are not allowed to Save the drawing at other location. All your changes in the document will be lost. \n This question/document will not be validated.");
                if (currentQuestion?.QuesDocDataObj != null) currentQuestion.QuesDocDataObj.ForcedNoValidation = true;
            }
            // UTC time of day, a TimeSpan from 0 up to 24 hours, compared against
            // ValidationTimeStamp in CheckValidationStatus.
            if (currentQuestion?.QuesDocDataObj != null) currentQuestion.QuesDocDataObj.SaveTimeStamp = DateTimeOffset.UtcNow.TimeOfDay;
        }

        private FileSystemWatcher watcher;
        /// <summary>
        /// Watches the folder holding the exam profile's profile.xml; each change to that file
        /// counts as a modification of the current question. Each call creates a new watcher in the
        /// field.
        /// </summary>
        private void AttachFileWatcherEvent(string directoryProfile)
        {
            watcher = new FileSystemWatcher();
            watcher.Path = Path.GetDirectoryName(directoryProfile);
            watcher.Filter = "profile.xml";

            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime;

            watcher.Changed += new FileSystemEventHandler(OnProfileChanged);

            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Stops events from the last watcher created, so AttachFileWatcherEvent must have run.
        /// </summary>
        private void DetachFileWatcher()
        {
            watcher.EnableRaisingEvents = false;
        }

        private void OnProfileChanged(object sender, FileSystemEventArgs e)
        {
            OnDocumentModified(true);
        }

        /// <summary>
        /// Closes every question drawing by its working path, passing true as the host's second
        /// argument, where ResetResponse passes false.
        /// </summary>
        public void CloseAllDocuments()
        {
            if (lstOfQuestionObjs?.Count > 0)
            {
                foreach (var item in lstOfQuestionObjs)
                {
                    if (item.QuesDocDataObj != null)
                    {
                        string path = item.QuesDocDataObj.DocPath;
                        dsApp.CloseDocument(path, true);
                    }
                }
            }
        }

        /// <summary>
        /// Numbers come from QuesDocDataObj.QuesNo; only the drawing's own IsDirty is checked, not
        /// IsDocDirty.
        /// </summary>
        public List<int> GetDirtyQuestions()
        {
            return lstOfQuestionObjs.Where(doc => doc.QuesDocDataObj?.Document?.IsDirty() == true).Select(doc => doc.QuesDocDataObj.QuesNo).ToList();
        }

        /// <summary>
        /// Same test as GetDirtyQuestions, stopping at the first dirty drawing.
        /// </summary>
        public bool HasDirtyDocuments()
        {
            if (lstOfQuestionObjs.Count > 0)
            {

                for (int i = 0; i < lstOfQuestionObjs.Count; i++)
                {
                    if (lstOfQuestionObjs[i].QuesDocDataObj != null)
                    {
                        dsi.Document doc = lstOfQuestionObjs[i].QuesDocDataObj.Document;
                        if (doc != null && doc.IsDirty())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 0-based indices of questions due for validation and stores them 1-based as
        /// strings in userIp; e.g. indices [0, 2] give ["1", "3"].
        /// </summary>
        internal List<int> GetIdxOfNotValidatedQues()
        {
            List<int> quesNo2Validate = new List<int>();

            for (int i = 0; i < lstOfQuestionObjs.Count; i++)
            {
                if (CheckValidationStatus(i))
                {
                    quesNo2Validate.Add(i);
                }
            }
            userIp.WithUserIpValidateQuestions = quesNo2Validate.Select(num => (num + 1).ToString()).ToArray();
            return quesNo2Validate;
        }

        /// <summary>
        /// Question i (0-based) is due when its open drawing has unsaved or setting changes, or
        /// when its last save is at or after its last validation; a never-validated drawing is due
        /// only once saved. E.g. saved 10:05 and validated 10:00 gives true. An exception leaves
        /// false.
        /// </summary>
        internal bool CheckValidationStatus(int i)
            {
                bool isValidationDue = false;
                try
                {
                    var queDocdata = lstOfQuestionObjs[i].QuesDocDataObj;

                    if (queDocdata == null)
                    {
                        isValidationDue = false; // No document data, no validation needed
                    }
                    else if (queDocdata.Document == null)
                    {
                        isValidationDue = false; // No document, no validation needed
                    }
                    else if (queDocdata.Document.IsDirty() || queDocdata.IsDocDirty)
                    {
                        isValidationDue = true; // Unsaved changes, needs validation
                    }
                    else if (queDocdata.ValidationTimeStamp == TimeSpan.Zero)
                    {
                        isValidationDue = queDocdata.SaveTimeStamp != TimeSpan.Zero; // Not validated but saved
                    }
                    else
                    {
                        // Check if the last save was after the last validation
                        isValidationDue = queDocdata.SaveTimeStamp >= queDocdata.ValidationTimeStamp;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                Logger.Log(string.Format("Validation Status Check for Question {0} = {1}",(i+1).ToString(),isValidationDue));

                return isValidationDue;
            }

            /// <summary>
            /// Saves question index questionNumber (0-based). When the host returns 0 it stores the
            /// working path and the whole drawing as Base64 in the response, stamps the save time
            /// in both places and clears IsDocDirty; any other result changes nothing.
            /// </summary>
            public void MarkDocumentAsSaved(int questionNumber)
            {
                var question = lstOfQuestionObjs[questionNumber];
                if (question?.QuesDocDataObj?.Document != null)
                {
                    if (question.QuesDocDataObj.Document.Save() == 0)
                    {
                        question.splitJsonObj.Response.ResponseFilePath = question.QuesDocDataObj.DocPath;
                        question.splitJsonObj.Response.ResponseFileData = GetByteFromDwg(question.QuesDocDataObj.DocPath);
                        question.QuesDocDataObj.SaveTimeStamp = DateTimeOffset.UtcNow.TimeOfDay;
                        question.QuesDocDataObj.IsDocDirty = false;
                        question.splitJsonObj.Response.ResponseSaveTimeStamp = question.QuesDocDataObj.SaveTimeStamp;
                        Logger.Log($"Document saved for Question {questionNumber + 1}");
                    }
                }
            }

        /// <summary>
        /// Builds Result.zip in examTempDir from resultDir, doing nothing when resultDir is
        /// missing. Errors, including no .log file in examTempDir, are shown and logged rather than
        /// thrown.
        /// </summary>
        public void CreateZipFile()
        {
            try
            {
                if (!Directory.Exists(resultDir))
                    return;

                string[] logFiles = Directory.GetFiles(examTempDir, "*.log");
                // The first top-level .log file is copied into Result and the copy encrypted, so
                // the zip carries an encrypted log while the original is still written plain.
                string copiedLoggerFilePath = Path.Combine(resultDir, Path.GetFileName(logFiles[0]));
                File.Copy(logFiles[0], copiedLoggerFilePath, true);
                EncryptLoggerFile(copiedLoggerFilePath);

                resultZipPath = Path.Combine(examTempDir, Path.GetFileName(resultDir) + ".zip");

                // CreateFromDirectory fails on an existing target, so an old zip is deleted first.
                if (File.Exists(resultZipPath))
                {
                    File.Delete(resultZipPath);
                }

                ZipFile.CreateFromDirectory(resultDir, resultZipPath);
                Logger.Log("Zip File created");
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while creating the ZIP file: Kindly connect exam administrator", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Log("An error occurred while creating the ZIP file: " + ex.Message);
            }
        }

        /// <summary>
        /// Lets the user save the zip. On success returns the chosen path, adds examId to
        /// PastSessionId so UploadNDProcessQP refuses it later, and detaches host events. A missing
        /// zip, cancel or error returns false with LastErrorMsg.
        /// </summary>
        public bool DownloadResultZipFile(out string downloadPath)
        {
            downloadPath = "";
            bool success = false;

            try
            {
                if (string.IsNullOrEmpty(resultZipPath))
                {
                    resultZipPath = Path.Combine(examTempDir, Path.GetFileName(resultDir) + ".zip");
                }

                if (!File.Exists(resultZipPath))
                {
                    LastErrorMsg = "No ZIP file is available for download. Please create a ZIP file first.";
                    success = false;
                    return success;
                }

                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Title = "Save Result ZIP File As";
                    saveFileDialog.Filter = "ZIP Files|*.zip";
                    // Default name is "Result" followed by the session id.
                    saveFileDialog.FileName = "Result" + examId + ".zip";

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string destinationZipFile = saveFileDialog.FileName;

                        using (WebClient webClient = new WebClient())
                        {
                            // WebClient takes the local zip path as a file address and writes its
                            // bytes to the chosen location.
                            webClient.DownloadFile(resultZipPath, destinationZipFile);
                            success = true;
                            downloadPath = destinationZipFile;
                            SetNdSaveAppSettingPropColl("PastSessionId", examId);
                            DetachAppEvents();
                        }
                        Logger.Log("Zip file Downloaded");
                    }
                    else
                    {
                        Logger.Log("Download canceled by user.");
                        LastErrorMsg = "Download canceled by user.";
                        success = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LastErrorMsg = "An error occurred while downloading the ZIP file: " + ex.Message;
                Logger.Log("An error occurred while downloading the ZIP file: " + ex.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Shows an open dialog for a zip; on OK it makes a fresh exam folder tree with a new
        /// stamp, extracts the zip there and checks its content. Returns false on cancel, missing
        /// file, invalid content or any exception, the last also shown in a message box.
        /// </summary>
        public bool GetUploadedFilePath()
        {
            bool success = true;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "ZIP Files|*.zip";   
                openFileDialog.Title = "Select a ZIP File";
                openFileDialog.Multiselect = false;

                try
                {
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string selectedFilePath = openFileDialog.FileName;

                        if (!File.Exists(selectedFilePath))
                        {
                            success = false;
                            LastErrorMsg = "Selected File doesn't exist";
                            Logger.Log("Selected File doesn't exist");
                            return success;
                        }
                        // The folder tree and stamp are created before extraction, so a zip that
                        // fails the check still leaves a new folder and a new ExamFolderName.
                        CreateFolderStructure();
                        ZipFile.ExtractToDirectory(selectedFilePath, examTempDir);
                        if (!IsXmlAndJsonFileExist(examTempDir))
                        {
                            Logger.Log("Files are not valid");
                            LastErrorMsg = "Files are not valid";
                            return false;
                        }
                    }
                    else
                    {
                        Logger.Log("File upload failed.Please try again");
                        LastErrorMsg = "File upload operation cancelled by user.";
                        return false;
                    }
                    Logger.Log("File Uploaded Successfully");
                }
                catch (Exception ex)
                {
                    success = false;
                    Logger.Log(ex.Message);
                    MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return success;
            }
        }
        /// <summary>
        /// True only when the folder tree holds exactly two files, one ".json" and one ".xml", with
        /// extensions compared case-sensitively; a.json with b.xml passes, a.json with b.json or
        /// any three files fail.
        /// </summary>
        private bool IsXmlAndJsonFileExist(string directoryPath)
        {
            // Check if directory exists
            if (Directory.Exists(directoryPath))
            {
                var files = Directory.GetFiles(directoryPath, "*", SearchOption.AllDirectories);

                if (files.Length == 2)
                {
                    var fileInfo = new FileInfo(files[0]);
                    var fileInfo1 = new FileInfo(files[1]);
                    // Each XOR is true when exactly one of the two files has that extension.
                    if (((fileInfo.Extension == ".json") ^ (fileInfo1.Extension == ".json")) && ((fileInfo.Extension == ".xml") ^ (fileInfo1.Extension == ".xml")))
                        return true;
                }
            }
            return false; // Return false if none of the conditions are met

        }
        /// <summary>
        /// Takes a new folder stamp from the current Unix seconds and stores it as ExamFolderName;
        /// examTempDir, InputFiles, Result, Response and WIPDwgDir are each wiped and recreated, so
        /// earlier working drawings in WIPDwgDir are removed.
        /// </summary>
        private void CreateFolderStructure()
        {
            string timeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            SetNdSaveAppSettingProp("ExamFolderName", timeStamp,false);

            examTempDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), timeStamp, "DraftSightExam");
            CheckNdCreateDir(examTempDir,true);

            inputFilesDir = System.IO.Path.Combine(examTempDir, "InputFiles");
            CheckNdCreateDir(inputFilesDir,true);

            resultDir = System.IO.Path.Combine(examTempDir, "Result");
            CheckNdCreateDir(resultDir,true);

            responseDir = System.IO.Path.Combine(examTempDir, "Response");
            CheckNdCreateDir(responseDir,true);

            CheckNdCreateDir(WIPDwgDir,true);
            Logger.Log("Folder Structure Created");
        }

        /// <summary>
        /// ExamFixed keeps values across exams, such as past session ids; ExamVariable holds
        /// per-exam values and is cleared by SetAppPropToDefault. Each set is saved at once.
        /// </summary>
        public void SetNdSaveAppSettingProp(string propName, string propVal, bool isFixed)
        {
            if (isFixed)
            {
                ExamFixed.Default[propName] = propVal.ToString();
                ExamFixed.Default.Save();
            }
            else
            {
                ExamVariable.Default[propName] = propVal.ToString();
                ExamVariable.Default.Save();
            }
        }

        /// <summary>
        /// Adds a value to a string collection in the fixed store, creating the collection if
        /// absent; a value already present is neither added again nor saved.
        /// </summary>
        public void SetNdSaveAppSettingPropColl(string propName, string propVal)
        {

            StringCollection col = (StringCollection)ExamFixed.Default[propName];
            if (col == null)
                col = new StringCollection();
            if (!col.Contains(propVal))
            {
                col.Add(propVal);
                ExamFixed.Default[propName] = col;
                ExamFixed.Default.Save();
            }
        }

        /// <summary>
        /// Reads a setting as text; isFixed picks the store.
        /// </summary>
        public string GetAppSettingpro(string propName, bool isFixed)
        {
            string propVal = String.Empty;
            if (isFixed)
            {
                propVal= ExamFixed.Default[propName].ToString();
            }
            else
            {
                propVal = ExamVariable.Default[propName].ToString();
            }
            return propVal;
        }

        public StringCollection GetAppSettingPropColl(string propName)
        {
            return (StringCollection)ExamFixed.Default[propName];
        }

        /// <summary>
        /// False when the collection was never created, otherwise a case-sensitive Contains.
        /// </summary>
        private bool CheckAppSettingPropValInColl(string propName, string propVal)
        {
            StringCollection col = GetAppSettingPropColl(propName);
            if (col == null)
                return false;
            else
                return col.Contains(propVal);
        }

        /// <summary>
        /// Resets all per-exam settings; fixed ones such as PastSessionId stay.
        /// </summary>
        public void SetAppPropToDefault()
        {
            ExamVariable.Default.Reset();
            ExamVariable.Default.Save();
        }

        /// <summary>
        /// With bForceDlt an existing folder is deleted with its content and recreated empty;
        /// without it an existing folder is left as it is.
        /// </summary>
        private static void CheckNdCreateDir(string dirPath, bool bForceDlt)
        {
            if (Directory.Exists(dirPath))
            {
                if (bForceDlt)
                {
                    Directory.Delete(dirPath, true);
                    Directory.CreateDirectory(dirPath);
                }
            }
            else
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        /// <summary>
        /// Lists files of one extension anywhere under inputPath, drops names containing any
        /// exclude text, then keeps names containing every include text, case-sensitively on the
        /// file name only. E.g. include ["DES"] with exclude ["Res"] keeps "xDES.json" and drops
        /// "xDES_Res.json". A list whose first entry is null or empty is ignored; a missing folder
        /// gives an empty list.
        /// </summary>
        private static List<string> GetFilePath(string inputPath, string fileType, string[] includeSubstring, string[] excludeSubstring)
        {

            if (!Directory.Exists(inputPath))
            {
                Console.WriteLine("Directory does not exist.");
                return new List<string>();
            }

            var filePath = Directory.EnumerateFiles(inputPath, "*." + fileType, SearchOption.AllDirectories).ToList();

            if (excludeSubstring?.Length > 0)
            {
                if (!String.IsNullOrEmpty(excludeSubstring?[0]))
                {
                    for (int i = 0; i < excludeSubstring.Length; i++)
                    {
                        // ToList runs each filter at once; the lambda captures the shared loop
                        // variable i, which a deferred query would read as the array length after
                        // the loop.
                        filePath = filePath.Where(file => !Path.GetFileName(file).Contains(excludeSubstring[i])).ToList();
                    }
                }
            }

            if (includeSubstring?.Length > 0)
            {
                if (!String.IsNullOrEmpty(includeSubstring?[0]))
                {
                    for (int i = 0; i < includeSubstring.Length; i++)
                    {
                        filePath = filePath.Where(file => Path.GetFileName(file).Contains(includeSubstring[i])).ToList();
                    }
                }
            }
            return filePath;
        }

        public string GetFileText(string inputPath, string fileType)
        {
            return File.ReadAllText(inputPath);
        }

        /// <summary>
        /// quesNo is a 0-based index, or -1 for the current question; returns false in block edit
        /// or edit component mode, with LastErrorMsg set by BlockEditModeCheck.
        /// </summary>
        public bool preValidate(int quesNo = -1)
        {
            bool canValidate = true;
            if(BlockEditModeCheck(quesNo))
            {
                Logger.Log("Validation attempted in Block Edit/Edit Component mode");
                canValidate = false;
            }
            return canValidate;
        }

        /// <summary>
        /// Blocked when the host is in block edit or the drawing reports an active component name;
        /// no host or a closed drawing counts as not blocked.
        /// </summary>
        private bool BlockEditModeCheck(int quesNo = -1)
        {
            if (dsApp == null)
                return false;
            bool isBlockEdit = dsApp.IsBlockEdit;
            string editiedCompName = "";
            dsi.dsGetCommandOptionResult_e opRes;
            var doc = (quesNo == -1 ? currentQuestion : lstOfQuestionObjs[quesNo]).QuesDocDataObj.Document;
            if (doc == null)
                return false;
            doc.GetCommandOptionString(dsi.dsCommandOptionString_e.dsCommandOptionString_GetActComp, out editiedCompName, out opRes);
            if (isBlockEdit || editiedCompName != "")
            {
                // Block edit takes precedence in the message when both hold.
                string modeName = isBlockEdit ? "Block Edit mode": editiedCompName !="" ? "Edit Component mode ": "Block Edit mode";
                LastErrorMsg = "Validation is not allowed in " + modeName +". Please exit "+modeName +" to continue.";
            }
            return (editiedCompName != "" || isBlockEdit);
        }

        /// <summary>
        /// Validates question index quesNo (0-based, -1 for current). After the common, specific
        /// and entity checks it exports the current profile to curr_profile.xml in examTempDir for
        /// the question to read, evaluates, stamps validation times, marks the response Completed
        /// on disk and writes UserInput.json. Returns false when a check fails, evaluation throws
        /// or the question reports an error message.
        /// </summary>
        public bool ValidateQuestion(int quesNo = -1)
        {
            var currQuestion = quesNo == -1 ? currentQuestion : lstOfQuestionObjs[quesNo];
            // This failure returns without copying the question's error message, unlike the two
            // checks below.
            if (!currQuestion.CommonPreValidationCheck(mdlCstmData))
            {
                Logger.Log("Common Prevalidation Check Failed");
                return false;
            }

            if (!currQuestion.SpecificPreValidationCheck())
            {
                Logger.Log("Specific Prevalidation Check Failed");
                preValidationErrorHandling(currQuestion);
                return false;
            }

            if (!currQuestion.CheckCommonCustDataEntities())
            {
                Logger.Log("Exam Entities Prevalidation Check Failed");
                preValidationErrorHandling(currQuestion);
                return false;
            }

            bool bVal = false;
            try
            {
                ExportProfileinDir(examTempDir, "curr_profile.xml");
                string outer_exported_profile_path = Path.Combine(examTempDir, "curr_profile.xml");
                // Records when the profile snapshot used for this evaluation was taken.
                currQuestion.QuesDocDataObj.ExportProfileTimeStamp = DateTimeOffset.UtcNow.TimeOfDay;
                currQuestion.GetInfo("profilePath", outer_exported_profile_path, typeof(string));
                currQuestion.EvaluateQuestion();
                currQuestion.QuesDocDataObj.ValidationTimeStamp = DateTimeOffset.UtcNow.TimeOfDay;
                currQuestion.splitJsonObj.Response.ResponseValidationTimeStamp = DateTimeOffset.UtcNow.TimeOfDay;
                // Completed is written even when the question then reports an error message below.
                SetResponseStatus(currQuestion, ResponseStatus.Completed);
                userIp.UserIpForSaveAndValidate = userYesNoInp;
                UserInputPath = Path.Combine(examTempDir, "UserInput.json");
                WriteJsonFile(UserInputPath, userIp);
                if (currQuestion.LastErrorMessage != null)
                {
                    LastErrorMsg = currQuestion.LastErrorMessage;
                    Logger.Log(currQuestion.LastErrorMessage);
                    currQuestion.LastErrorMessage = null;
                    bVal = false;
                }
                else
                {
                    Logger.Log("Question validated");
                    bVal = true;
                }
            }
            catch (Exception)
            {
                LastErrorMsg = "Validation failed for question " + currQuestion.splitJsonObj.SplitQuestion.QuesID;
                Logger.Log("Validation failed for question " + currQuestion.splitJsonObj.SplitQuestion.QuesID);
                bVal = false;
            }
            finally
            {
                    // Runs on every path that gets past the three checks.
                    currQuestion.CleanValidationVar();
            }

            return bVal;
        }

        /// <summary>
        /// Moves the question's error message into LastErrorMsg and clears it on the question.
        /// </summary>
        private void preValidationErrorHandling(QuestionParent currQuestion)
        {
            LastErrorMsg = currQuestion.LastErrorMessage;
            Logger.Log(currQuestion.LastErrorMessage);
            currQuestion.LastErrorMessage = null;
        }

        /// <summary>
        /// Validates drawings at the end of the exam after refreshing which are closed; closed ones
        /// are only listed. With isMaxTime every open drawing is saved and validated, otherwise
        /// only those whose response was saved but never validated. Results of each validation are
        /// not checked; both lists go 1-based into UserInput.json.
        /// </summary>
        internal void ForcedValidation(bool isMaxTime)
        {
             RevalidateOpenDocuments();

            List<string> forcedValidationList = new List<string>();
            List<string> closedDocuments = new List<string>();

            for (int i = 0; i < lstOfQuestionObjs.Count; i++)
            {
                var queDocData = lstOfQuestionObjs[i].QuesDocDataObj;

                if (queDocData != null)
                {
                    if (queDocData.Document == null)
                    {
                        closedDocuments.Add((i + 1).ToString());
                    }

                    else
                    {
                        if (isMaxTime)
                        {
                            MarkDocumentAsSaved(i);

                            // A drawing in block edit is saved but not validated, yet still listed
                            // as forced.
                            if (preValidate(i))
                            {
                                ValidateQuestion(i);
                            }
                            forcedValidationList.Add((i + 1).ToString());
                        } 
                        else
                        if (lstOfQuestionObjs[i].splitJsonObj.Response?.ResponseValidationTimeStamp == TimeSpan.Zero && lstOfQuestionObjs[i].splitJsonObj.Response?.ResponseSaveTimeStamp != TimeSpan.Zero)
                        {
                            MarkDocumentAsSaved(i);

                            if (preValidate(i))
                            {
                                ValidateQuestion(i);
                            }
                            forcedValidationList.Add((i + 1).ToString());
                        }
                    }
                }
            }

            userIp.ForcedValidatedQuestions = forcedValidationList.ToArray();
            userIp.ClosedDocumentsQuestions = closedDocuments.ToArray();
            UserInputPath = Path.Combine(examTempDir, "UserInput.json");
            WriteJsonFile(UserInputPath, userIp);
            Logger.Log("ForcedValidation Done");
        }

        /// <summary>
        /// Counts responses per status into four slots indexed by the ResponseStatus value, so each
        /// status value must lie in 0..3; null responses count as Unseen. After submission it reads
        /// Result.json, otherwise the in-memory responses.
        /// </summary>
        public List<int> GetStatusdetails(bool isSubmitted)
        {
            List<int> statusCount = new List<int>(new int[4]);
            List<Response> lstResponse = new List<Response>();
            if (isSubmitted)
            {
                // The first Result .json found under resultDir; if none, all four counts stay
                // zero.
                var merRes = GetFilePath(resultDir, "json", new string[] { "Result" }, null).FirstOrDefault();
                if (merRes != null)
                {
                    var mergeJson = GetJsonObjectFromFile<MergeResponseJson>(merRes,true);
                    lstResponse = mergeJson.Response;
                }
            }
            else
            {

                for (int i = 0; i < lstOfQuestionObjs.Count; i++)
                {
                    Response response = lstOfQuestionObjs[i].splitJsonObj.Response;
                    lstResponse.Add(response);
                }
            }
            foreach (var response in lstResponse)
            {
                if (response == null)
                {
                    statusCount[(int)ResponseStatus.Unseen]++;
                }
                else
                {
                    statusCount[(int)response.ResStatus]++;
                }
            }
            return statusCount;
        }

        /// <summary>
        /// quesNo is a 0-based index here.
        /// </summary>
        public ResponseStatus GetCurrentStatusOfQ(int quesNo)
        {
            var response = lstOfQuestionObjs[quesNo].splitJsonObj.Response;
            return response.ResStatus;
        }

        /// <summary>
        /// Deletes the stamp folder holding examTempDir (the whole %TEMP%\&lt;stamp&gt; tree) and
        /// WIPDwgDir; returns false with a message when examTempDir is empty or missing.
        /// </summary>
        public bool DeleteAllTempFiles()
        {
            bool bSuccess = false;
            var checkFolder = Path.GetDirectoryName(examTempDir);
            if (!string.IsNullOrEmpty(checkFolder) && Directory.Exists(examTempDir))
            {
                Directory.Delete(checkFolder, true);
                if (Directory.Exists(WIPDwgDir))
                    Directory.Delete(WIPDwgDir, true);
                bSuccess = true;
            }
            else
            {
                LastErrorMsg = "An unexpected error occurred. Please restart your application.\n Still the issue persist, please contact exam administrator.";
            }
            return bSuccess;
        }


        private void CommandPreNotify(string command, dsi.Document Document)
        {
        }

        /// <summary>
        /// A command whose name contains "options" that ends without error marks the current
        /// question's drawing dirty, so CheckValidationStatus treats it as needing validation.
        /// </summary>
        private void CommandPostNotify(string command, dsi.Document Document)
        {
            if (currentQuestion == null) return;
            if (command.ToLower().Contains("options") && dsApp.GetCommandMessage().GetLastError() == dsi.dsError_e.dsError_None)
                currentQuestion.QuesDocDataObj.IsDocDirty = true;
        }

        /// <summary>
        /// Removes each system menu entry whose id contains "saveas", storing its API id and
        /// 1-based position in the per-exam settings for AddSaveASCmd; with several matches the
        /// last one's values remain.
        /// </summary>
        private void RemoveSaveASCmd()
        {
            object[] items = (object[])dsApp.GetActiveWorkspace().GetRibbonSystemMenu().GetRibbonSystemMenuItems();
            // items is an array taken before any removal, so removing an entry doesn't shift the
            // recorded positions.
            for (var i = 0; i < items.Count(); i++)
            {
                dsi.RibbonSystemMenuItem sysMenuItem = (dsi.RibbonSystemMenuItem)items[i];
                if (sysMenuItem.GetID().ToString().ToLower().Contains("saveas"))
                {
                    SetNdSaveAppSettingProp("apiUid", sysMenuItem.GetApiID(), false);
                    SetNdSaveAppSettingProp("SaveAsPos", (i + 1).ToString(), false);
                    sysMenuItem.Remove();
                }
            }
        }

        /// <summary>
        /// Replaces each question's Response with its saved &lt;QuesID&gt;_Res.json where that file
        /// exists; the others keep the response loaded from their split file.
        /// </summary>
        public void GetResponseObjs()
        {
            for (int i = 0; i < lstOfQuestionObjs.Count; i++)
            {
                var queObj = lstOfQuestionObjs[i];
                string respFilePath = CombineWithinDir(responseDir, queObj.splitJsonObj.SplitQuestion.QuesID + "_Res.json");

                if (File.Exists(respFilePath))
                {
                    queObj.splitJsonObj.Response = GetEncryptedJsonObjFromFile<Response>(respFilePath);
                }
            }
        }

        /// <summary>
        /// Puts Save As back at the stored position with a fixed label and id; nothing happens when
        /// either stored value is empty.
        /// </summary>
        internal void AddSaveASCmd()
        {
            dsi.RibbonSystemMenu ribbonSysMenu = dsApp.GetActiveWorkspace().GetRibbonSystemMenu();
            string apiUid = GetAppSettingpro("apiUid",false);

            dsi.dsRibbonItemType_e itemType = dsi.dsRibbonItemType_e.dsRibbonItemType_SystemMenuItem;
            string label = "Save &As...";
            string id = "ID_SAVEAS";

            string saveAsPos = GetAppSettingpro("SaveAsPos",false);

            if (!string.IsNullOrEmpty(apiUid) && !string.IsNullOrEmpty(saveAsPos))
            {
                ribbonSysMenu.InsertRibbonSystemMenuItem(apiUid, itemType,int.Parse(saveAsPos), label, id);
            }
        }

        /// <summary>
        /// Discards the current answer by closing the drawing without saving, deleting the working
        /// file, recreating an Unseen response, and reopening it from its own input drawing.
        /// </summary>
        public void ResetResponse()
        {
            // Keeps OnActiveDocumentChanged silent while the drawing is closed and reopened;
            // cleared again at the end.
            bForceDocChange = true;
            string[] ArrPath = new string[] { currentQuestion.QuesDocDataObj.DocPath };
            string[] ArrName = new string[] { currentQuestion.QuesDocDataObj.Name };
            string[] inputPath = new string[] { currentQuestion.QuesDocDataObj.InputDocPath };
            // 1-based position of the current question, used as the number for the reopened
            // drawing.
            int idx = lstOfQuestionObjs.FindIndex(queObj => queObj == currentQuestion) + 1;
            dsApp.CloseDocument(ArrPath[0], false);
            // The paths were captured above because this drops the question's document record.
            currentQuestion.QuesDocDataObj = null;
            if (File.Exists(ArrPath[0]))
            {
                File.Delete(ArrPath[0]);
            }
            // The new response has ResponseFileCDChk false, so OpenDWGFile copies the input
            // drawing again and re-stamps it. The Unseen status stays in memory; no response file
            // is written here.
            CreateResponseObj(currentQuestion.splitJsonObj);
            // Print configuration questions also undo config changes through ResetMapFile.
            if (currentQuestion.splitJsonObj.SplitQuestion.QuesCategory.ToLower() == "printconfiguration")
            {
                ResetMapFile();
            }
            OpenDWGFile(ArrName, ArrPath, inputPath, idx.ToString());
            bForceDocChange = false;
        }

        /// <summary>
        /// Deletes print config files listed in the live config.map but not in the copy saved at
        /// exam start, then puts the saved copy back.
        /// </summary>
        public void ResetMapFile()
        {
            var ConfigFiles = GetCFGPthCreatedDuringExam();
            if (ConfigFiles?.Count>0)
            {
                foreach(var file in ConfigFiles)
                {
                    File.Delete(file);
                }
            }
            ReplaceWithOriginalMapFile();
        }

        /// <summary>
        /// questionIdx is a 0-based index.
        /// </summary>
        public string GetCategory(int questionIdx)
        {
            var category= lstOfQuestionObjs[questionIdx].splitJsonObj.SplitQuestion.QuesCategory.ToString();
            return category;
        }

        /// <summary>
        /// Returns the value attribute of the first &lt;setting&gt; element anywhere whose name
        /// attribute equals settingName; null when none matches, "" for an empty path.
        /// </summary>
        private static string GetProfileSettingValue(string xmlFilePath, string settingName)
        {
            if(!string.IsNullOrEmpty(xmlFilePath))
                {
                XName settingsElement = XName.Get("setting");
                XName nameAttribute = XName.Get("name");
                XName valueAttribute = XName.Get("value");

                var doc = XDocument.Load(xmlFilePath);
                var settingValue = doc.Descendants(settingsElement)
                    .FirstOrDefault(e => (string)e.Attribute(nameAttribute) == settingName)
                    ?.Attribute(valueAttribute)?.Value;
                return settingValue;
            }
            return string.Empty;    
        }

        /// <summary>
        /// True only when both profiles agree on drawingprintingconfiguration and on
        /// print_settings_path.
        /// </summary>
        private static bool CompareSettingValue(string xmlPath1, string xmlPath2)
        {
            string SettingName = "drawingprintingconfiguration";
            string settingValue1 = GetProfileSettingValue(xmlPath1, SettingName);
            string settingValue2 = GetProfileSettingValue(xmlPath2, SettingName);

            // A user profile without the flag gets one inferred from the first two characters of
            // the host version: below 25 gives "1", otherwise "0". A version starting "24" gives
            // "1", one starting "25" gives "0", and an unparsable prefix parses as 0 and gives
            // "1".
            if (string.IsNullOrEmpty(settingValue2))
            {
                if (!string.IsNullOrEmpty(buildVersion))
                {
                    Logger.Log("Build Version of application : " + buildVersion);

                    int.TryParse(buildVersion.Substring(0, 2), out int buildVersionNumber);

                    settingValue2 = (buildVersionNumber < 25) ? "1" : "0";
                }
            }

            string printSettingsPathSetting = "print_settings_path";
            string printSettingsPath1 = GetProfileSettingValue(xmlPath1, printSettingsPathSetting);
            string printSettingsPath2 = GetProfileSettingValue(xmlPath2, printSettingsPathSetting);

            Logger.Log("Drawing printing configuration value in existing user profile: " + settingValue2);
            Logger.Log("Print Setting Path value in existing user profile: " + printSettingsPath2);

            return (settingValue1 == settingValue2) && 
            (printSettingsPath1 == printSettingsPath2);
        }

        private void ChangeVal(object obj)
        {
        }

        /// <summary>
        /// Keeps a copy of the user's config.map at the top of examTempDir so
        /// ReplaceWithOriginalMapFile and GetCFGPthCreatedDuringExam can restore and compare it
        /// later.
        /// </summary>
        public void MakeCopyOfOriginalConfigMap()
        {
            string orignalConfigMapPath = GetConfigMapPth();
            if (orignalConfigMapPath != null)
            {
                string fileName = Path.GetFileName(orignalConfigMapPath);
                string copiedFilePath = Path.Combine(examTempDir, fileName);
                CopyFile(orignalConfigMapPath, copiedFilePath);
                Logger.Log("Original Config map file copied to exam directory");
            }
            else
            {
                Logger.Log("Original Config map file not found");
            }
        }

        /// <summary>
        /// Looks for config.map, in any case, directly in the user data "Print Settings" folder and
        /// returns null when not found. Only the path lookup is guarded; GetFiles on a missing
        /// folder throws to the caller.
        /// </summary>
        private string GetConfigMapPth()
        {
            string print_cfg_path = "config.map";
            string UsrDataPath = string.Empty;
            string printconfigDirPath = string.Empty;
            try
            {
                UsrDataPath = dsApp.GetSystemFiles().GetUserDataPath();
                printconfigDirPath = Path.Combine(UsrDataPath,( "Print Settings")); 

            }
            catch (Exception)
            {
                Logger.Log("Unable to access Print Settings path");
            }

            if (!string.IsNullOrEmpty(printconfigDirPath))
            {
                var files = Directory.GetFiles(printconfigDirPath);
                foreach (string file in files)
                {
                    if (print_cfg_path.Equals(Path.GetFileName(file), StringComparison.OrdinalIgnoreCase))
                    {
                        Logger.Log("Print Configuration config.map file found");
                        return file;
                    }
                }
                Logger.Log("config.map file not found in Print Configuration directory");
                return null;
            }
            else
            {
                Logger.Log("Print Configuration directory not found");
                return null;
            }
        }

        /// <summary>
        /// Copies the exam print config (UtilityFnctns.configFilePath) into Result under its own
        /// name and the live config.map as "Res" plus its name. Returns true only when the config
        /// copy works; the map copy is just logged. Also sets utilityFnctns, which
        /// DltExmCfgNdReplcWithOrgnlMap needs.
        /// </summary>
        private bool CopyPrintConfigFilesInRes()
        {
            bool success = false;
            utilityFnctns = UtilityFnctns.GetInstance(dsApp);
            if (utilityFnctns != null)
            {
                string sourcePrintConfigPth = UtilityFnctns.configFilePath;
                string orignalConfigMapPath = GetConfigMapPth();

                if (!string.IsNullOrEmpty(sourcePrintConfigPth) && File.Exists(sourcePrintConfigPth))
                {
                    string fileName = Path.GetFileName(sourcePrintConfigPth);
                    string copiedFilePath = Path.Combine(resultDir, fileName);
                    if (CopyFile(sourcePrintConfigPth, copiedFilePath))
                    {
                        success = true;
                        Logger.Log("Copied exam print config file to result directory");
                    }
                    if (!string.IsNullOrEmpty(orignalConfigMapPath) && File.Exists(orignalConfigMapPath))
                    {
                        string cfgMapName = Path.GetFileName(orignalConfigMapPath);
                        String destFilePath = Path.Combine(resultDir, "Res" + cfgMapName);

                        if (CopyFile(orignalConfigMapPath, destFilePath))
                        {
                            // File copy was successful
                            Logger.Log("Copied exam print .map file to result directory.");
                        }
                        else
                        {
                            // File copy failed
                            Logger.Log("Failed to copy exam print .map file.");
                        }
                    }
                    else
                    {
                        Logger.Log("Print .map file for exam not found.");
                    }
                }
                else
                {
                    Logger.Log("Print Config file of  exam not found. ");
                }
            }
            return success;
        }

        /// <summary>
        /// Deletes the given file and reports true for any non-empty path.
        /// </summary>
        private bool DltExamPrintConfig(string printConfigPth)
        {
            bool success = false;
            if (!string.IsNullOrEmpty(printConfigPth))
            {
                string fileName = Path.GetFileName(printConfigPth);
                File.Delete(printConfigPth);
                success = true;
                Logger.Log(fileName + " : print config deleted");
            }
            else
            {
                Logger.Log("Print Config file of  exam not found. ");
            }
            return success;
        }

        /// <summary>
        /// Deletes the exam print config and restores the saved config.map; does nothing unless
        /// CopyPrintConfigFilesInRes has set utilityFnctns.
        /// </summary>
        private void DltExmCfgNdReplcWithOrgnlMap()
        {
            if (utilityFnctns != null)
            {
                string examPrintConfigPth = UtilityFnctns.configFilePath;
                if (DltExamPrintConfig(examPrintConfigPth))
                {
                    ReplaceWithOriginalMapFile();
                }
            }
        }

        /// <summary>
        /// Copies the start-of-exam config.map from examTempDir over the live one. The exclude
        /// "Resconfig" keeps the "Resconfig.map" copy in Result, which the recursive search would
        /// also find, from being picked.
        /// </summary>
        private void ReplaceWithOriginalMapFile()
        {
            string orignalConfigMapPath = GetConfigMapPth();
            string origninalConfigMapPathInExamTempDir = GetFilePath(examTempDir, "map", new string[] { "config" }, new string[] { "Resconfig" }).FirstOrDefault();

            if (!string.IsNullOrEmpty(orignalConfigMapPath) && !string.IsNullOrEmpty(origninalConfigMapPathInExamTempDir))
            {
                CopyFile(origninalConfigMapPathInExamTempDir, orignalConfigMapPath);
            }
            else
            {
                Logger.Log("map config file is missing");
                return;
            }
        }

        /// <summary>
        /// Lists config files referenced by the live config.map but absent from the copy saved at
        /// exam start, compared ignoring case; if the saved map lists A.cfg and the live one A.cfg
        /// and B.cfg, the result is &lt;Print Settings&gt;\B.cfg. Empty when either map is missing.
        /// </summary>
        private List<string> GetCFGPthCreatedDuringExam()
        {
            List<string> uniqueConfigPathsCreatedDuringExam = new List<string>();

            string orignalConfigMapPath = GetConfigMapPth();
            string origninalConfigMapPathInExamTempDir = GetFilePath(examTempDir, "map", new string[] { "config" }, new string[] { "Resconfig" }).FirstOrDefault();
            string examPrintConfigDir = Path.GetDirectoryName(orignalConfigMapPath);

            if ((string.IsNullOrEmpty(origninalConfigMapPathInExamTempDir) || !File.Exists(origninalConfigMapPathInExamTempDir)) || ((string.IsNullOrEmpty(orignalConfigMapPath) || !File.Exists(orignalConfigMapPath))))
            {
                Logger.Log("Exam config map file not found");
                return uniqueConfigPathsCreatedDuringExam;
            }

            // Relative names in both maps resolve against the live map's folder, so the same name
            // yields the same path on both sides.
            var origPrintConfigPaths = ExtractConfigs(origninalConfigMapPathInExamTempDir, examPrintConfigDir);
            var examPrintConfigPaths = ExtractConfigs(orignalConfigMapPath, examPrintConfigDir);


            foreach (var configPath in examPrintConfigPaths)
            {
                if (!origPrintConfigPaths.Contains(configPath, StringComparer.OrdinalIgnoreCase))
                {
                    uniqueConfigPathsCreatedDuringExam.Add(configPath);
                }
            }

            return uniqueConfigPathsCreatedDuringExam;
        }

        /// <summary>
        /// Reads Name attributes of Config elements under the root's Configs element; names with
        /// ":" or a leading "/" are kept as they are, others joined to printConfigPath. A map with
        /// no Configs element gives an empty list.
        /// </summary>
        private List<string> ExtractConfigs(string xmlFilePath, string printConfigPath)
        {
            var uniqueConfigPaths = new List<string>();

            // Load the XML file into an XDocument
            XDocument xmlDoc = XDocument.Load(xmlFilePath);

            // Extract the absolute paths from the "Name" attributes of the Config elements
            var configElements = xmlDoc.Root.Element("Configs");
            if (configElements == null)
            {
                return uniqueConfigPaths;
            }

            foreach (var configElement in configElements.Elements("Config"))
            {
                var nameAttr = configElement.Attribute("Name");
                if (nameAttr != null)
                {
                    string configPath = nameAttr.Value;

                    if (configPath.Contains(":") || configPath.StartsWith("/"))
                    {
                        uniqueConfigPaths.Add(configPath);
                    }
                    else
                    {
                        string fullConfigPath = Path.Combine(printConfigPath, configPath);
                        uniqueConfigPaths.Add(fullConfigPath);
                    }

                }
            }
            return uniqueConfigPaths;
        }

        /// <summary>
        /// Finds an installed program's uninstall command by display-name substring, ignoring case,
        /// searching machine-wide first and then per user; null when nothing matches. The registry
        /// view is the process's default one.
        /// </summary>
        public string FindUninstallString(string appName)
        {
            // Search in HKLM
            string uninstallString = SearchInRegistry(Registry.LocalMachine, appName);

            // If not found, search in HKCU
            if (string.IsNullOrEmpty(uninstallString))
            {
                uninstallString = SearchInRegistry(Registry.CurrentUser, appName);
            }

            return uninstallString;
        }

        private string SearchInRegistry(RegistryKey rootKey, string appName)
        {
            using (RegistryKey key = rootKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (key == null) return null;

                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        string displayName = subKey?.GetValue("DisplayName") as string;

                        // The first matching subkey in enumeration order wins.
                        if (!string.IsNullOrEmpty(displayName) && displayName.IndexOf(appName, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return subKey.GetValue("UninstallString") as string;
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Static and shared by all instances because the static CompareSettingValue reads it; set
        /// through GetBuildVersion in the constructor.
        /// </summary>
        private static string buildVersion;

        /// <summary>
        /// Keeps the previous value when there is no host.
        /// </summary>
        private string GetBuildVersion()
        {
            if (dsApp != null)
                buildVersion = dsApp.GetVersion();

            return buildVersion;
        }
        /// <summary>
        /// Makes the exam profile active if it isn't, using the stored folder stamp as its name
        /// when profileName is empty. True when it is already active or activation works; false
        /// when activation fails or there is no profile manager.
        /// </summary>
        public bool CheckAndActivateExamProfile()
        {
            bool bSetActiveProfile = false;

            if(string.IsNullOrEmpty(profileName))
            {
                profileName = GetAppSettingpro("ExamFolderName", false);
            }

            if (dsProfileManager != null && profileName!=null)
            {
                if(dsProfileManager.GetActiveProfile() == profileName)
                {
                    bSetActiveProfile = true;
                }    
                else
                {
                    bSetActiveProfile = dsProfileManager.SetActiveProfile(profileName);
                    if (!bSetActiveProfile)
                    {
                        Logger.Log("Exam profile activation failed : contact exam administrator.");
                        return false;
                    }
                    Logger.Log("Exam Profile Activated");
                }
            }
            return bSetActiveProfile;
        }
        #region UnusedCode
        private bool TestingProfileChanges(string prflPath)
        {
            bool success = false;

            XDocument profileFile = XDocument.Load(prflPath);

            if (profileFile != null)
            {
                var reportEnable = profileFile.Descendants("setting")
                                    .FirstOrDefault(e => (string)e.Attribute("name") == "reportmissingxrefsenabled");

                if (reportEnable != null)
                {
                    reportEnable.Attribute("value").Value = "0";
                    success = true;
                }
                profileFile.Save(prflPath);
            }

            return success;

        }
        #endregion
        /// <summary>
        /// A change to any application option, whatever its value type, counts as a modification of
        /// the current question's drawing, as do the four handlers below.
        /// </summary>
        private void OnAppOptionBoolChanged(dsi.dsApplicationOptionBool_e option)
        {
            OnDocumentModified(true);
        }

        private void OnAppOptionDoubleChanged(dsi.dsApplicationOptionDouble_e option)
        {
            OnDocumentModified(true);
        }
        private void OnAppOptionInt16Changed(dsi.dsApplicationOptionInt16_e option)
        {
            OnDocumentModified(true);
        }
        private void OnAppOptionInt32Changed(dsi.dsApplicationOptionInt32_e option)
        {
            OnDocumentModified(true);
        }

        private void OnAppOptionStringChanged(dsi.dsApplicationOptionString_e option)
        {
            OnDocumentModified(true);
        }
    }
}
