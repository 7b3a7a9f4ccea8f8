/*
 * Grades the application-options part of an exam question. Validate walks each validation entry of
 * the split question and dispatches on its first step to one check: DraftSight application
 * options, command options, a profile XML file, table data-cell alignment, or linear dimension
 * style settings. Each pass or fail goes into checkCorrectAnswer and is copied to the response
 * item with the same subpart id. GetInfo must supply the profile path before any profile check,
 * and CleanValidationVar clears it afterwards. When dsDoc is null, Validate returns early, leaving
 * every entry false and every response untouched.
 */
using DraftSight.Interop.dsAutomation;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DSExamCoreUI {
	internal class Question6_Validation : QuestionParent {

		/// <summary>
		/// Handles the "api" and "commandoptions" checks; Validate builds a new one on each call
		/// from the current application and document.
		/// </summary>
		Options_Validation optionValidation;

		/// <summary>
		/// Stays empty until GetInfo sets it, so a "profile" step run before that has no file to
		/// load.
		/// </summary>
		string profilePath = "";

		#region Constructors

		public Question6_Validation(DraftSight.Interop.dsAutomation.Application app, SplitJSON splitJson) {
			dsApp = app;
			splitJsonObj = splitJson;
		}

		#endregion Constructors

		#region Main Functions
		/// <summary>
		/// Reloads the XML on every call. It finds the /settings/group whose name attribute matches
		/// groupName, ignoring case, then the matching setting child, and returns that setting's
		/// value attribute. It still returns true with a null value when the setting has no value
		/// attribute. When either lookup fails, the result is false with an empty value.
		/// </summary>
		private bool ReadPropertyFromProfile(string groupName, string strSetting, out string actualValue) {
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external resources referenced by the profile file are not fetched
			// while it loads.
			xmlDoc.XmlResolver = null;
			// Load is not wrapped here, so a missing or unreadable file throws to the caller.
			xmlDoc.Load(profilePath);

			XmlNodeList nodes = xmlDoc.SelectNodes("/settings/group");

			XmlNode node;
			if (FindNodeInXml(nodes, groupName, out node)) {
				XmlNodeList settingsNodes = node.SelectNodes("setting");

				XmlNode settingNode;
				if (FindNodeInXml(settingsNodes, strSetting, out settingNode)) {
					actualValue = settingNode.Attributes["value"]?.Value;
					return true;
				}
			}

			actualValue = "";
			return false;
		}

		/// <summary>
		/// Acts only on the key "profilepath", in any case, with a declared type of string; every
		/// other key is ignored.
		/// </summary>
		public override void GetInfo(string InfoType, object info, Type typeObj) {
			if (InfoType.ToLower() == "profilepath" && typeObj == typeof(string)) {
				profilePath = info.ToString();
			}
		}

		/// <summary>
		/// Compares each node's name attribute with tofind, ignoring case. The loop never breaks,
		/// so when several nodes match, the last one wins.
		/// </summary>
		private bool FindNodeInXml(XmlNodeList list, string tofind, out XmlNode toFindNode) {
			bool retVal = false;
			toFindNode = null;
			for (int i = 0; i < list.Count; i++) {
				XmlNode node = list.Item(i);
				string nodeName = node.Attributes["name"]?.Value;

				if (0 == string.Compare(tofind, nodeName, StringComparison.OrdinalIgnoreCase)) {
					toFindNode = node;
					retVal = true;
				}

			}
			return retVal;
		}

		public override void Validate() {

			Logger.Log($"----------------Application Options Validation ------------");

			// Sized to the full validation list; entries that are skipped or have no matching case
			// stay false.
			checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
			ResponseValidation[] respList = splitJsonObj.Response.ResponseValidationList;

			if (dsDoc == null) {
				return;
			}
			// Built here, once InitializeAllPointers has set the document the command options are read from.
			optionValidation = new Options_Validation(dsApp, dsDoc);

			for (int i = 0; i < splitJsonObj.SplitQuestion.Validation.Length; i++) {
				Validation validn = splitJsonObj.SplitQuestion.Validation[i];

				// Entries with no steps are not graded, and their responses are not updated.
				if (validn.steps != null && validn.steps.Length > 0) {

					string id = validn.id;
					bool isSubpart = CheckSubPart(id);

					// A subpart is graded only when the entry just before it passed; otherwise it
					// stays false.
					if (!isSubpart || (isSubpart && checkCorrectAnswer[i - 1])) {

						// Only the first step is trimmed and lowercased for dispatch; later steps
						// are compared case by case as each branch needs.
						string lowNameVal = validn.steps[0].ToLower().Trim();

						switch (lowNameVal) {
							case "applicationoptions":
								UpdateSteps(validn); // legacy steps in the current form
								// After UpdateSteps, an old form such as ["applicationOptions",
								// "applicationoptionX", …] reads ["applicationOptions", "api",
								// "applicationoptionX", …]. Because of that, this exact "api" test
								// works.
								if (validn.steps[1] == "api") {
									checkCorrectAnswer[i] = optionValidation.ApplicationOptionsSwitch(validn);
								} else if (validn.steps[1].Equals("profile", StringComparison.OrdinalIgnoreCase)) {
									// Drops the dispatch word and "profile". For the enblzmwheel
									// form this leaves ["variables", "enblzmwheel", "short", "1"].
									string[] profileOptions = validn.steps.Skip(2).ToArray();
									checkCorrectAnswer[i] = CheckOptionFromProfileXML(profileOptions);
								}
								break;

							case "commandoptions":
								{
									checkCorrectAnswer[i] = optionValidation.CommandOptionSwitch(validn);
									break;
								}
							// Both spellings dispatch to the same check.
							case "tablecellallignment":
							case "tablecellalignment":
								{
									
									// Used when the entry gives no alignment name.
									string val = "middlecenter";

									if (validn.steps.Length > 1) {
										val = validn.steps[1];
									}

									checkCorrectAnswer[i] = CheckTableCellAlignment(val);
									break;

								}
							case "dimensionstyle":

								// Needs steps[1] through steps[3]. Other dimension subtypes leave
								// the entry false.
								if (validn.steps[1].ToLower().Trim() == "lineardimensionoptions") {

									if (validn.steps[2].ToLower().Trim() == "precision") {
										checkCorrectAnswer[i] = CheckLinDimOpsPrecision(validn.steps[3], validn.SpecObjAttribute);
									} else if (validn.steps[2].ToLower().Trim() == "suffix") {
										checkCorrectAnswer[i] = CheckLinDimOpsSuffix(validn.steps[3], validn.SpecObjAttribute);
									}

								}
								break;
							default:
								break;
						}

						// Copies the result onto the response whose SubPartID equals this entry's
						// id.
						ResponseValidation resp = Array.Find(respList, respValidnItem => respValidnItem.SubPartID == validn.id);
						resp.IsCorrect = checkCorrectAnswer[i];
					}
				}
			}



		}

		/// <summary>
		/// Rewrites steps in place, in two older forms, so that Validate can branch on steps[1]. An
		/// "applicationoption…" second step gets "api" inserted before it. A bare "enblzmwheel"
		/// entry is replaced by a full profile lookup.
		/// </summary>
		private void UpdateSteps(Validation validn) {
			if (validn.steps[1].IndexOf("applicationoption", StringComparison.OrdinalIgnoreCase)>=0) {

				List<string> newsteps = new List<string>(validn.steps);

				newsteps.Insert(1, "api");

				validn.steps = newsteps.ToArray();

				Logger.Log("AppOps Validation --> Steps were updated for id" + validn.id, true);

			} else if (validn.steps[1].ToLower().Trim() == "enblzmwheel") {
				// "short" sits between the setting name and the expected value.
				// CheckOptionFromProfileXML skips it because it takes the last element as the
				// expected value.
				List<string> steps = new List<string>
				{
					"applicationOptions", "profile", "variables", "enblzmwheel", "short", "1"
				};
				validn.steps = steps.ToArray();

				Logger.Log("AppOps Validation --> Steps were updated for id" + validn.id, true);
			}
		}

		/// <summary>
		/// Uses the first element as the group, the second as the setting name and the last as the
		/// expected value. Any elements in between are ignored. The comparison is an exact,
		/// case-sensitive string match, so a setting with no value attribute fails.
		/// </summary>
		private bool CheckOptionFromProfileXML(string[] profileOptions) {

			string group = profileOptions[0];
			string name = profileOptions[1];
			string expectedVal = profileOptions[profileOptions.Length - 1];

			bool success = ReadPropertyFromProfile(group, name, out string actualValue);

			Logger.Log($"AppOps Validation --> Value from profile {name}:{actualValue}", true);

			if (success && expectedVal == actualValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// With customData, reads precision from the first rotated dimension returned by
		/// GetObjByCstmData, through its dimension style user data. Without customData, reads it
		/// from the active dimension style. The enum is compared as its integer value, so
		/// correctValue must hold that integer; int.Parse throws on non-numeric text.
		/// </summary>
		private bool CheckLinDimOpsPrecision(string correctValue, string customData) {

			dsUnitPrecision_e actualValue = dsUnitPrecision_e.dsUnitPrecision_0;
			object dimens = null;

			if (customData != null) {

				dsObjectType_e type = dsObjectType_e.dsRotatedDimensionType;

				object[] dimensArr = GetObjByCstmData(type, customData);

				if (dimensArr == null || dimensArr.Length == 0) {
					return false;
				}


				dimens = dimensArr[0];

				if (dimens != null) {
					actualValue = ((RotatedDimension)dimens).GetGeneralDimension().GetDimensionStyleUserData().GetDimensionStyleLinearDimensionOptions().Precision;
				} else {
					return false;
				}

			} else {
				// Overwrites the shared dimStyle field as a side effect.
				dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
				actualValue = dimStyle.GetDimensionStyleLinearDimensionOptions().Precision;
			}


			Logger.Log($"AppOps Validation --> Dimension style precision value: {actualValue}", true);

			int actual = (int)actualValue;

			if (int.Parse(correctValue) == actual) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the dimension the same way as CheckLinDimOpsPrecision, but compares the suffix
		/// text by exact, case-sensitive equality. An empty expected suffix therefore matches a
		/// style with no suffix.
		/// </summary>
		private bool CheckLinDimOpsSuffix(string correctValue, string customData) {

			string actualValue = "";
			object dimens = null;

			if (customData != null) {

				dsObjectType_e type = dsObjectType_e.dsRotatedDimensionType;

				object[] dimensArr = GetObjByCstmData(type, customData);

				if (dimensArr == null || dimensArr.Length == 0) {
					return false;
				}

				dimens = dimensArr[0];

				if (dimens != null) {
					actualValue = ((RotatedDimension)dimens).GetGeneralDimension().GetDimensionStyleUserData().GetDimensionStyleLinearDimensionOptions().Suffix;
				} else {
					return false;
				}
			} else {
				dimStyle = dsDimensionStyleManager.GetActiveDimensionStyle();
				actualValue = dimStyle.GetDimensionStyleLinearDimensionOptions().Suffix;
			}

			Logger.Log($"AppOps Validation --> Suffix value: {actualValue}", true);

			if (actualValue == correctValue) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads matchType from the "variables" group of the profile and passes only on an exact
		/// string match with matchValue.
		/// </summary>
		private bool CheckEnblZoomWheel(string matchType, string matchValue) {

			string actualValue = "";
			bool success = ReadPropertyFromProfile("variables", matchType, out actualValue);

			Logger.Log("AppOps Validation --> Enable Zoom Wheel value: " + actualValue, true);

			if (success && matchValue == actualValue) {
				return true;
			}
			return false;

		}

		/// <summary>
		/// Maps matchType to the enum member through GetEnumInt, reads the option, and compares it
		/// as an integer. Expected text that does not parse always fails.
		/// </summary>
		private bool CheckOptionInt16_e(string matchType, string matchValue, string customData) {

			ApplicationOptions appOptions = dsApp.GetApplicationOptions();
			dsApplicationOptionInt16_e option = (dsApplicationOptionInt16_e)GetEnumInt(typeof(dsApplicationOptionInt16_e), matchType);

			int actualValue;
			appOptions.GetApplicationOptionInt16(option, out actualValue);

			bool parsed = int.TryParse(matchValue, out int expectedValue);

			Logger.Log($"AppOps Validation --> AppOpp Int16 value: {actualValue}", true);

			if (parsed && actualValue == expectedValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Works the same as the Int16 check, against the 32-bit option table.
		/// </summary>
		private bool CheckOptionInt32_e(string matchType, string matchValue, string customData) {

			ApplicationOptions appOptions = dsApp.GetApplicationOptions();
			dsApplicationOptionInt32_e option = (dsApplicationOptionInt32_e)GetEnumInt(typeof(dsApplicationOptionInt32_e), matchType);

			int actualValue;
			appOptions.GetApplicationOptionInt32(option, out actualValue);

			bool parsed = int.TryParse(matchValue, out int expectedValue);

			Logger.Log($"AppOps Validation --> AppOpp Int32 value: {actualValue}", true);

			if (parsed && actualValue == expectedValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// bool.TryParse accepts "true" or "false" in any case; other text, such as "1", fails.
		/// </summary>
		private bool CheckOptionBool_e(string matchType, string matchValue, string customData) {

			ApplicationOptions appOptions = dsApp.GetApplicationOptions();
			dsApplicationOptionBool_e option = (dsApplicationOptionBool_e)GetEnumInt(typeof(dsApplicationOptionBool_e), matchType);

			bool actualValue;
			appOptions.GetApplicationOptionBool(option, out actualValue);

			bool parsed = bool.TryParse(matchValue, out bool expectedValue);

			Logger.Log($"AppOps Validation --> AppOpp Bool value: {actualValue}", true);

			if (parsed && actualValue == expectedValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// double.TryParse uses the current culture, so the decimal separator in matchValue must
		/// follow it. The values must be exactly equal.
		/// </summary>
		private bool CheckOptionDouble_e(string matchType, string matchValue, string customData) {

			ApplicationOptions appOptions = dsApp.GetApplicationOptions();
			dsApplicationOptionDouble_e option = (dsApplicationOptionDouble_e)GetEnumInt(typeof(dsApplicationOptionDouble_e), matchType);

			double actualValue;
			appOptions.GetApplicationOptionDouble(option, out actualValue);

			bool parsed = double.TryParse(matchValue, out double expectedValue);

			Logger.Log($"AppOps Validation --> AppOpp Double value: {actualValue}", true);

			if (parsed && actualValue == expectedValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exact, case-sensitive comparison; a null option value matches only a null matchValue.
		/// </summary>
		private bool CheckOptionString_e(string matchType, string matchValue, string customData) {

			ApplicationOptions appOptions = dsApp.GetApplicationOptions();
			dsApplicationOptionString_e option = (dsApplicationOptionString_e)GetEnumInt(typeof(dsApplicationOptionString_e), matchType);

			string actualValue;
			appOptions.GetApplicationOptionString(option, out actualValue);

			Logger.Log("AppOps Validation --> AppOpp string value: " + actualValue, true);

			if (actualValue == matchValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Passes when any table on the listed layers has the expected data-cell alignment. If no
		/// table exists, or the alignment name is not in the enum, the result is false.
		/// </summary>
		private bool CheckTableCellAlignment(string alignmntVal) {

			int expectedAlignment = GetEnumInt(typeof(dsTableCellAlignment_e), alignmntVal);
			string[] layerNames = GetLayerNames();

			// Clearing first keeps entity types left in the shared filter by earlier checks from
			// widening this search.
			dsSelectionFilter.Clear();
			dsSelectionFilter.AddEntityType(dsObjectType_e.dsTableType);
			dsSelectionFilter.Active = true;

			object entityTypes, entityObjects;
			// GetEntities fills two parallel arrays, so types[index] describes entities[index].
			dsSketchManager.GetEntities(dsSelectionFilter, layerNames, out entityTypes, out entityObjects);

			if (entityObjects != null) {
				object[] entities = (object[])entityObjects;
				dsObjectType_e[] types = (dsObjectType_e[])entityTypes;

				for (int index = 0; index < types.Length; index++) {
					if (types[index] == dsObjectType_e.dsTableType) {
						dsTableCellAlignment_e alignment = ((Table)entities[index]).GetAlignment(dsTableCellType_e.dsTableCellType_Data);

						Logger.Log($"AppOps Validation --> table alignment value: {alignment}", true);

						// Returns at the first table whose data-cell alignment matches.
						if ((int)alignment == expectedAlignment) {
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Resets the profile path so that the next question must supply its own through GetInfo.
		/// </summary>
		public override void CleanValidationVar() {
			profilePath = "";
		}
		#endregion
	}
}
