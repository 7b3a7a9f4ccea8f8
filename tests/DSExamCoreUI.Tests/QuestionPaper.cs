using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using DSExamCoreUI;

namespace DSExamCoreUI.Tests
{
    /// <summary>
    /// Builds question papers in the exam's format: an encrypted .json paper and an exam profile
    /// .xml, zipped together.
    /// </summary>
    internal static class QuestionPaper
    {
        /// <summary>steps_en for plain steps: the inverse of the panel's StepAlgo(…, 2) then Decrypt.</summary>
        public static string StepsEn(params string[] steps)
        {
            string cipher = EncryptDecryptCls.Encrypt(string.Join(",", steps));
            var shifted = new StringBuilder(cipher.Length);
            foreach (char c in cipher)
            {
                if (char.IsLower(c)) shifted.Append((char)((c - 'a' + 2) % 26 + 'a'));
                else if (char.IsUpper(c)) shifted.Append((char)((c - 'A' + 2) % 26 + 'A'));
                else shifted.Append(c);
            }
            return shifted.ToString();
        }

        public static Validation Step(string id, int weightage, string steps, string specObjAttribute = null, string specObjAttrType = null)
        {
            return new Validation
            {
                id = id,
                statement = "Statement " + id,
                substatement = "",
                weightage = weightage,
                steps_en = StepsEn(steps.Split(',')),
                SpecObjAttribute = specObjAttribute,
                SpecObjAttrType = specObjAttrType,
            };
        }

        public static SupportinfFiles File(string fileType, byte[] data)
        {
            return new SupportinfFiles { FileType = fileType, FileData = Convert.ToBase64String(data) };
        }

        public static SupportinfFiles Drawing(string text) => File(".dwg", Encoding.UTF8.GetBytes(text));

        public static Questions Question(string id, string category, string text, Validation[] validation, params SupportinfFiles[] files)
        {
            return new Questions
            {
                QuestionId = id,
                QuestionValue = text,
                Category = category,
                Weightage = validation.Sum(v => v.weightage),
                SupportingFiles = files,
                QuestionDetails = new QuestionDetails { Validation = validation },
            };
        }

        public static RootObject Paper(string sessionId, params Questions[] questions)
        {
            return new RootObject
            {
                QuestionPaperId = "QP-" + sessionId,
                NumberOfQuestions = questions.Length,
                Questions = questions,
                TotalMarks = questions.Sum(q => q.Weightage),
                session_id = sessionId,
                QPVersion = 3.1,
            };
        }

        /// <summary>An exam profile: /settings/group/setting with name and value.</summary>
        public static string Profile(IDictionary<string, string> settings)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<settings>\n  <group name=\"Exam\">\n");
            foreach (var setting in settings)
            {
                xml.AppendFormat("    <setting name=\"{0}\" value=\"{1}\" />\n", setting.Key, setting.Value);
            }
            return xml.Append("  </group>\n</settings>\n").ToString();
        }

        /// <summary>Writes the ZIP: the encrypted paper and the profile; extra entries as given.</summary>
        public static string Zip(string path, RootObject paper, string profileXml, params KeyValuePair<string, string>[] extraEntries)
        {
            var entries = new List<KeyValuePair<string, string>>();
            if (paper != null)
            {
                string json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(paper);
                entries.Add(new KeyValuePair<string, string>("Paper.json", EncryptDecryptCls.Encrypt(json)));
            }
            if (profileXml != null)
            {
                entries.Add(new KeyValuePair<string, string>("ExamProfile.xml", profileXml));
            }
            entries.AddRange(extraEntries);

            if (System.IO.File.Exists(path)) System.IO.File.Delete(path);
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(entry.Key).Open()))
                    {
                        writer.Write(entry.Value);
                    }
                }
            }
            return path;
        }
    }
}
