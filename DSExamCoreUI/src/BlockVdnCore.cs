/*
 * Grades block-related answers in the active DraftSight drawing against validation steps from a
 * split JSON question, and writes each result into the matching response validation. Validate
 * walks the validations in order and branches on the first two steps. It checks either a block
 * definition (entity count, attribute defaults) or block instances (attribute values, instance
 * count, location). Instance checks find the instance sitting on a point tagged with custom data
 * and cache it in a dictionary keyed by that tag, so a later attribute check reuses it;
 * CleanValidationVar drops that cache. Entities are matched by the string in their
 * "DraftsightExam" custom data, compared case-insensitively.
 */
using DraftSight.Interop.dsAutomation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DSExamCoreUI
{
	internal class BlockVdnCore : QuestionParent
	{
		/// <summary>
		/// Maps a custom-data tag to the block instance found on that tag's reference point. Only
		/// CheckPositionOfBlockInst fills it, and the first instance stored for a tag is kept.
		/// </summary>
		private Dictionary<string, IBlockInstance> BlockInstanceWithCstmData;
		EntityHelper entityHelper;
		

		/// <summary>
		/// Tolerance for X and Y only; Z is never compared. Example: reference x 10.00005 against
		/// instance x 10.0 differs by 0.00005, which is within 0.0001, so it matches.
		/// </summary>
		private const double diffConstant = 0.0001;
		/// <summary>
		/// The active document is captured once here, so every check reads the document that was
		/// active at construction.
		/// </summary>
		public BlockVdnCore(DraftSight.Interop.dsAutomation.Application app, SplitJSON splitJSON)
		{
			dsApp = app;
			dsDoc = dsApp.GetActiveDocument();
			splitJsonObj = splitJSON;
			entityHelper=dsApp.GetEntityHelper();
		}		

		public override void Validate()
		{
			Logger.Log("----------------Block Validation ------------");
			string blockName = "";
			Validation[] validations = splitJsonObj.SplitQuestion.Validation;
			// One slot per validation, defaulting to false, so any validation that is skipped or
			// falls through counts as wrong.
			checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
			ResponseValidation[] respValidationList = splitJsonObj.Response.ResponseValidationList;
			// A fresh cache per run keeps instances matched in an earlier run from satisfying this
			// one.
			BlockInstanceWithCstmData = new Dictionary<string, IBlockInstance>();
			for (int i = 0; i < validations.Length; i++)
			{
				Validation validn = splitJsonObj.SplitQuestion.Validation[i];
				if (validn.steps != null && validn.steps.Length != 0)
				{
					string step1 = validn.steps[0];
					string sub_part_id = validn.id;
					bool ischild = CheckSubPart(sub_part_id);
					// A sub-part is graded only when the validation just before it passed;
					// otherwise its slot stays false and its response is left untouched. This
					// indexing assumes a child is never at position 0.
					if (!ischild || (ischild && checkCorrectAnswer[i-1]))
					{
						if (step1 == "BlockDefinition")
						{
							string step2 = validn.steps[1];
							if (step2 == "CreateBlock")
							{
								blockName = GetValueByAttrName(validn.steps.Skip(2).ToArray(), "blockName");
								string enttCount = GetValueByAttrName(validn.steps.Skip(2).ToArray(), "EntityCount");
								var customData = validn.SpecObjAttribute;
								// SpecObjAttribute may hold "tag:count", and only the tag is
								// matched here; for example "Tag1:4" becomes "Tag1".
								if (!string.IsNullOrWhiteSpace(customData) && customData.Contains(':'))
								{
									customData = customData.Split(':')[0];
								}
								checkCorrectAnswer[i] = CheckBlockAvailability(blockName, enttCount, customData);
							}
							else if (step2 == "Block Attributes")
							{
								// Everything after the "defaultvalues" marker (any case) is read
								// as name:value pairs; without the marker the slot stays false.
								int valuesIndex = Array.FindIndex(validn.steps, t => t.ToLower() == "defaultvalues");
								if (valuesIndex != -1)
								{
									blockName = GetValueByAttrName(validn.steps.Skip(2).ToArray(), "blockName");
									string[] attributeArr = validn.steps.Skip(valuesIndex + 1).ToArray();
									checkCorrectAnswer[i] = CheckBlockAttributes(blockName, attributeArr);
								}
							}
						}
						else if (step1 == "BlockInstance" )
						{							
							string subStep = validn.steps[1];
							if (subStep == "Block Attributes")
							{
								string blockInstName = validn.steps[2];
								// The "values" marker works the same way for instances. Here
								// SpecObjAttribute is used whole, not split on a colon.
								int valuesIndex = Array.FindIndex(validn.steps, t => t.ToLower() == "values");
								if (valuesIndex != -1)
								{
									blockName = GetValueByAttrName(validn.steps, "blockName");
									string[] attributeArr = validn.steps.Skip(valuesIndex + 1).ToArray();
									checkCorrectAnswer[i] = CheckBlockInstanceAttr(blockName, validn.SpecObjAttribute, attributeArr);
								}
							}
							else if (subStep== "CheckInstanceCount")
							{
								string instCnt= GetValueByAttrName(validn.steps.Skip(1).ToArray(), "InstanceCount");
								blockName = GetValueByAttrName(validn.steps, "blockName");
								checkCorrectAnswer[i] = CheckInstanceCnt(blockName, instCnt);
							}
							else if (subStep == "BlockInstLocation")
							{								
								blockName = GetValueByAttrName(validn.steps, "blockName");
								checkCorrectAnswer[i] = CheckBlockInstance(blockName,validn.SpecObjAttribute);
							}
						}
						// Adding IsCorrect property to ResponseValidation for that validn
						ResponseValidation respValidn = Array.Find<ResponseValidation>(respValidationList, respValidnItem => respValidnItem.SubPartID == validn.id);
						respValidn.IsCorrect = checkCorrectAnswer[i];
					}
				}

			}
		}
		/// <summary>
		/// For each "tag:count" entry, counts tagged entities inside every block definition, plus
		/// tagged objects of the types listed at the same index of CustDataTypeSpecList. Fails with
		/// LastErrorMessage set when the total is below count. Example: "Tag1:5" with 3 in blocks
		/// and 1 in the drawing gives 4 &lt; 5, so false. Entries without a colon are skipped.
		/// </summary>
		public override bool SpecificPreValidationCheck()
		{
			for (int j = 0; j < CustDataSpecList.Count; j++)
			{
				var item = CustDataSpecList[j];
				if (!string.IsNullOrWhiteSpace(item) && item.Contains(':'))
				{
					string[] custDataCnt = item.Split(':');
					// int.Parse throws if the count part is not a number.
					int enttCountInNotificationItem = int.Parse(custDataCnt[1]);
					int enttCountInDwg = 0;
					//Get count of lamps in dwg
					foreach (BlockDefinition blk in (object[])dsDoc.GetBlockDefinitions())
					{
						if (blk != null)
						{
							// In question version 3, the TRANSFORMER block definition is left out
							// of the count.
							if (splitJsonObj.SplitQuestion.QPVersion == 3)
							{
								if (string.Equals(blk?.GetName(), "TRANSFORMER"))
									continue;
							}

							blk.GetEntities(out object entityTypes, out object Entities);
							if (entityTypes != null)
							{
								object[] blockEntities = (object[])Entities;
								dsObjectType_e[] etypes = (dsObjectType_e[])entityTypes;
								// Both arrays come from the same GetEntities call, so index k
								// refers to the same entity in each.
								for (int k = 0; k < etypes.Length; k++)
								{
									if (ContainsCustomData(blockEntities[k], custDataCnt[0]))
									{
										enttCountInDwg++;
									}
								}
							}
						}
					}
					List<dsObjectType_e> checkTypes = new List<dsObjectType_e>();
					foreach (string typeString in CustDataTypeSpecList[j])
					{
						if (!typeString.Equals("None"))
						{
							// Each type name is mapped to its enum member by the "ds{Name}Type"
							// pattern, for example "Point" to dsPointType; "None" adds nothing.
							dsObjectType_e checkType = (dsObjectType_e)GetEnumInt(typeof(dsObjectType_e), "ds" + typeString + "Type");
							checkTypes.Add(checkType);
						}
					}
					object[] taggedObjs = GetObjByCstmData(checkTypes, custDataCnt[0]);
					enttCountInDwg += taggedObjs.Length;

					if (enttCountInNotificationItem > enttCountInDwg)
					{
						LastErrorMessage = "Exam Entities are deleted";
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Passes only when the definition exists, an instance of it sits on the point tagged
		/// custData, and every name:value pair in AttrArr matches that instance. Names are trimmed
		/// and compared case-insensitively; values have all spaces removed. Example: pair "Rated
		/// Power : 40 W" becomes name "Rated Power" and value "40W", which matches an instance
		/// value "40w".
		/// </summary>
		private bool CheckBlockInstanceAttr(string blockName, string custData, string[] AttrArr)
		{
			bool blkInstAttrIsCorrect = true;

			BlockDefinition block = dsDoc.GetBlockDefinition(blockName);
			if (block == null)
			{
				Logger.Log("Block Attributes Check: Block Defination Not found for " + blockName + " block");
				LastErrorMessage = "Mandatory block definition - " + blockName + " deleted.";
				
				blkInstAttrIsCorrect = false;
			}
			else
			{
				//checking the Block instance only if it not yet found				
				if(BlockInstanceWithCstmData  == null || !BlockInstanceWithCstmData.ContainsKey(custData) )
				{					
						object[] blkInst = block.GetBlockInstances();					
						if (blkInst == null)
						{
							Logger.Log("No instances found of block " + blockName);
					}
					else 
					{
							// The return value is ignored; success shows only as a new cache
							// entry, which the lookup below reads.
							CheckPositionOfBlockInst(custData,blkInst);
					}  
				}
				//Block Instance in correct position
				if (BlockInstanceWithCstmData != null && BlockInstanceWithCstmData.ContainsKey(custData))
				{
					IBlockInstance blockInstance = BlockInstanceWithCstmData[custData];
					if (blockInstance != null)
					{
						object[] attrInsts = blockInstance.GetAttributeInstances();
						if (attrInsts != null)
						{
							List<AttributeInstance> attributeInstances = new List<AttributeInstance>();
							Array.ForEach(attrInsts, y => { AttributeInstance inst = (AttributeInstance)y; attributeInstances.Add(inst); Logger.Log("BlockInst Attribute Check : Attribute: " + inst.GetName() + " and Value: " + inst?.Value + " for block " + blockName,true); });
							
							// Each listed attribute must be on the instance with that value. Each
							// entry must contain a colon, or mandatoryAttr[1] is out of range.
							for (int i = 0; i < AttrArr.Length; i++)
							{
								string[] mandatoryAttr = AttrArr[i].Split(':');
								var mandAtribute = mandatoryAttr[0].Trim();
								var mandValue = mandatoryAttr[1].Trim().Replace(" ", "");
								AttributeInstance attrInst = attributeInstances.Find(t => string.Compare(t.GetName().Trim(), mandAtribute, StringComparison.OrdinalIgnoreCase) == 0);
								if (attrInst != null)
								{
									if (string.Compare(attrInst?.Value.Replace(" ", ""), mandValue, StringComparison.OrdinalIgnoreCase) == 0)
									{
										continue;
									}
								}
								// The first missing or mismatched attribute ends the loop with a
								// failure.
								blkInstAttrIsCorrect = false;
								break;
							}
						}
					}
					else
					{
						blkInstAttrIsCorrect = false;
					}
				}
				else
				{
					Logger.Log("BlockInst Attribute Check :Block Instance Not Found at correct position",true);
						blkInstAttrIsCorrect = false;
				}
			}
			return blkInstAttrIsCorrect;
		}
		/// <summary>
		/// True only when instCnt parses and equals the exact number of instances. Example: "3"
		/// passes with 3 instances and fails with 4; a non-numeric count always fails.
		/// </summary>
		private bool CheckInstanceCnt(string blockName,string instCnt)
		{
			bool result = false;
			bool instCntIsParsed = int.TryParse(instCnt, out int instCntNum);
			BlockDefinition block = dsDoc.GetBlockDefinition(blockName);
			if (block == null)
			{
				Logger.Log("Block Attributes Check: Block Defination Not found for " + blockName + " block");
				LastErrorMessage = "Mandatory block definition - " + blockName + " deleted.";
				result = false;
			}
			else
			{
				object[] blkInst = block.GetBlockInstances();
				if (blkInst != null)
				{				
					Logger.Log(String.Format("BlockInst Count Check: Block Instance count {0} for block {1}", blkInst?.Length, blockName),true);
					if (instCntIsParsed && blkInst != null && blkInst.Length == instCntNum)
					{
						result = true;
					}					
				}
				else
				{
					Logger.Log("No instances found of block " + blockName);
				}
			}
			return result;
		}
		private bool CheckBlockInstance(string blockName,string custData)
		{			
			bool resultofBlkInst= true;
			BlockDefinition block = dsDoc.GetBlockDefinition(blockName);
			if (block == null)
			{
				Logger.Log("Block Attributes Check: Block Defination Not found for " + blockName + " block");
				LastErrorMessage = "Mandatory block definition - " + blockName + " deleted.";
				resultofBlkInst = false;
			}
			else
			{
				object[] blkInsts = block.GetBlockInstances();		
				// custData is a comma-separated list of tags with no trimming, so "A,B" needs an
				// instance on point A and another on point B.
				string[] blkArray = custData.Split(',');
				Logger.Log(String.Format("BlockInst Check : Block Instances Position Check (Instance Count{0})",blkArray.Length),true);
				for (int count = 0;count < blkArray.Length;count++)
				{
					// No early exit, so every tag is tried and each match gets cached for later
					// attribute checks.
					if(!CheckPositionOfBlockInst(blkArray[count], blkInsts))
					resultofBlkInst = false;
				}
			}

			return resultofBlkInst;
		}

		/// <summary>
		/// Uses the first point object carrying the tag as the reference and returns false if there
		/// is none. The first instance within tolerance in X and Y is cached under the tag, and the
		/// search stops there.
		/// </summary>
		private bool CheckPositionOfBlockInst(string custData,object [] blockInsts)
		{
			bool instPosition = false;			
			object[] refPoints = GetObjByCstmData(dsObjectType_e.dsPointType, custData);
			if (refPoints == null || refPoints.Length == 0)
			{
				Logger.Log("BlockInst Position Check : Obj With Custom Data " + custData + " Not found",true);
				return false;
			}

			IPoint refPoint = (IPoint)refPoints[0];
			refPoint.GetPosition(out double x1, out double y1, out double z1);
			Logger.Log(String.Format("BlockInst Position Check : Ref Position x:{0} y:{1} z:{2}", x1, y1, z1),true);

			// Checking the position of block Inst
			if (blockInsts != null)
			{
				Logger.Log("BlockInst Position Check:Validating the position of Block Instances :- ",true);
				for (int i = 0; i < blockInsts.Length; i++)
				{
					BlockInstance blockInst = (BlockInstance)blockInsts[i];
					blockInst.GetPosition(out double x2, out double y2, out double z2);					
					Logger.Log(String.Format("BlockInst Position Check: Block Instance Position x:{0} y:{1} z:{2}", x2, y2, z2), true);
					if (Math.Abs(x1 - x2) <= diffConstant && Math.Abs(y1 - y2) <= diffConstant)
					{
						instPosition = true;
						if (!BlockInstanceWithCstmData.ContainsKey(custData))
						{							
							BlockInstanceWithCstmData.Add(custData,(IBlockInstance)blockInst);						
						}
						break;						
					}
				}
			}

			return instPosition;
		}
		/// <summary>
		/// Passing needs CheckBlockEntities to succeed and the count of tagged entities to equal
		/// the expected count.
		/// </summary>
		private bool CheckBlockAvailability(string blockName, string enttCount, string customData)
		{
			bool result = false;
			bool enttCountisParsed = int.TryParse(enttCount, out int enttCountNum);
			BlockDefinition blockDefn = dsDoc.GetBlockDefinition(blockName);
			int lampenttInBlk = 0;
			if (blockDefn == null)
			{
				Logger.Log("Block Availability Check: Block Definition " + blockName + " Not Found",true);
				result = false;
			}
			else
			{
				
				// If enttCount does not parse, enttCountNum is 0, so only a block with no entities
				// besides its attribute definitions can pass.
				if (CheckBlockEntities(blockDefn, enttCountNum, customData, out lampenttInBlk))
				{
					result = true;
				}
				Logger.Log("Block Availability Check: One or more entities in Block " + blockName + " did not ",true);

			}
			// This also runs when the definition is missing; the result is already false then.
			if (lampenttInBlk != enttCountNum)
			{
				Logger.Log(String.Format("Block Availability Check: Entity Count in Block {0} is {1} ", blockName,lampenttInBlk));
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Counts polylines on layer "Lamp" whose tag matches. The shared dsSelectionFilter is
		/// cleared first so no earlier filter types carry over.
		/// </summary>
		private int CheckLampEntitiesInDwg(string custmData)
		{
			int cnt = 0;
			dsSelectionFilter.Clear();
			dsSelectionFilter.AddEntityType(dsObjectType_e.dsPolyLineType);			
			string[] layerFilter = { "Lamp" };
			dsSketchManager.GetEntities(dsSelectionFilter, layerFilter, out object _, out object entities);
			if (entities != null)
			{
				object[] sels = entities as object[];
				for (int i = 0; i < sels.Length; i++)
				{
					if (ContainsCustomData(sels[i], custmData))
					{
						cnt++;
					}
				}
			}
			return cnt;
		}
		/// <summary>
		/// Attribute definitions are left out of the count, and every other entity must carry the
		/// tag. Example: 4 entities with 1 attribute definition gives 3; if all 3 are tagged and 3
		/// are expected, it returns true with a count of 3. An untagged entity fails the check but
		/// the loop still counts the rest.
		/// </summary>
		private bool CheckBlockEntities(BlockDefinition block, int entityCount, string custmData, out int lampenttCountinBlk)
		{
			bool result = true;
			lampenttCountinBlk = 0;
			block.GetEntities(out object entityTypes, out object Entities);
			if (Entities != null)
			{
				object[] blockEntities = (object[])Entities;
				dsObjectType_e[] etypes = (dsObjectType_e[])entityTypes;
				dsObjectType_e[] attrList = Array.FindAll(etypes, (type => type == dsObjectType_e.dsAttributeDefinitionType));
				Logger.Log(String.Format("Block Entities Check : Entity Count in Block {0} is {1}",block?.GetName(), (blockEntities.Length - attrList.Length)),true);
				if ((blockEntities.Length - attrList.Length) != entityCount)
				{
					result = false;
				}
				// Check for Lamp Entities in blocks					
				for (int j = 0; j < blockEntities.Length; j++)
				{

					if(etypes[j] != dsObjectType_e.dsAttributeDefinitionType)
					{
						if (ContainsCustomData(blockEntities[j], custmData))
						{
							lampenttCountinBlk++;
						}
						else
						{
							Logger.Log("Block Entities Check : Incorrect entity found in block.",true);
							result = false;
						}
					}
				}
			}
			else
			{
				Logger.Log("Block Entities Check: Entites Not found In Block",true);
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Same matching rules as the instance check, but against each attribute definition's
		/// default Value, trimmed and with spaces removed; a null name or value never matches.
		/// </summary>
		private bool CheckBlockAttributes(string blockName, string[] attributeArr)
		{
			bool result = true;
			BlockDefinition block = dsDoc.GetBlockDefinition(blockName);
			if (block == null)
			{
				Logger.Log("Block Attributes Check: Block Defination Not found for " + blockName + " block");
				LastErrorMessage = "Mandatory block definition - " + blockName + " deleted.";
				result = false;
			}
			else
			{
				object[] attrDefs = block.GetAttributeDefinitions();
				if (attrDefs != null)
				{
					List<AttributeDefinition> attributeDefinitions = new List<AttributeDefinition>();
					Array.ForEach(attrDefs, y => { AttributeDefinition inst = (AttributeDefinition)y; attributeDefinitions.Add(inst); Logger.Log("Block Attributes Check : Attribute: " + inst?.Name + " and Value: " + inst?.Value + " for block " + blockName,true); });
					Logger.Log("Block Attributes Check: Block Attribute and Values :- ",true);
					for (int i = 0; i < attributeArr.Length; i++)
					{
						string[] mandatoryAttr = attributeArr[i].Split(':');
						var mandAtribute = mandatoryAttr[0].Trim();
						var mandValue = mandatoryAttr[1].Trim().Replace(" ", "");
						AttributeDefinition attrDef = attributeDefinitions.Find(t => string.Compare(t?.Name?.Trim(), mandAtribute, StringComparison.OrdinalIgnoreCase) == 0);
						if (attrDef != null)
						{
							if (string.Compare(attrDef?.Value?.Trim().Replace(" ", ""), mandValue, StringComparison.OrdinalIgnoreCase) == 0)
							{
								continue;
							}
						}
						result = false;
						break;
					}
				}
				else
				{
					Logger.Log("Block Attributes Check: Attributes Not Found on block " + block?.GetName(),true);
					result = false;
				}
			}
			return result;
		}	
		private bool ContainsCustomData(object entity,string customDataToChk)
		{
			// Reads the string at index 0 of the entity's "DraftsightExam" custom data.
			entityHelper.GetCustomData(entity, "DraftsightExam").GetStringData(0, out string cData);
			// Lower-casing both sides makes the tag match case-insensitive.
			if (cData.ToLower() == customDataToChk.ToLower())
				return true;
				return false;
		}
		public override void CleanValidationVar()
		{
			// Validate creates a new dictionary, so the cache only lives from Validate until this
			// call.
			BlockInstanceWithCstmData = null;
		}
	}
}
