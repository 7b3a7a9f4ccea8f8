/*
 * Grades one drawing question by running each validation entry from the question's JSON against
 * the open DraftSight drawing, then recording pass or fail on the matching response entry.
 * Validate reads the first step string of an entry and dispatches to a check. Each check finds
 * entities by custom data or by layer and compares their geometry or properties with the answers
 * in the remaining steps. All checks share the document, sketch manager and one selection filter
 * set up in the constructor, so each entity query clears and refills that filter first.
 * Coordinates and distances are compared within diffConst. Line and polyline weight or style set
 * to ByLayer is judged by the layer's value.
 */
namespace DSExamCoreUI
{
    using DraftSight.Interop.dsAutomation;
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    internal class Geometry3 : QuestionParent
    {
        MathUtility dsMathUtility;
        /// <summary>
        /// Tolerance for coordinate and distance comparisons: values within 0.001 count as equal,
        /// so 10.0004 matches 10.
        /// </summary>
        private const double diffConst = 0.001;
        /// <summary>
        /// Stores the application and the parsed question, then derives the document handles. The
        /// null-conditional chain leaves those handles null when no document is active instead of
        /// throwing. The entity helper and math utility come from the application and are requested
        /// in every case.
        /// </summary>
        public Geometry3(DraftSight.Interop.dsAutomation.Application app, SplitJSON splitJSON)
        {
            this.dsApp = app;
            this.splitJsonObj = splitJSON;
            // The question's drawing may not be open yet (none is while the paper is uploaded):
            // InitializeAllPointers sets these from it when the question is opened.
            this.dsDoc = app.GetActiveDocument();
            this.dsSelectionManager = this.dsDoc?.GetSelectionManager();
            this.dsSelectionFilter = this.dsSelectionManager?.GetSelectionFilter();
            this.dsModel = this.dsDoc?.GetModel();
            this.dsSketchManager = this.dsModel?.GetSketchManager();
            this.eh = this.dsApp.GetEntityHelper();
            this.dsMathUtility = this.dsApp.GetMathUtility();

        }

        /// <summary>
        /// Entries are graded in list order because a child sub-part reads the result of the entry
        /// just before it.
        /// </summary>
        public override void Validate()
        {
            Logger.Log("----------------Geometry 3 Validation ------------");
            // Without a document no entity can be queried, so the method returns before writing
            // any response.
            if (this.dsDoc == null)
            {
                Logger.Log("Geometry 3 Validation : Document Not Found", true);
                return;
            }
            var validationList = this.splitJsonObj.SplitQuestion.Validation;
            // A fresh all-false array on each run, so an entry with an unknown step name, or with
            // its marker missing, is recorded as wrong.
            checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
            var respValidationList = this.splitJsonObj.Response.ResponseValidationList;
            for (int i = 0; i < validationList.Length; i++)
            {
                Validation validn = this.splitJsonObj.SplitQuestion.Validation[i];
                // Entries without steps are skipped, and their response is left as it was.
                if (validn.steps == null || validn.steps.Length == 0)
                    continue;
                string step = validn.steps[0];
                string subPartID = validn.id;

                bool isChildSubPart = CheckSubPart(subPartID);

                // A child sub-part is graded only when the entry immediately before it passed;
                // otherwise it is skipped and its response is not written. This requires that a
                // child is never the first entry.
                if (isChildSubPart && !checkCorrectAnswer[i - 1])
                {
                    continue;
                }
                if (string.Equals(step, "ChangeGazeboPosition", StringComparison.OrdinalIgnoreCase))
                {
                    
                    // Everything after the step name is passed as the attribute list, for example
                    // the East and North distances.
                    checkCorrectAnswer[i] = CheckGazeboPosition(validn.SpecObjAttribute, validn.steps.Skip(1).ToArray());
                }

                else if (string.Equals(step, "CheckInstance", StringComparison.OrdinalIgnoreCase))
                {
                    checkCorrectAnswer[i] = CheckPositionOfTreeInstace(validn.SpecObjAttribute, validn.steps.Skip(1).ToArray());
                }

                else if (string.Equals(step, "CreateLayer", StringComparison.OrdinalIgnoreCase))
                {
                    // The steps carry a layername attribute and a LayerProps marker, and
                    // everything after the marker is a list of name:value pairs. For example,
                    // [..., "LayerProps", "colorindex:3"] passes ["colorindex:3"].
                    string layerName = GetValueByAttrName(validn.steps, "layername");
                    int idx = Array.IndexOf(validn.steps, "LayerProps");
                    if (idx != -1)
                    {
                        checkCorrectAnswer[i] = CheckLayer(layerName, validn.steps.Skip(idx + 1).ToArray());
                    }
                }

                else if (string.Equals(step, "CheckLayerEntitiesCnt", StringComparison.OrdinalIgnoreCase))
                {
                    string layerName = GetValueByAttrName(validn.steps, "layername");
                    // The marker must read LayerEntites exactly, since IndexOf is case-sensitive;
                    // the Type:count pairs follow it.
                    int idx = Array.IndexOf(validn.steps, "LayerEntites");
                    if (idx != -1)
                    {
                        checkCorrectAnswer[i] = CheckLayerEntities(layerName, validn.steps.Skip(idx + 1).ToArray());
                    }
                }

                else if (string.Equals(step, "CheckLineProp", StringComparison.OrdinalIgnoreCase))
                {
                    string layerName = GetValueByAttrName(validn.steps, "layername");
                    // The prop:value pairs after LineProps are checked against every line and
                    // polyline on the layer.
                    int idx = Array.IndexOf(validn.steps, "LineProps");
                    if (idx != -1)
                    {
                        checkCorrectAnswer[i] = CheckLineAllProps(layerName, validn.steps.Skip(idx + 1).ToArray());
                    }
                }
                else if (step == "CheckHatchPattern")
                {
                    string ans = GetValueByAttrName(validn.steps, "PatternName");
                    checkCorrectAnswer[i] = CheckHatchType(validn.SpecObjAttribute, ans);
                }

                // Only entries that reach this point get IsCorrect written; the response is
                // matched by sub-part ID.
                var respValidn = Array.Find(respValidationList, respValidnItem => respValidnItem.SubPartID == validn.id);
                respValidn.IsCorrect = checkCorrectAnswer[i];
            }
        }

        /// <summary>
        /// CustData is a comma-separated list of tags that must include patioLine3, patioLine2 and
        /// gazebo1, each naming an entity to find. A missing tag or entity fails the check. The
        /// gazebo passes when its centre lies East units in X and North units in Y from the two
        /// reference lines.
        /// </summary>
        private bool CheckGazeboPosition(string CustData, string[] attr)
        {
            var parameters = CustData.Split(',');
            var index = Array.IndexOf(parameters, "patioLine3");
            if (index == -1)
            {
                return false;
            }
            var line = GetObjByCstmData(dsObjectType_e.dsLineType, parameters[index]);
            if (line == null || line.Length == 0)
            {
                Logger.Log("Gazebo Position Check : Object With Custom Data " + parameters[index] + " Not Found", true);
                return false;
            }
            Line refline1 = (Line)line[0];
            double refX1, refY1, refX2, refY2;
            refline1.GetFirstPoint(out refX1, out refY1, out _);
            refline1.GetSecondPoint(out refX2, out refY2, out _);
            Logger.Log($"Ref 1 Corner Points x1:{refX1} y1:{refY1} x2:{refX2} y2:{refY2}", true);
            double line1RefX = 0;
            // Only a vertical patioLine3 supplies the X reference; if its ends differ in X,
            // line1RefX stays 0.
            if (Math.Abs(refX1 - refX2) < diffConst)
            {
                line1RefX = refX2;
            }

            index = Array.IndexOf(parameters, "patioLine2");
            if (index == -1)
            {
                return false;
            }
            line = GetObjByCstmData(dsObjectType_e.dsLineType, parameters[index]);
            if (line == null || line.Length == 0)
            {
                Logger.Log("Gazebo Position Check : Object With Custom Data " + parameters[index] + " Not Found", true);
                return false;
            }
            Line refline2 = (Line)line[0];
            double refX3, refY3, refX4, refY4;
            refline2.GetFirstPoint(out refX3, out refY3, out _);
            refline2.GetSecondPoint(out refX4, out refY4, out _);

            Logger.Log($"Ref 2 Corner Points x1:{refX3} y1:{refY3} x2:{refX4} y2:{refY4}", true);
            double line2RefY = 0;
            // Only a horizontal patioLine2 supplies the Y reference; otherwise line2RefY stays 0.
            if (Math.Abs(refY3 - refY4) < diffConst)
            {
                line2RefY = refY4;
            }

            // double.Parse throws if the East or North value is not a number.
            double ansEast = double.Parse(GetValueByAttrName(attr, "East"));
            double ansNorth = double.Parse(GetValueByAttrName(attr, "North"));


            index = Array.IndexOf(parameters, "gazebo1");
            if (index == -1)
            {
                return false;
            }
            // find the pentagon polyline sketch by its custom data
            var gazeboObjs = GetObjByCstmData(dsObjectType_e.dsPolyLineType, parameters[index]);
            if (gazeboObjs == null || gazeboObjs.Length == 0)
            {
                Logger.Log("Geometry 3 Validation : Object With Custom Data " + parameters[index] + " Not Found", true);
                return false;
            }
            PolyLine pline = (PolyLine)gazeboObjs[0];
            if (pline != null)
            {
                // get all the vertex of polyline pentagon
                _Point[] vertexOfPentagon = GetVertexOfPolyline(pline);
                double pentaX, pentaY;
                _ = GetPosition(vertexOfPentagon, "center", out pentaX, out pentaY);
                Logger.Log($"Gazebo Position Check  : Gazebo Position x:{pentaX} y:{pentaY} and Ref Position x:{line1RefX} y:{line2RefY}", true);
                // Distances are absolute, so either side passes. Example: references X 10 and Y 5
                // with a centre at (25, 17) give 15 and 12, which passes for East 15 and North 12;
                // a centre at (-5, 17) passes as well.
                if (Math.Abs(Math.Abs(pentaX - line1RefX) - ansEast) <= diffConst && Math.Abs(Math.Abs(pentaY - line2RefY) - ansNorth) <= diffConst)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// CustData tags the reference block instances. Each reference position is shifted by the
        /// compass offsets in attr. Every instance of the blockName definition is then searched for
        /// one that sits at the shifted point.
        /// </summary>
        private bool CheckPositionOfTreeInstace(string CustData, string[] attr)
        {
            // isCorrect is never reset to false after a match, so one matching instance passes the
            // whole check. A missing block definition leaves it false.
            bool isCorrect = false;
            object[] instances = GetObjByCstmData(dsObjectType_e.dsBlockInstanceType, CustData);
            if (instances != null)
            {
                for (int i = 0; i < instances.Length; i++)
                {
                    ((IBlockInstance)instances[i]).GetPosition(out double refX, out double refY, out _);
                    Logger.Log($"Position of Tree Instance Check : Ref Position x:{refX} y:{refY}", true);
                    // Example: a reference at (100, 50) with South 20 and East 30 expects an
                    // instance at (130, 30).
                    updateRefCord(attr, ref refX, ref refY);

                    string blockName = GetValueByAttrName(attr, "blockName");
                    // The definition is looked up again for each reference instance; its name
                    // comes from the blockName attribute.
                    BlockDefinition blockDefinition = dsDoc.GetBlockDefinition(blockName);
                    if (blockDefinition == null)
                    {
                        Logger.Log("Position of Tree Instance Check : Block Definition " + blockName + " Not Found ", true);
                        isCorrect = false;
                        continue;
                    }
                    foreach (var inst in (object[])blockDefinition.GetBlockInstances())
                    {
                        ((IBlockInstance)inst).GetPosition(out double dsx, out double dsy, out _);
                        Logger.Log($"Position of Tree Instance Check : Position x:{dsx} y:{dsy}", true);
                        // The search stops at the first instance within diffConst on both axes.
                        if (Math.Abs(refX - dsx) <= diffConst && Math.Abs(refY - dsy) <= diffConst)
                        {
                            isCorrect = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                Logger.Log("Position of Tree Instance Check : Instances of Tree is Not Found", true);
            }

            return isCorrect;

        }

        /// <summary>
        /// Applies each compass offset found in attr: North and East add, South and West subtract.
        /// A direction counts as present when any entry starts with its name, ignoring case.
        /// Opposite directions both apply, so North 5 with South 2 moves Y by +3.
        /// </summary>
        private void updateRefCord(string[] attr, ref double refX, ref double refY)
        {
            if (Array.Find(attr, s => s.StartsWith("South", StringComparison.OrdinalIgnoreCase)) != null)
            {
                double south = double.Parse(GetValueByAttrName(attr, "South"));
                refY = refY - south;
            }
            if (Array.Find(attr, s => s.StartsWith("North", StringComparison.OrdinalIgnoreCase)) != null)
            {
                double north = double.Parse(GetValueByAttrName(attr, "North"));
                refY = refY + north;
            }
            if (Array.Find(attr, s => s.StartsWith("East", StringComparison.OrdinalIgnoreCase)) != null)
            {
                double east = double.Parse(GetValueByAttrName(attr, "East"));
                refX = refX + east;
            }
            if (Array.Find(attr, s => s.StartsWith("West", StringComparison.OrdinalIgnoreCase)) != null)
            {
                double west = double.Parse(GetValueByAttrName(attr, "West"));
                refX = refX - west;
            }
        }

        /// <summary>
        /// Every name:value pair must pass. Entries that do not split into exactly two parts are
        /// ignored, the loop stops at the first failure, and an empty list passes.
        /// </summary>
        private bool CheckLayer(string layerName, string[] attr)
        {
            bool IsCorrect = true;
            for (int i = 0; i < attr.Length; i++)
            {
                var nameValPair = attr[i].Split(':');
                if (nameValPair.Length == 2)
                {
                    if (!CheckLayerProps(layerName, nameValPair[0], nameValPair[1]))
                    {
                        IsCorrect = false;
                        break;
                    }
                }
            }

            return IsCorrect;
        }

        /// <summary>
        /// Matches the layer name to the drawing's layer names ignoring case, so "trees" finds
        /// "Trees", then compares one property. A property name outside the switch fails.
        /// </summary>
        private bool CheckLayerProps(string layerName, string prop, string ans)
        {
            LayerManager layerManager = dsDoc.GetLayerManager();
            string[] layerNames = GetLayerNames();
            layerName = Array.Find(layerNames, (l => string.Equals(l, layerName, StringComparison.OrdinalIgnoreCase)));
            Layer dsLayer = layerManager.GetLayer(layerName);

            if (dsLayer != null)
            {
                switch (prop.ToLower())
                {
                    case "colorindex":
                        {
                            var color = dsLayer.Color;
                            Logger.Log($"Geometry 3 Validation : Checking Layer Property {prop} : Value {color.GetColorIndex()} on Layer {layerName}", true);
                            // int.Parse needs a whole number, and the layer's colour index must
                            // equal it exactly.
                            if (color.GetColorIndex() == int.Parse(ans))
                            {
                                return true;
                            }
                            break;
                        }

                    case "lineweight":
                        {
                            // Text answers are tested by substring in a fixed order: "default",
                            // then "block", then "layer", each mapping to its dsLineWeight_e
                            // value. Any other answer takes its first run of digits and dots times
                            // 100, so "0.50 mm" becomes 50. If no branch sets val, it keeps -4.
                            var val = -4;
                            if (ans?.IndexOf("default", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                val = (int)dsLineWeight_e.dsLnWt_ByLwDefault;
                            }
                            else if (ans?.IndexOf("block", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                val = (int)dsLineWeight_e.dsLnWt_ByBlock;
                            }
                            else if (ans?.IndexOf("layer", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                val = (int)dsLineWeight_e.dsLnWt_ByLayer;
                            }
                            else
                            {
                                var m = Regex.Match(ans, @"[\d.]+");
                                if (m.Success)
                                {
                                    val = (int)(double.Parse(m.Value) * 100);
                                }
                            }
                            Logger.Log($"Geometry 3 Validation : Checking Layer Property {prop} : Value {dsLayer.LineWeight} on Layer {layerName}", true);
                            if ((int)dsLayer.LineWeight == val)
                            {
                                return true;
                            }
                            break;
                        }

                    case "linestyle":
                        {
                            bool isCorrect = false;
                            Logger.Log("Geometry 3 Validation : Checking Layer Property " + prop + " : Value " + dsLayer.LineStyle + " on Layer " + layerName, true);
                            // The layer's line style name must equal the answer, ignoring case.
                            if (string.Equals(dsLayer.LineStyle, ans, StringComparison.OrdinalIgnoreCase))
                            {
                                isCorrect = true;
                            }
                            return isCorrect;
                        }
                }
            }
            else
            {
                Logger.Log(layerName + " layer Not Found", true);
            }
            return false;
        }

        /// <summary>
        /// Fails at once when no layer matches the name ignoring case. After that, every Type:count
        /// pair must pass; malformed pairs are ignored and the loop stops at the first failure.
        /// </summary>
        private bool CheckLayerEntities(string layerName, string[] attr)
        {
            bool IsCorrect = true;
            string[] layerNames = GetLayerNames();
            layerName = Array.Find(layerNames, (s => s.Equals(layerName, StringComparison.OrdinalIgnoreCase)));
            if (layerName == null)
            {
                Logger.Log("Entities Check On Layer: Layer Not Found", true);
                return false;
            }

            for (int i = 0; i < attr.Length; i++)
            {
                var nameValPair = attr[i].Split(':');
                if (nameValPair.Length == 2)
                {
                    if (!CheckCntOfEntityOfType(layerName, nameValPair[0], nameValPair[1]))
                    {
                        IsCorrect = false;
                        break;
                    }
                }
            }
            return IsCorrect;
        }

        private bool CheckCntOfEntityOfType(string layerName, string typeString, string cntString)
        {
            // The type text is converted with GetEnumInt, and a result of 0 fails the pair without
            // any query.
            int entityType = GetEnumInt(typeof(dsObjectType_e), typeString);
            if (entityType != 0)
            {
                int cnt = int.Parse(cntString);
                // The filter is shared with CheckLinePropOnLayer, so clearing it stops types added
                // by an earlier query from being returned here too.
                dsSelectionFilter.Clear();
                dsSelectionFilter.AddEntityType((dsObjectType_e)entityType);
                dsSelectionFilter.Active = true;
                string[] layerFilter = { layerName };
                // Only the returned type array is read, and entries count when their type equals
                // the requested one.
                dsSketchManager.GetEntities(dsSelectionFilter, layerFilter, out dynamic dsObjTypes, out dynamic dsObjs);
                int entityCnt = 0;
                if (dsObjTypes != null)
                {
                    foreach (dsObjectType_e type in ((dsObjectType_e[])dsObjTypes))
                    {
                        if ((int)type == entityType)
                            entityCnt++;
                    }
                }
                Logger.Log($"Entities Check On Layer: Entity Type : {(dsObjectType_e)entityType} Count : {entityCnt} ", true);

                // The count is a minimum, not an exact match: expecting 4 passes with 5 on the
                // layer.
                if (entityCnt >= cnt)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks each prop:value pair against every line and polyline on the layer. The loop does
        /// not stop at a failure, so every property is evaluated and logged. One failure makes the
        /// result false, and an empty list passes.
        /// </summary>
        private bool CheckLineAllProps(string layerName, string[] attr)
        {
            bool IsCorrect = true;

            for (int i = 0; i < attr.Length; i++)
            {
                var nameValPair = attr[i].Split(':');
                if (!CheckLinePropOnLayer(layerName, nameValPair[0], nameValPair[1]))
                {
                    IsCorrect = false;
                }
            }
            return IsCorrect;
        }

        /// <summary>
        /// Queries the layer's lines and polylines again for each property, and all of them must
        /// satisfy it. The scan ends at the first failing entity. When the query returns no type
        /// array, the check fails.
        /// </summary>
        private bool CheckLinePropOnLayer(string layerName, string prop, string ans)
        {
            dsSelectionFilter.Clear();
            dsSelectionFilter.AddEntityType(dsObjectType_e.dsLineType);
            dsSelectionFilter.AddEntityType(dsObjectType_e.dsPolyLineType);
            dsSelectionFilter.Active = true;
            string[] layerFilter = { layerName };
            dsSketchManager.GetEntities(dsSelectionFilter, layerFilter, out dynamic dsObjTypes, out dynamic dsObjs);

            bool isCorrect = true;
            if (dsObjTypes != null)
            {
                var arrtypes = (dsObjectType_e[])dsObjTypes;
                // The two arrays are parallel: index i of the type array describes index i of the
                // object array.
                var arrdsLines = (object[])dsObjs;
                for (int i = 0; i < arrtypes.Length; i++)
                {
                    if (arrtypes[i] == dsObjectType_e.dsLineType)
                    {
                        var dsLine = (Line)arrdsLines[i];
                        if (CheckAnsWithLineProp(dsLine, prop, ans, layerName))
                        {
                            continue;
                        }
                        else
                        {
                            isCorrect = false;
                            break;
                        }
                    }
                    else if (arrtypes[i] == dsObjectType_e.dsPolyLineType)
                    {
                        var dsLine = (PolyLine)arrdsLines[i];
                        if (!CheckAnsWithPolyLineProp(dsLine, prop, ans, layerName))
                        {
                            isCorrect = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                isCorrect = false;
            }
            return isCorrect;
        }

        /// <summary>
        /// Compares one property of a single line. For weight and style, a line set to ByLayer that
        /// does not match the answer directly is judged by its layer's value through
        /// CheckLayerProps. Example: answer "0.50 mm", line ByLayer, layer weight 50 gives true.
        /// </summary>
        private bool CheckAnsWithLineProp(Line dsLine, string prop, string ans, string layerName)
        {
            switch (prop.ToLower())
            {
                case "lineweight":
                    {
                        bool isCorrect = false;
                        int val = -4;
                        if (ans?.IndexOf("default", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            val = (int)dsLineWeight_e.dsLnWt_ByLwDefault;
                        }
                        else if (ans?.IndexOf("block", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            val = (int)dsLineWeight_e.dsLnWt_ByBlock;
                        }
                        else if (ans?.IndexOf("layer", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            val = (int)dsLineWeight_e.dsLnWt_ByLayer;
                        }
                        else
                        {
                            var m = Regex.Match(ans, @"[\d.]+");
                            if (m.Success)
                            {
                                val = (int)(double.Parse(m.Value) * 100);
                            }
                        }
                        Logger.Log($"Geometry 3 Validation : Line Properties {prop} : Value {dsLine.LineWeight} of Line {dsLine.Handle}", true);

                        if ((int)dsLine.LineWeight == val)
                        {
                            isCorrect = true;
                        }
                        else
                        {
                            if (dsLine.LineWeight == dsLineWeight_e.dsLnWt_ByLayer)
                            {
                                isCorrect = CheckLayerProps(layerName, prop, ans);
                            }
                        }
                        return isCorrect;
                    }
                case "linestyle":
                    {
                        bool isCorrect = false;
                        Logger.Log("Geometry 3 Validation : Line Properties " + prop + " : Value " + dsLine.LineStyle + " of Line " + dsLine.Handle, true);

                        if (string.Equals(dsLine.LineStyle, ans, StringComparison.OrdinalIgnoreCase))
                        {
                            isCorrect = true;
                        }
                        else if (string.Equals(dsLine.LineStyle, "bylayer", StringComparison.OrdinalIgnoreCase))
                        {
                            isCorrect = CheckLayerProps(layerName, prop, ans);
                        }
                        return (isCorrect);
                    }
                case "linescale":
                    {
                        Logger.Log($"Geometry 3 Validation : Line Properties {prop} : Value {dsLine.LineScale} of Line {dsLine.Handle}", true);
                        // Exact floating-point equality with no tolerance, and no ByLayer
                        // fallback.
                        if (dsLine.LineScale == double.Parse(ans))
                        {
                            return true;
                        }
                        break;
                    }
                default:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Applies the same rules as CheckAnsWithLineProp to a polyline's weight, style and scale.
        /// </summary>
        private bool CheckAnsWithPolyLineProp(PolyLine dsLine, string prop, string ans, string layerName)
        {
            switch (prop.ToLower())
            {
                case "lineweight":
                    {
                        bool isCorrect = false;
                        int val = -4;
                        if (ans?.IndexOf("default", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            val = (int)dsLineWeight_e.dsLnWt_ByLwDefault;
                        }
                        else if (ans?.IndexOf("block", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            val = (int)dsLineWeight_e.dsLnWt_ByBlock;
                        }
                        else if (ans?.IndexOf("layer", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            val = (int)dsLineWeight_e.dsLnWt_ByLayer;
                        }
                        else
                        {
                            var m = Regex.Match(ans, @"[\d.]+");
                            if (m.Success)
                            {
                                val = (int)(double.Parse(m.Value) * 100);
                            }
                        }
                        Logger.Log($"Geometry 3 Validation : Line Properties {prop} : Value {dsLine.LineWeight} of Line {dsLine.Handle}", true);

                        if ((int)dsLine.LineWeight == val)
                        {
                            isCorrect = true;
                        }
                        else
                        {
                            if (dsLine.LineWeight == dsLineWeight_e.dsLnWt_ByLayer)
                            {
                                isCorrect = CheckLayerProps(layerName, prop, ans);
                            }
                        }
                        return isCorrect;
                    }
                case "linestyle":
                    {
                        bool isCorrect = false;
                        Logger.Log("Geometry 3 Validation : Line Properties " + prop + " : Value " + dsLine.LineStyle + "  of Line " + dsLine.Handle, true);

                        if (string.Equals(dsLine.LineStyle, ans, StringComparison.OrdinalIgnoreCase))
                        {
                            isCorrect = true;
                        }
                        else if (string.Equals(dsLine.LineStyle, "bylayer", StringComparison.OrdinalIgnoreCase))
                        {
                            isCorrect = CheckLayerProps(layerName, prop, ans);
                        }
                        return (isCorrect);
                    }
                case "linescale":
                    {
                        Logger.Log($"Geometry 3 Validation : Line Properties {prop} : Value {dsLine.LineScale} of Line {dsLine.Handle}", true);
                        if (dsLine.LineScale == double.Parse(ans))
                        {
                            return true;
                        }
                        break;
                    }
                default:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Examines only the first hatch that carries the custom data, and its pattern name must
        /// equal the answer ignoring case. If no hatch is found, the check fails.
        /// </summary>
        private bool CheckHatchType(string custData, string ans)
        {
            object[] obj = GetObjByCstmData(dsObjectType_e.dsHatchType, custData);
            if (obj == null || obj.Length == 0)
            {
                return false;
            }
            Hatch dSHatch = (Hatch)obj[0];
            if (dSHatch != null)
            {
                var hatchPattern = dSHatch.GetHatchPattern();
                if (hatchPattern != null)
                {
                    hatchPattern.GetHatchOrSolidData(out string patternName, out _, out _, out _, out _);
                    Logger.Log("HatchType Check --> Hatch Pattern :" + patternName, true);
                    if (string.Equals(patternName, ans, StringComparison.OrdinalIgnoreCase)) return true;
                }
            }
            else
            {
                Logger.Log("HatchType Check : Hatch Not Found", true);
            }
            return false;
        }

        /// <summary>
        /// Sorts the vertices and takes their mean, the centre of a regular polygon such as the
        /// pentagon. The position argument is unused.
        /// </summary>
        private bool GetPosition(_Point[] vertices, string position, out double xCenter, out double yCenter)
        {
            xCenter = 0;
            yCenter = 0;
            // Null input leaves the centre at (0, 0) and returns false; CheckGazeboPosition
            // ignores this flag.
            if (vertices != null)
            {
                GetSortedArray(vertices);
                // Example: vertices (0,0), (4,0), (4,2) and (0,2) average to (2, 1).
                xCenter = vertices.Average(v => v.X);
                yCenter = vertices.Average(v => v.Y);
                return true;
            }

            return false;
        }


        /// <summary>
        /// This method is used to get the the vertex of polyline
        /// </summary>
        /// <param name="dsPolyLine"> the dsPolyline we need to find the vertex</param>
        /// <returns> the vertex of the polyline</returns>
        private _Point[] GetVertexOfPolyline(PolyLine dsPolyLine)
        {
            _Point[] vertex = null;
            if (dsPolyLine != null)
            {
                // Makes one entry per vertex with Z set to 0; later code reads only X and Y.
                vertex = new _Point[dsPolyLine.GetVerticesCount()];
                for (int i = 0; i < dsPolyLine.GetVerticesCount(); i++)
                {
                    double X1 = 0, Y1 = 0;
                    dsPolyLine.GetVertexCoordinate(i, out X1, out Y1);
                    vertex[i] = new _Point(X1, Y1, 0);
                }
            }
            return vertex;
        }

        /// <summary>
        /// Nothing is reset here, since Validate allocates a new checkCorrectAnswer at the start of
        /// each run.
        /// </summary>
        public override void CleanValidationVar() { }
    }
}
