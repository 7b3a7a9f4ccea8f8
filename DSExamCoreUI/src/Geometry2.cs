/*
 * Grades a DraftSight drawing for one question. Validate walks the question's validation entries
 * and picks a checker by each entry's first step. It stores the result in checkCorrectAnswer and
 * copies it to the response entry with the same id; a sub-part entry is only checked when the
 * entry before it passed. Each checker finds reference entities by custom data, derives a
 * reference point or centre from them, and scans circles or arcs on a named layer for one matching
 * within diffConst. CheckRoundPad leaves its matched arc in padObj for CheckBlendPadToPatio, so
 * the pad entry must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DSExamCoreUI
{
    using DraftSight.Interop.dsAutomation;

    class Geometry2 : QuestionParent
    {
        #region GlobalVar

        private PolyLine gazeboObj; //to store the gazebo object
        /// <summary>
        /// Builds the corner points of the small selection window used by getArcsAtPoint.
        /// </summary>
        private MathUtility dsMathUtility;
        /// <summary>
        /// Roof polyline found by CheckTree; its highest vertex is the north–south reference.
        /// </summary>
        private PolyLine dsRoof;
        /// <summary>
        /// Pad arc matched by CheckRoundPad and read later by CheckBlendPadToPatio; Validate fills
        /// it through the out argument.
        /// </summary>
        private object padObj;
        /// <summary>
        /// Tolerance in drawing units for every coordinate, radius and diameter comparison.
        /// CheckTree accepts a difference equal to it, while the other checks need the difference
        /// strictly below it.
        /// </summary>
        private readonly double diffConst = 0.001;

        #endregion GlobalVar

        public Geometry2(Application app, SplitJSON splitJSON)
        {
            dsApp = app;
            splitJsonObj = splitJSON;
            // The question's drawing may not be open yet (none is while the paper is uploaded):
            // InitializeAllPointers sets these from it when the question is opened.
            dsDoc = app.GetActiveDocument();
            dsSelectionManager = dsDoc?.GetSelectionManager();
            dsSelectionFilter = dsSelectionManager?.GetSelectionFilter();
            dsModel = dsDoc?.GetModel();
            dsSketchManager = dsModel?.GetSketchManager();
            eh = dsApp.GetEntityHelper();
            dsMathUtility = dsApp.GetMathUtility();
        }

        /// <summary>
        /// to Validate the question
        /// </summary>
        public override void Validate()
        {
            Logger.Log("----------------Geometry 2 Validation ------------");
            // Without a document nothing is graded, and checkCorrectAnswer and the response
            // entries are left as they were.
            if (dsDoc == null)
            {
                Logger.Log("Geometry 2 Validation : Document Not Found", true);
                return;
            }

            Validation[] validations = splitJsonObj.SplitQuestion.Validation;
            // One flag per validation entry, all false until a checker sets them, so an entry with
            // an unrecognised operation stays false.
            checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
            ResponseValidation[] respValidn = splitJsonObj.Response.ResponseValidationList;

            for (int validationLoop = 0; validationLoop < validations.Length; validationLoop++)
            {

                Validation validn = splitJsonObj.SplitQuestion.Validation[validationLoop];

                if (validn.steps != null && validn.steps.Length > 0)
                {
                    string requiredOperation = validn.steps[0];
                    string subPartID = validn.id;
                    bool isSubPart = CheckSubPart(subPartID);

                    // A sub-part relies on the result of the entry immediately before it, so that
                    // entry must be listed first.
                    if (!isSubPart || (isSubPart && checkCorrectAnswer[validationLoop - 1]))
                    {
                        if (requiredOperation == "CreateRoundPad")
                        {
                            // Skip(1) drops the operation name at steps[0] before the attributes
                            // are searched.
                            string position = GetValueByAttrName((validn.steps).Skip(1).ToArray(), "position");
                            string diameter = GetValueByAttrName((validn.steps).Skip(1).ToArray(), "PadDiameter");
                            string layerName = GetValueByAttrName((validn.steps).Skip(1).ToArray(), "layername");

                            // Passing out padObj writes the field, so the pad found here is
                            // available to a later BlendPatio entry in the same pass.
                            checkCorrectAnswer[validationLoop] = CheckRoundPad(validn.SpecObjAttribute, diameter, layerName, position, out padObj);

                        }
                        else if (requiredOperation == "BlendPatio")
                        {
                            string rad = GetValueByAttrName((validn.steps).Skip(1).ToArray(), "blendRadius");
                            checkCorrectAnswer[validationLoop] = CheckBlendPadToPatio(validn.SpecObjAttribute, rad);
                        }
                        else if (requiredOperation == "BlendCorner")
                        {
                            string rad = GetValueByAttrName((validn.steps).Skip(1).ToArray(), "BlendRadius");
                            string layerName = GetValueByAttrName((validn.steps).Skip(1).ToArray(), "layername");
                            checkCorrectAnswer[validationLoop] = CheckRoundCorner(validn.SpecObjAttribute, layerName, rad);

                        }
                        else if (requiredOperation == "CreateTree")
                        {
                            string diameter = GetValueByAttrName(validn.steps, "TreeDiameter");
                            string layer = GetValueByAttrName(validn.steps, "layername");
                            // Every step after the "Position" token goes to CheckTree as its
                            // position attributes. If the token is absent, IndexOf gives -1 and
                            // the whole step array is passed.
                            int posIndex = Array.IndexOf(validn.steps, "Position");
                            string[] posArr = validn.steps.Skip(posIndex + 1).ToArray();

                            checkCorrectAnswer[validationLoop] = CheckTree(validn.SpecObjAttribute, diameter, posArr, layer);
                        }

                        // Array.Find returns null when no response entry has this id, so each
                        // checked id needs a matching response entry. An unrecognised operation
                        // writes false here.
                        Array.Find(respValidn, respValidnItem => respValidnItem.SubPartID == validn.id).IsCorrect = checkCorrectAnswer[validationLoop];
                    }
                }
            }
        }
        /// <summary>
        ///  This function checks the validation of tree operation.
        /// </summary>
        /// <returns></returns>
        public bool CheckTree(string cstmData, string dia, string[] attrArray, string layer)
        {
            // attrArray is expected to hold "Patio" followed by a "side:distance" item such as
            // "east:4", and "Roof" followed by an item such as "north:3". The side names are later
            // compared ignoring case.
            int patIndex = Array.IndexOf(attrArray, "Patio");
            string side = string.Empty;
            string patioDist = string.Empty;

            if (patIndex != -1)
            {
                string[] attrDetails = attrArray[patIndex + 1].Split(':');
                side = attrDetails[0].Trim();
                patioDist = attrDetails[1].Trim();
            }

            int roofIndex = Array.IndexOf(attrArray, "Roof");
            string roofside = string.Empty;
            string roofdist = string.Empty;

            if (roofIndex != -1)
            {
                string[] attrDetails = attrArray[roofIndex + 1].Split(':');
                roofside = attrDetails[0].Trim();
                roofdist = attrDetails[1].Trim();
            }
            double Refx = 0, Refy = double.MinValue;
            // If either token is missing, its distance stays empty and double.Parse throws
            // FormatException.
            double TreeDia = double.Parse(dia);
            double Xdist = double.Parse(patioDist);
            double Ydist = double.Parse(roofdist);
            // cstmData holds two comma-separated custom-data values: first the base line's, then
            // the roof polyline's.
            string[] SplitCstmdata = cstmData.Split(',');

            object[] objArr = GetObjByCstmData(dsObjectType_e.dsLineType, SplitCstmdata[0]);

            if (objArr == null || objArr.Length == 0)
            {
                Logger.Log("Tree Check : Object With Custom Data " + SplitCstmdata[0] + " Not Found", true);
                return false;
            }

            Line baseLine = (Line)objArr[0];

            double x1, y1, z1;
            baseLine.GetFirstPoint(out x1, out y1, out z1);

            double x2, y2, z2;
            baseLine.GetSecondPoint(out x2, out y2, out z2);
            // The east–west reference is the x of the base line's first point only; its second
            // point is just logged.
            Refx = x1;

            Logger.Log($"Tree Check : Ref 1 Corner Points x1:{x1} y1:{y1} x2:{x2} y2:{y2}");

            //Polyline

            objArr = GetObjByCstmData(dsObjectType_e.dsPolyLineType, SplitCstmdata[1]);

            if (objArr == null || objArr.Length == 0)
            {
                Logger.Log("Tree Check : Object With Custom Data " + SplitCstmdata[1] + " Not Found", true);
                return false;
            }

            dsRoof = (PolyLine)objArr[0];
            Logger.Log("Tree Check : Ref 2 Corner Points", true);
            _Point[] pointArr = GetVertexOfPolyline(dsRoof);
            for (int i = 0; i < pointArr.Length; i++)
            {
                Logger.Log($"Tree Check : x:{pointArr[i].X} y:{pointArr[i].Y}", true);
                // The north–south reference is the roof's highest vertex. Refy starts at
                // double.MinValue so that any vertex replaces it; a roof with no vertices leaves
                // it there and no tree can match.
                Refy = Math.Max(Refy, pointArr[i].Y);
            }

            string[] selectedLayer = new string[] { layer };
            // The selection filter is shared by the checkers, so it is cleared before being
            // limited to circles.
            dsSelectionFilter.Clear();
            dsSelectionFilter.AddEntityType(dsObjectType_e.dsCircleType);
            dsSelectionFilter.Active = true;

            object objsTypes, objs;

            // GetEntities returns two parallel arrays: entry i of objsTypes gives the type of
            // entry i of objs.
            dsSketchManager.GetEntities(dsSelectionFilter, selectedLayer, out objsTypes, out objs);

            if (objs != null)
            {
                dsObjectType_e[] objTypes = (dsObjectType_e[])objsTypes;
                object[] dsobjArr = (object[])objs;

                for (int i = 0; i < objTypes.Length; i++)
                {
                    if (objTypes[i] == dsObjectType_e.dsCircleType)
                    {
                        Circle c = (Circle)dsobjArr[i];
                        double centerx, centery, centerz;
                        c.GetCenter(out centerx, out centery, out centerz);

                        Logger.Log($"Tree Check :Tree Position x : {centerx} y : {centery} and Reference Position x : {Refx} y : {Refy} and Tree Radius : {c.Radius} on layer {layer}", true);
                        // Distances are compared unsigned and the side is tested afterwards. For
                        // example, Refx = 10, Xdist = 4 and side "east" need a centre x of about
                        // 14; x = 6 matches the distance but fails the east test. The diameter is
                        // taken as twice the circle radius.
                        if ((Math.Abs((Math.Abs(centerx - Refx) - Xdist)) <= diffConst) && (Math.Abs((Math.Abs(centery - Refy) - Ydist)) <= diffConst) && (Math.Abs((c.Radius * 2) - TreeDia) <= diffConst))
                        {
                            bool xDatum = false;
                            if (centerx > Refx && String.Equals(side, "east", StringComparison.OrdinalIgnoreCase))
                            {
                                xDatum = true;
                            }
                            else if (centerx < Refx && String.Equals(side, "west", StringComparison.OrdinalIgnoreCase))
                            {
                                xDatum = true;
                            }
                            bool yDatum = false;
                            if (centery > Refy && String.Equals(roofside, "north", StringComparison.OrdinalIgnoreCase))
                            {
                                yDatum = true;
                            }
                            else if (centery < Refy && String.Equals(roofside, "south", StringComparison.OrdinalIgnoreCase))
                            {
                                yDatum = true;
                            }
                            // The first circle meeting every condition ends the search with true.
                            if (xDatum && yDatum)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        ///  This function checks the validation of blend pad to Patio operation.
        /// </summary>
        /// <returns></returns>
        public bool CheckBlendPadToPatio(string cstmData, string rad)
        {
            bool isFound = false;
            double reqRadius = Convert.ToDouble(rad);

            // padObj is only set by an earlier CreateRoundPad entry whose match was an arc, so a
            // pad drawn as a full circle ends here.
            if (padObj == null)
            {
                Logger.Log("Blend Pad Check : Round Pad Not found", true);
                return false;
            }

            _Point padRefPoint;

            CircleArc roundPad = (CircleArc)padObj;

            // The blend is measured against a single reference line named by cstmData.
            object[] objArr = GetObjByCstmData(dsObjectType_e.dsLineType, cstmData);

            if (objArr == null || objArr.Length == 0)
            {
                Logger.Log("Blend Pad Check : Object With Custom Data " + cstmData + " Not Found", true);
                return false;
            }

            Line baseLine = (Line)objArr[0];

            double Refx1, Refy1, z1;
            baseLine.GetFirstPoint(out Refx1, out Refy1, out z1);

            double Refx2, Refy2, z2;
            baseLine.GetSecondPoint(out Refx2, out Refy2, out z2);

            Logger.Log($"Blend Pad Check : Ref Line Corner Points x1:{Refx1} y1:{Refy1} x2:{Refx2} y2:{Refy2}", true);

            _Point[] roundPadPointArr = getStartNdEndPointOfArc(roundPad);

            //check which position has match from round pad

            if (Math.Abs(Refx1 - Refx2) < this.diffConst)
            {
                // The reference corner is the upper end of a vertical line (this branch) or the
                // left end of a horizontal line (next branch). For example, (5,0)-(5,8) gives
                // (5,8) and (2,3)-(9,3) gives (2,3). A line that is neither makes the check fail.
                if (Refy1 < Refy2)
                {
                    padRefPoint = new _Point(Refx2, Refy2, 0);
                }
                else
                {
                    padRefPoint = new _Point(Refx1, Refy1, 0);
                }
            }
            else if (Math.Abs((Refy1 - Refy2)) < diffConst)
            {
                if (Refx1 > Refx2)
                {
                    padRefPoint = new _Point(Refx2, Refy2, 0);
                }
                else
                {
                    padRefPoint = new _Point(Refx1, Refy1, 0);
                }
            }
            else
            {
                Logger.Log("Blend Pad Check : Some Changes Made to Ref Entity", true);
                return false;
            }

            Logger.Log($"Blend Pad Check : Ref Line Corner Point to Check x:{padRefPoint.X} y1:{padRefPoint.Y}", true);
            Logger.Log($"Blend Pad Check : Round Pad Corner Points x1:{roundPadPointArr[0].X} y1:{roundPadPointArr[0].Y} x2:{roundPadPointArr[1].X} y2:{roundPadPointArr[1].Y}", true);
            // Candidates are the arcs picked up by a window of diffConst around the corner.
            CircleArc[] arcArr = getArcsAtPoint(padRefPoint.X, padRefPoint.Y);

            if (arcArr != null && arcArr.Length > 0)
            {
                for (int i = 0; i < arcArr.Length; i++)
                {
                    CircleArc arc = arcArr[i];
                    _Point[] arcPtArr = getStartNdEndPointOfArc(arc);
                    Logger.Log($"Blend Pad Check : ARC Corner Points x1:{arcPtArr[0].X} y1:{arcPtArr[0].Y} x2:{arcPtArr[1].X} y2:{arcPtArr[1].Y} and Radius:{arc.Radius}", true);

                    //Check the joint point of arc is equal to padRefPoint
                    _Point otherPt;

                    // When the arc's start is not at the corner, its start is still taken as the
                    // far end, so such an arc only passes if its start lies on the pad.
                    if (matchPoints(arcPtArr[0], padRefPoint))
                    {
                        otherPt = arcPtArr[1];
                    }
                    else
                    {
                        otherPt = arcPtArr[0];
                    }

                    //check arc radius to required radius and other pt of arc is equal to roundpad any one point
                    if (matchPoints(otherPt, roundPadPointArr[0]))
                    {
                        if (Math.Abs(arc.Radius - reqRadius) < this.diffConst)
                            isFound = true;
                    }
                    else if (matchPoints(otherPt, roundPadPointArr[1]))
                    {
                        if (Math.Abs(arc.Radius - reqRadius) < this.diffConst)
                            isFound = true;
                    }
                }
            }

            // isFound is set by any arc whose far end touches either end of the pad arc with the
            // required radius; the loop does not stop early.
            return isFound;
        }

        /// <summary>
        ///  This function return the array of arc at the mentioned HitPoint Position
        /// </summary>
        /// <returns></returns>
        private CircleArc[] getArcsAtPoint(double pointX, double pointY)
        {
            // The window spans diffConst on each side of the point, from upper-left to
            // lower-right.
            MathPoint corner1 = dsMathUtility.CreatePoint(pointX - diffConst, pointY + diffConst, 0);
            MathPoint corner2 = dsMathUtility.CreatePoint(pointX + diffConst, pointY - diffConst, 0);

            dsSelectionSetType_e previousVarType = dsSelectionSetType_e.dsSelectionSetType_Previous;

            // Clearing the previous selection set first means GetSelectedObjects reads back only
            // what this window selected.
            dsSelectionManager.ClearSelections(previousVarType);

            PrepareSelectionFilter(new dsObjectType_e[] { dsObjectType_e.dsCircleArcType });

            dsSelectionManager.SelectByWindow(corner1, corner2, true);
            object[] objects = dsSelectionManager.GetSelectedObjects(previousVarType, out var objectTypes);
            var arcarr = new List<CircleArc>();

            if (objectTypes != null)
            {
                dsObjectType_e[] objType_e_Arr = (dsObjectType_e[])objectTypes;
                for (int i = 0; i < objType_e_Arr.Length; i++)
                {
                    if (objType_e_Arr[i] == dsObjectType_e.dsCircleArcType)
                    {
                        CircleArc arc = (CircleArc)objects[i];
                        arcarr.Add(arc);
                    }
                }
            }

            // Returns an empty array, not null, when nothing is selected.
            return arcarr.ToArray();
        }

        /// <summary>
        ///  This function checks the validation of round corner operation.
        /// </summary>
        /// <returns></returns>
        public bool CheckRoundCorner(string cstmData, string layerName, string rad)
        {
            // cstmData holds two comma-separated custom-data values, one per reference line.
            string[] splitCstmData = cstmData.Split(',');
            double reqRadius = Convert.ToDouble(rad);

            _Point refPt1, refPt2;

            object[] objArr = GetObjByCstmData(dsObjectType_e.dsLineType, splitCstmData[0]);

            if (objArr == null || objArr.Length == 0)
            {
                Logger.Log("Round Corner Check :Object With Custom Data " + splitCstmData[0] + " Not Found", true);
                return false;
            }

            Line refLine1 = (Line)objArr[0];

            double Refx1, Refy1, z1;
            refLine1.GetFirstPoint(out Refx1, out Refy1, out z1);
            double Refx2, Refy2, z2;
            refLine1.GetSecondPoint(out Refx2, out Refy2, out z2);

            Logger.Log($"Round Corner Check : Ref Line 1 Corner Points x1:{Refx1} y1:{Refy1} x2:{Refx2} y2:{Refy2}", true);

            objArr = GetObjByCstmData(dsObjectType_e.dsLineType, splitCstmData[1]);

            if (objArr == null || objArr.Length == 0)
            {
                Logger.Log("Round Corner Check :Object With Custom Data " + splitCstmData[1] + " Not Found", true);
                return false;
            }

            Line refLine2 = (Line)objArr[0];

            double Refx3, Refy3, z3;
            refLine2.GetFirstPoint(out Refx3, out Refy3, out z3);
            double Refx4, Refy4, z4;
            refLine2.GetSecondPoint(out Refx4, out Refy4, out z4);

            Logger.Log($"Round Corner Check : Ref Line 2 Corner Points x1:{Refx3} y1:{Refy3} x2:{Refx4} y2:{Refy4}", true);

            // Here a vertical line gives its upper end and a horizontal line its right end, unlike
            // the left end taken in CheckBlendPadToPatio. For example, (0,0)-(10,0) gives (10,0)
            // and (12,2)-(12,-5) gives (12,2).
            if (Math.Abs(Refx1 - Refx2) < this.diffConst)
            {
                if (Refy1 < Refy2)
                {
                    refPt1 = new _Point(Refx2, Refy2, 0);
                }
                else
                {
                    refPt1 = new _Point(Refx1, Refy1, 0);
                }
            }
            else if (Math.Abs((Refy1 - Refy2)) < diffConst)
            {
                if (Refx1 < Refx2)
                {
                    refPt1 = new _Point(Refx2, Refy2, 0);
                }
                else
                {
                    refPt1 = new _Point(Refx1, Refy1, 0);
                }
            }
            else
            {
                Logger.Log("Round Corner Check : Some Changes Made to Ref Entity", true);
                return false;
            }

            // The second line's corner follows the same vertical/horizontal rule.
            if (Math.Abs(Refx3 - Refx4) < this.diffConst)
            {
                if (Refy3 < Refy4)
                {
                    refPt2 = new _Point(Refx4, Refy4, 0);
                }
                else
                {
                    refPt2 = new _Point(Refx3, Refy3, 0);
                }
            }
            else if (Math.Abs((Refy3 - Refy4)) < diffConst)
            {
                if (Refx3 < Refx4)
                {
                    refPt2 = new _Point(Refx4, Refy4, 0);
                }
                else
                {
                    refPt2 = new _Point(Refx3, Refy3, 0);
                }
            }
            else
            {
                Logger.Log("Round Corner Check : Some Changes Made to Ref Entity", true);
                return false;
            }

            Logger.Log($"Round Corner Check : Ref Line 1 Corner Point to Check x:{refPt1.X} y1:{refPt1.Y}", true);
            Logger.Log($"Round Corner Check : Ref Line 2 Corner Point to Check x:{refPt2.X} y1:{refPt2.Y}", true);

            // Only arcs on the named layer are scanned.
            string[] selectedLayer = new string[] { layerName };
            this.dsSelectionFilter.Clear();
            this.dsSelectionFilter.AddEntityType(dsObjectType_e.dsCircleArcType);
            this.dsSelectionFilter.Active = true;

            this.dsSketchManager.GetEntities(dsSelectionFilter, selectedLayer, out object objsTypes, out object objs);

            if (objsTypes != null)
            {
                dsObjectType_e[] objTypes = (dsObjectType_e[])objsTypes;
                var arcObjs = (object[])objs;

                for (int i = 0; i < objTypes.Length; i++)
                {
                    if (objTypes[i] == dsObjectType_e.dsCircleArcType)
                    {
                        CircleArc arc = (CircleArc)arcObjs[i];
                        _Point[] arcPtArr = this.getStartNdEndPointOfArc(arc);
                        Logger.Log($"Round Corner Check : ARC Corner Points x1:{arcPtArr[0].X} y1:{arcPtArr[0].Y} x2:{arcPtArr[1].X} y2:{arcPtArr[1].Y} and Radius:{arc.Radius}", true);

                        // An arc passes when its two ends sit on the two corner points in either
                        // order and its radius matches. For example, an arc of radius 2 from
                        // (10,0) to (12,2) fits the example above when rad is "2".
                        if (matchPoints(arcPtArr[0], refPt1))
                        {
                            if (matchPoints(arcPtArr[1], refPt2))
                            {
                                if (Math.Abs(arc.Radius - reqRadius) < this.diffConst)
                                    return true;
                            }
                        }
                        else if (matchPoints(arcPtArr[0], refPt2))
                        {
                            if (matchPoints(arcPtArr[1], refPt1))
                            {
                                if (Math.Abs(arc.Radius - reqRadius) < this.diffConst)
                                    return true;
                            }
                        }
                    }
                }
            }

            Logger.Log("Round Corner Check : Round Corner Not Found", true);
            return false;
        }

        /// <summary>
        /// Compares X and Y only, each strictly within diffConst; Z is ignored.
        /// </summary>
        private bool matchPoints(_Point point1, _Point point2)
        {
            if (Math.Abs(point1.X - point2.X) < this.diffConst && Math.Abs(point1.Y - point2.Y) < this.diffConst)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  This function checks the validation of round pad operation.
        /// </summary>
        /// <returns></returns>
        public bool CheckRoundPad(string cstmData, string diameter, string layerName, string position, out object padObj)
        {
            // The out value is cleared first, so a failed check leaves no pad for the blend check.
            padObj = null;
            bool isFound = false;
            // GetGazebo only assigns gazeboObj when it finds the polyline; CleanValidationVar
            // resets it to null so that this test can fail.
            GetGazebo(cstmData);

            if (gazeboObj == null)
            {
                Logger.Log("Round Pad Check :Gazebo Object Not Found", true);
                return false;
            }

            double padDia = Convert.ToDouble(diameter);
            _Point[] vertexOfGazebo = GetVertexOfPolyline(gazeboObj);
            double Xcenter;
            double Ycenter;
            // The expected pad centre is derived from the gazebo's vertices by GetPosition.
            GetPosition(vertexOfGazebo, position, out Xcenter, out Ycenter);

            Logger.Log($"Round Pad Check :Gazebo Center Position x:{Xcenter} y:{Ycenter}", true);

            string[] selectedLayer = new string[] { layerName };
            dsSelectionFilter.Clear();
            dsSelectionFilter.AddEntityType(dsObjectType_e.dsCircleArcType);
            dsSelectionFilter.AddEntityType(dsObjectType_e.dsCircleType);

            dsSelectionFilter.Active = true;
            object objsTypes, objs;

            dsSketchManager.GetEntities(dsSelectionFilter, selectedLayer, out objsTypes, out objs);

            if (objsTypes != null)
            {
                dsObjectType_e[] objTypes = (dsObjectType_e[])objsTypes;
                object[] dsobjArr = (object[])objs;

                for (int i = 0; i < objTypes.Length; i++)
                {
                    if (objTypes[i] == dsObjectType_e.dsCircleArcType)
                    {
                        CircleArc c = (CircleArc)dsobjArr[i];
                        double centerx, centery, centerz, radius;
                        c.GetCenter(out centerx, out centery, out centerz);
                        radius = c.Radius;
                        Logger.Log($"Round Pad Check :ARC Center x:{centerx} y:{centery} z:{centerz} and Radius:{radius} on layer {layerName}", true);
                        // This needs the centre within diffConst on X and Y, and 2 × radius within
                        // diffConst of the required diameter. The loop does not stop, so with
                        // several matching arcs padObj ends as the last one.
                        if (Math.Abs((centerx - Xcenter)) < diffConst && (Math.Abs((centery - Ycenter)) < diffConst) && ((Math.Abs(2 * radius - padDia)) < diffConst))
                        {
                            isFound = true;
                            padObj = dsobjArr[i];
                        }
                    }
                    else if (objTypes[i] == dsObjectType_e.dsCircleType)
                    {
                        // A full circle also counts as a pad, but only arcs are kept in padObj.
                        Circle c = (Circle)dsobjArr[i];
                        double centerx, centery, centerz, radius;
                        c.GetCenter(out centerx, out centery, out centerz);
                        radius = c.Radius;
                        Logger.Log($"Round Pad Check :ARC Center x:{centerx} y:{centery} z:{centerz} and Radius:{radius} on layer {layerName}", true);
                        if (Math.Abs((centerx - Xcenter)) < diffConst && (Math.Abs((centery - Ycenter)) < diffConst) && ((Math.Abs(2 * radius - padDia)) < diffConst))
                        {
                            isFound = true;
                        }
                    }
                }
            }

            return isFound;
        }

        /// <summary>
        /// Ends are found by evaluating the arc at distance 0 and at its full length, so the first
        /// point is where the arc's parameterisation starts. Z is set to 0.
        /// </summary>
        private _Point[] getStartNdEndPointOfArc(ICircleArc arc)
        {
            var startAngle = arc.StartAngle;
            var endAngle = arc.EndAngle;
            var radius = arc.Radius;

            double x, y, z;
            arc.GetCenter(out x, out y, out z);

            double startX, startY, startZ, sampleParam;
            object SampleDeriv1;
            object SampleDeriv2;
            arc.EvaluateAtDistance(0d, out startX, out startY, out startZ, out sampleParam, out SampleDeriv1, out SampleDeriv2);

            _Point firstpt = new _Point(startX, startY, 0);

            double len = arc.GetLength();

            double endX, endY, endZ;
            arc.EvaluateAtDistance(len, out endX, out endY, out endZ, out sampleParam, out SampleDeriv1, out SampleDeriv2);

            _Point secondpt = new _Point(endX, endY, 0);

            return new _Point[] { firstpt, secondpt };
        }

        /// <summary>
        /// Needs at least six vertices: after GetSortedArray is called on the array, the centre is
        /// the midpoint of elements 0 and 5. Returns false and leaves (0, 0) when no vertices are
        /// given.
        /// </summary>
        private bool GetPosition(_Point[] vertexOfHexagon, string position, out double xCenter, out double yCenter)
        {
            xCenter = 0;
            yCenter = 0;
            if (vertexOfHexagon != null)
            {
                GetSortedArray(vertexOfHexagon);
                xCenter = (vertexOfHexagon[0].X + vertexOfHexagon[5].X) / 2;
                yCenter = (vertexOfHexagon[0].Y + vertexOfHexagon[5].Y) / 2;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for a null polyline; vertices are two-dimensional, so Z is set to 0.
        /// </summary>
        private _Point[] GetVertexOfPolyline(PolyLine dsPolyLine)
        {
            _Point[] vertexArr = null;

            if (dsPolyLine != null)
            {
                vertexArr = new _Point[dsPolyLine.GetVerticesCount()];
                for (int i = 0; i < dsPolyLine.GetVerticesCount(); i++)
                {
                    double x, y;
                    dsPolyLine.GetVertexCoordinate(i, out x, out y);
                    vertexArr[i] = new _Point(x, y, 0);
                }
            }
            return vertexArr;
        }

        private void GetGazebo(string cstmData)
        {
            object[] objArr = GetObjByCstmData(dsObjectType_e.dsPolyLineType, cstmData);

            if (objArr == null || objArr.Length == 0)
            {
                return;
            }

            gazeboObj = (PolyLine)objArr[0];
        }

        /// <summary>
        /// Clears the entities cached during validation so the next run cannot reuse a gazebo, roof
        /// or pad from this one.
        /// </summary>
        public override void CleanValidationVar()
        {
            gazeboObj = null;
            dsRoof = null;
            padObj = null;
        }
    }
}
