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

        public static Validation Step(string id, int weightage, string steps, string specObjAttribute = null, string specObjAttrType = null, string statement = null)
        {
            return new Validation
            {
                id = id,
                statement = statement ?? "Statement " + id,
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

        /// <summary>geometry1: hide the Wall layer (its line is the exam entity WALL1).</summary>
        public static Questions Walls(string id = "DES-G1", params SupportinfFiles[] images) =>
            Question(id, "geometry1", "Hide the walls of the house.",
                new[] { Step("1", 5, "walls,visible,false", "WALL1", "Line", "Hide the layer Wall (Layer Wall: Shown=false).") },
                new[] { Drawing("Model\nLayer Name=Wall Color=Yellow\nLine Layer=Wall Start=0,0,0 End=100,0,0 CustomData=DraftSightExam:WALL1\n") }.Concat(images).ToArray());

        /// <summary>The candidate's right answer to Walls: the Wall layer hidden.</summary>
        internal static void HideWalls(ExamHost host) => host.EditDrawing(text => text.Replace("Color=Yellow", "Color=Yellow Shown=false"));

        /// <summary>applicationoptions: set the exam profile's option enblzmwheel to 1.</summary>
        public static Questions Option(string id = "DES-AO1") =>
            Question(id, "applicationoptions", "Change an application option.",
                new[] { Step("1", 5, "applicationoptions,profile,Exam,enblzmwheel,1", statement: "Set the option enblzmwheel to 1 (Tools > Options).") },
                Drawing("Model\n"));

        /// <summary>The exam profile; printing configuration "1" equals a new host user's print settings.</summary>
        public static string ExamProfile(string printingConfiguration = "1") =>
            Profile(new Dictionary<string, string> { ["drawingprintingconfiguration"] = printingConfiguration, ["enblzmwheel"] = "0" });

        /// <summary>A blank PNG of the given colour, for a question's image.</summary>
        public static SupportinfFiles Png(System.Drawing.Color colour)
        {
            using (var bitmap = new System.Drawing.Bitmap(96, 64))
            using (var png = new MemoryStream())
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap)) g.Clear(colour);
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                return File(".png", png.ToArray());
            }
        }

        /// <summary>
        /// The sample paper (tests/data/SamplePaper.zip has session SAMPLE-1): Walls with two
        /// images and Option, with an exam profile whose print settings equal a new user's.
        /// </summary>
        public static string Sample(string path, string sessionId = "SAMPLE-1", string printingConfiguration = "1") =>
            Zip(path, Paper(sessionId, Walls("DES-G1", Png(System.Drawing.Color.LightSteelBlue), Png(System.Drawing.Color.Khaki)), Option()), ExamProfile(printingConfiguration));

        /// <summary>A paper of its own session (a downloaded session can't be uploaded again).</summary>
        internal static string NewPaper(params Questions[] questions) => NewPaper("1", questions);

        internal static string NewPaper(string printingConfiguration, params Questions[] questions)
        {
            string session = "T-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            if (questions.Length == 0) questions = new[] { Walls(), Option() };
            return Zip(Path.Combine(TestEnvironment.Root, session + ".zip"), Paper(session, questions), ExamProfile(printingConfiguration));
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
