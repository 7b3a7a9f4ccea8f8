/*
 * Grades a DraftSight drawing for a coordinate-system exercise. Validate walks the question's
 * validation sub-parts and sends each one, by its first step, to the CCS origin, center-mark or
 * ordinate-dimension check. It then copies each boolean into the response item with the matching
 * sub-part id. The checks share state through fields: CheckCCSOrigin fills portCrnrPts with the
 * profile's sorted corners, which CheckForOrdinateDimension needs, so an origin sub-part must run
 * earlier in the same pass for the profile dimension check to pass. CheckCenterMarks or
 * GetHoleCenterPoints fills centerPts for the hole checks, and GetSortedArray ranks corners and
 * hole centers as top-left, top-right, bottom-left, bottom-right.
 */
using System;
using DraftSight.Interop.dsAutomation;
using System.Collections.Generic;
using System.Linq;

namespace DSExamCoreUI
{
    /// <summary>
    /// Relies on dsApp, dsDoc, splitJsonObj, checkCorrectAnswer, the sketch and selection managers
    /// and PrepareSelectionFilter from QuestionParent.
    /// </summary>
    internal class Question2_Validation : QuestionParent
    {
        #region Variables

        private MathUtility dsMathUtility;
        private _Point origin;
        /// <summary>
        /// Tolerance for the X-axis direction and for ordinate feature points; origin and
        /// center-mark positions use a looser 0.01 instead.
        /// </summary>
        private const double diffConstant = 0.001;
        /// <summary>
        /// Set when the port profile lookup returns a null first element; while set, later
        /// "ordinatedimension" sub-parts are skipped and stay false.
        /// </summary>
        private bool isPortProfileMissing = false;
        /// <summary>
        /// Port profile vertices after GetSortedArray, so for a rectangle index 0 is top-left, 1
        /// top-right, 2 bottom-left and 3 bottom-right; written by CheckCCSOrigin and read by
        /// CheckForOrdinateDimension.
        /// </summary>
        private _Point[] portCrnrPts;

        /// <summary>
        /// Unsorted centers of the circles found for "Stock part"; null until CheckCenterMarks or
        /// GetHoleCenterPoints finds circles, and cleared by CleanValidationVar.
        /// </summary>
        public List<_Point> centerPts { get; private set; }

        #endregion Variables

        public Question2_Validation(Application app, SplitJSON splitJson)
        {
            dsApp = app;
            splitJsonObj = splitJson;
            // Kept for building the points, lines and vectors the checks compare against.
            dsMathUtility = dsApp.GetMathUtility();
        }
        public override void Validate()
        {
            Logger.Log("----------------CCS Validation ------------");
            // One result per sub-part, all false at first, so a sub-part that is skipped or has no
            // steps is graded wrong.
            checkCorrectAnswer = new bool[splitJsonObj.SplitQuestion.Validation.Length];
            var validations = splitJsonObj.SplitQuestion.Validation;
            for (var subIndex = 0; subIndex < validations.Length; subIndex++)
            {
                var sub = validations[subIndex];
                if (sub.steps != null && sub.steps.Length > 0)
                {
                    var firstStep = sub.steps[0];
                    var customData = sub.SpecObjAttribute;
                    var id = sub.id;
                    var isDependent = CheckSubPart(id);

                    // A dependent sub-part is checked only when the sub-part just before it in the
                    // list passed; otherwise its result stays false.
                    if (!isDependent || (isDependent && checkCorrectAnswer[subIndex - 1]))
                    {
                        // The first step is matched exactly, while the later step keywords below
                        // are lowercased and trimmed before comparing.
                        switch (firstStep)
                        {
                            case "origin":

                                // The corner and edge names are the steps right after the "corner"
                                // and "edge" keywords; steps origin, corner, TopLeft, edge, Top
                                // give CheckCCSOrigin(customData, "TopLeft", "Top").
                                var edgeIndex = Array.FindIndex(sub.steps, 
                                    (string x) => { return (x.ToLower().Trim()== "edge"); });
                                var cornerIndex = Array.FindIndex(sub.steps,
                                    (string x) => { return (x.ToLower().Trim() == "corner"); });

                                if(edgeIndex ==-1 || cornerIndex==-1)
                                {
                                    // A sub-part without both keywords is left false.
                                    continue;
                                }
                                checkCorrectAnswer[subIndex] = CheckCCSOrigin(customData, sub.steps[cornerIndex + 1], sub.steps[edgeIndex + 1]);
                                break;
                            case "centermarks": 
                                checkCorrectAnswer[subIndex] = CheckCenterMarks();
                                break;
                            case "ordinatedimension":
                                if (!isPortProfileMissing)
                                {
                                    // Index must be above 0 because step 0 is the
                                    // "ordinatedimension" keyword itself.
                                    var portProfileIndex= Array.FindIndex(sub.steps,
                                    (string s) => { return (s.ToLower().Trim() == "portprofile"); });

                                    if (portProfileIndex > 0)
                                    {
                                        checkCorrectAnswer[subIndex] = CheckForOrdinateDimension(customData);
                                    }

                                    //check ordinate dimension on hole
                                    var holeIndex = Array.FindIndex(sub.steps,
                                    (string s) => { return (s.ToLower().Trim() == "hole"); });

                                    // The hole result replaces any profile result assigned just
                                    // above; with no "hole" step, both the profile check and the
                                    // top-left hole check must pass.
                                    if (holeIndex > 0)
                                    {
                                        checkCorrectAnswer[subIndex] = CheckOrdDimOnHole(sub.steps[holeIndex + 1].Trim().ToLower());
                                    }
                                    else
                                    {
                                        // The hole name is lowercased and trimmed here because
                                        // CheckOrdDimOnHole matches exact lowercase names.
                                        checkCorrectAnswer[subIndex] = (CheckForOrdinateDimension(customData) && CheckOrdDimOnHole("topleft"));
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            // Results are mapped back by sub-part id, not by position, since the response list may
            // be ordered differently from the question's validations.
            var validationArray = splitJsonObj.Response.ResponseValidationList;
            for (var i = 0; i < checkCorrectAnswer.Length; i++)
            {
                Validation validn = splitJsonObj.SplitQuestion.Validation[i];
                //find index
                var index = validationArray.ToList().FindIndex(respValidnItem => respValidnItem.SubPartID == validn.id);
                validationArray[index].IsCorrect = checkCorrectAnswer[i];
            }
                
        }

        /// <summary>
        /// Passes when the active CCS origin sits on the named profile corner and its X axis
        /// matches the named edge's direction. It also caches the sorted corners in portCrnrPts and
        /// the CCS origin in origin.
        /// </summary>
        private bool CheckCCSOrigin(string customData,string corner,string edge)
        {
            double cornerPtX = 0;
            double cornerPtY = 0;
            double cornerPtZ = 0;
            MathVector dsMathVector = null;
            object[] portProfilePL = GetObjByCstmData(dsObjectType_e.dsPolyLineType, customData);
            if (portProfilePL == null || portProfilePL.Length == 0)
            {
                return false;
            }
            // Only the first polyline found for the custom data is used as the port profile.
            var portProfileObj = portProfilePL[0];
            if (portProfileObj != null)
            {
                isPortProfileMissing = false;
                PolyLine portprofilePolyLine = (PolyLine)portProfileObj;
                portCrnrPts = GetVertexOfPolyline(portprofilePolyLine);
                if (portCrnrPts != null && portCrnrPts.Length != 0)
                {
                    // Corner names index the sorted vertices; vertices (0,0),(10,0),(10,5),(0,5)
                    // sort to (0,5),(10,5),(0,0),(10,0), so "topleft" picks (0,5) and
                    // "bottomright" picks (10,0).
                    if (corner.ToLower().Trim() == "topleft")
                    {
                        cornerPtX = portCrnrPts[0].X;
                        cornerPtY = portCrnrPts[0].Y;
                        cornerPtZ = portCrnrPts[0].Z;
                    }
                    else if (corner.ToLower().Trim() == "topright")
                    {
                        cornerPtX = portCrnrPts[1].X;
                        cornerPtY = portCrnrPts[1].Y;
                        cornerPtZ = portCrnrPts[1].Z;
                    }
                    else if (corner.ToLower().Trim() == "bottomleft")
                    {
                        cornerPtX = portCrnrPts[2].X;
                        cornerPtY = portCrnrPts[2].Y;
                        cornerPtZ = portCrnrPts[2].Z;
                    }
                    else
                    {
                        // Any name other than the first three, including "bottomright" or an
                        // unknown word, selects index 3.
                        cornerPtX = portCrnrPts[3].X;
                        cornerPtY = portCrnrPts[3].Y;
                        cornerPtZ = portCrnrPts[3].Z;
                    }
                }
                // Each edge line runs between two sorted corners in a fixed order: top 0 to 1,
                // bottom 2 to 3, left 0 to 2, right 1 to 3. An unknown edge name leaves
                // dsMathVector null.
                switch (edge.ToLower().Trim())
                {
                    case "top":
                        dsMathUtility.CreateLine(portCrnrPts[0].X, portCrnrPts[0].Y, portCrnrPts[0].Z,
                                           portCrnrPts[1].X, portCrnrPts[1].Y, portCrnrPts[1].Z,
                                            dsMathLineType_e.dsMathLineType_Bounded).GetDirection(out dsMathVector);
                        break;
                    case "bottom":
                        dsMathUtility.CreateLine(portCrnrPts[2].X, portCrnrPts[2].Y, portCrnrPts[2].Z,
                                          portCrnrPts[3].X, portCrnrPts[3].Y, portCrnrPts[3].Z,
                                           dsMathLineType_e.dsMathLineType_Bounded).GetDirection(out dsMathVector);
                        break;
                    case "left":
                        dsMathUtility.CreateLine(portCrnrPts[0].X, portCrnrPts[0].Y, portCrnrPts[0].Z,
                                          portCrnrPts[2].X, portCrnrPts[2].Y, portCrnrPts[2].Z,
                                          dsMathLineType_e.dsMathLineType_Bounded).GetDirection(out dsMathVector);
                        break;
                    case "right":
                        dsMathUtility.CreateLine(portCrnrPts[1].X, portCrnrPts[1].Y, portCrnrPts[1].Z,
                                           portCrnrPts[3].X, portCrnrPts[3].Y, portCrnrPts[3].Z,
                                            dsMathLineType_e.dsMathLineType_Bounded).GetDirection(out dsMathVector);
                        break;
                }
                // Reads the CCS that is currently active in the document, so the user's coordinate
                // system must be left active.
                var ccs = dsDoc.GetCustomCoordinateSystemManager();
                var activeCCS = ccs.GetActiveCustomCoordinateSystem();
                double ccsOriginX,ccsOriginY, ccsOriginZ;
                activeCCS.GetOrigin(out ccsOriginX, out ccsOriginY, out ccsOriginZ);
                origin = new _Point(ccsOriginX, ccsOriginY, ccsOriginZ);
                bool IsOriginCorrect = false;
                Logger.Log($"CCS Origin Check : CCS Origin x :{ccsOriginX} y : {ccsOriginY} z :{ccsOriginZ}", true);
                var diffX = ccsOriginX - cornerPtX;
                var diffY = ccsOriginY - cornerPtY;
                var diffZ = ccsOriginZ - cornerPtZ;
                //compare origin
                if (Math.Abs(diffX) <= 0.01 &&
                    Math.Abs(diffY) <= 0.01 &&
                    Math.Abs(diffZ) <= 0.01)
                {
                    IsOriginCorrect = true;
                }

                double xAxisX, xAxisY, xAxisZ;
                activeCCS.GetXAxisDirection(out xAxisX, out xAxisY,out xAxisZ);

                MathVector xAxisVector = dsMathUtility.CreateVector(xAxisX, xAxisY, xAxisZ);

                bool IsXAxisCorrect = false;
                // With no edge vector (unknown edge name) the axis check stays false and the whole
                // check fails.
                if (dsMathVector != null)
                {
                    xAxisVector.GetCoordinates(out double calX,out double calY,out double calZ);
                    dsMathVector.GetCoordinates(out double edgeVecX, out double edgeVecY, out double edgeVecZ);
                    Logger.Log($"CCS Origin Check : X-AxisVector x:{calX} y:{calY} z:{calZ}",true);
                    Logger.Log($"CCS Origin Check : edgeVector x:{edgeVecX} y:{edgeVecY} z:{edgeVecZ}",true);

                    // Components are compared one by one, not as parallel lines, so an axis along
                    // the edge but pointing the other way does not match.
                    if (Math.Abs(calX - edgeVecX) <= diffConstant &&
                    Math.Abs(calY - edgeVecY) <= diffConstant &&
                    Math.Abs(calZ - edgeVecZ) <= diffConstant)
                    {
                        IsXAxisCorrect = true;
                    }
                }
                return IsOriginCorrect && IsXAxisCorrect;
            }
            // Reached only when the lookup returned an array whose first element is null.
            isPortProfileMissing = true;
            Logger.Log("CCS Origin Check : Port Profile Missing", true);
            return false;
        }

        /// <summary>
        /// Passes when exactly four circle centers carry a center mark: either one point at the
        /// center, or two consecutive lines crossing there. It also rebuilds centerPts as a side
        /// effect.
        /// </summary>
        private bool CheckCenterMarks()
        {
            List<bool> centerChecks = new List<bool> { };

            //select all circles
            PrepareSelectionFilter(new[] { dsObjectType_e.dsCircleType });
            dsSketchManager.GetEntities(dsSelectionFilter,
                "Stock part",out object entityType, out object objCircle);
            // Clears the previous selection set before the window selections below read it back.
            dsSelectionManager.ClearSelections(dsSelectionSetType_e.dsSelectionSetType_Previous);
            if (objCircle != null)
            {
                
                // Filled with every circle center, marked or not, for later use by
                // CheckOrdDimOnHole.
                centerPts = new List<_Point> { };
                object[] circObjectArr = (object[])objCircle;
                int[] circEntityTypeArr = (int[])entityType;
                //find center marks
                for (var i = 0; i < circObjectArr.Length; i++)
                {
                    if (circEntityTypeArr[i] == (int)dsObjectType_e.dsCircleType)
                    {
                        ((Circle)circObjectArr[i]).GetCenter(out double X, out double Y, out double Z);
                        centerPts.Add(new _Point(X, Y, Z));
                        // Corners of a 4 by 4 window centred on the circle, used to pick up the
                        // point or lines of a mark.
                        MathPoint point1 = dsMathUtility.CreatePoint(X - 2, Y + 2, Z);
                        MathPoint point2 = dsMathUtility.CreatePoint(X + 2, Y - 2, Z);
                        PrepareSelectionFilter(new[] { dsObjectType_e.dsPointType,
                                                    dsObjectType_e.dsLineType});
                        bool boolValue = dsSelectionManager.SelectByWindow(point1, point2, true);
                        if (boolValue)
                        {
                            object entTypOb;
                            object selObj = dsSelectionManager.GetSelectedObjects(
                                dsSelectionSetType_e.dsSelectionSetType_Previous, out entTypOb);
                            if (selObj != null)
                            {
                                object[] selObjArr = (object[])selObj;
                                dsObjectType_e[] dsObjectTypes = (dsObjectType_e[])entTypOb;
                                // With several entities in the window, lines are tested in
                                // consecutive pairs (0,1), (2,3) and so on; each pair crossing
                                // within 0.01 of the center adds one match.
                                if (selObjArr.Length > 1)
                                {
                                    for (var j = 0; j < dsObjectTypes.Length; j = j + 2)
                                    {
                                        if (dsObjectTypes[j] ==
                                            dsObjectType_e.dsLineType)
                                        {
                                            Line line1 = ((Line)selObjArr[j]);
                                            MathLine mathLine1 = line1.MathLine;
                                            if ((j + 1) < selObjArr.Length &&
                                                dsObjectTypes[j + 1] == dsObjectType_e.dsLineType)
                                            {
                                                Line line2 = ((Line)selObjArr[j + 1]);
                                                MathLine mathLine2 = line2.MathLine;
                                                MathPoint point = mathLine1.IntersectWithLinearObject(mathLine2);
                                                if (point != null)
                                                {
                                                    point.GetPosition(out double pX, out double pY, out double pZ);
                                                    if (Math.Abs(X - pX) <= 0.01 &&
                                                        Math.Abs(Y - pY) <= 0.01 &&
                                                        Math.Abs(Z - pZ) <= 0.01)
                                                    {
                                                        centerChecks.Add(true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With a single entity, it counts only when it is a point
                                    // within 0.01 of the center.
                                    if (dsObjectTypes[0] ==
                                              dsObjectType_e.dsPointType)
                                    {
                                        Point point = ((Point)selObjArr[0]);
                                        point.GetPosition(out double pX, out double pY, out double pZ);
                                        if (Math.Abs(X - pX) <= 0.01 &&
                                            Math.Abs(Y - pY) <= 0.01 &&
                                            Math.Abs(Z - pZ) <= 0.01)
                                        {
                                            centerChecks.Add(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            Logger.Log($"Center Marks Check : Count Of Center Marks {centerChecks.Count}", true);
            // Exactly four matches are needed; five marked circles give 5 and fail, just as three
            // do.
            if (centerChecks.Count == 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes when every profile corner has its own ordinate dimension. A dimension belongs to
        /// the first corner not yet claimed whose X or Y is within 0.001 of the dimension's feature
        /// point, so duplicate dimensions on one corner add nothing.
        /// </summary>
        private bool CheckForOrdinateDimension(string customData)
        {
            List<_Point> cornerPts = null;
            List<bool> cornerClaimed = null;
            
            // The polyline is fetched only to confirm the profile exists; the corners themselves
            // come from portCrnrPts.
            object[] portProfileCurve = GetObjByCstmData(dsObjectType_e.dsPolyLineType, customData);
            if (portProfileCurve == null || portProfileCurve.Length == 0)
            {
                return false;
            }
            var portProfileCobjetItem = portProfileCurve[0];
            if (portProfileCobjetItem != null)
            {
                isPortProfileMissing = false;

                // Null when no origin check has filled the corners since CleanValidationVar, in
                // which case this check fails.
                cornerPts = portCrnrPts?.ToList();
                if (cornerPts == null)
                {
                    return false;
                }
                cornerClaimed = Enumerable.Repeat(false, cornerPts.Count).ToList();

                int dimCount = 0;
                PrepareSelectionFilter(new[] { dsObjectType_e.dsOrdinateDimensionType });
                dsSketchManager.GetEntities(dsSelectionFilter, 
                    GetLayerNames(), out object entityType, out object objOrdDim);
                if (objOrdDim != null)
                {
                    //find ordinate dimension
                    var objDimArray = (object[])objOrdDim;
                    var entTypeArray = (dsObjectType_e[])entityType;
                    for (var i = 0; i < objDimArray.Length; i++)
                    {
                        if (entTypeArray[i] == dsObjectType_e.dsOrdinateDimensionType)
                        {
                            OrdinateDimension dim = ((OrdinateDimension)objDimArray[i]);
                            dim.GetFeaturePoint(out double X, out double Y,out double Z);
                            GeneralDimension generalDim = dim.GetGeneralDimension();

                            // With corners (0,5),(10,5),(0,0),(10,0), a dimension at feature point
                            // (10,2) matches no coordinate of corner 0 but claims corner 1 by X. A
                            // later one at (4,5) claims corner 0 by Y.
                            var ptIndex = cornerPts.FindIndex((_Point p) => !cornerClaimed[cornerPts.IndexOf(p)] && (
                             Math.Abs(p.X -X) <= diffConstant ||
                            Math.Abs(p.Y - Y) <= diffConstant ));
                            if(ptIndex!=-1)
                            {
                                cornerClaimed[ptIndex] = true;
                                dimCount++;
                            }
                        }
                    }
                }
                Logger.Log($"Ordinate Dimension Check : Ordinate Dimension Count {dimCount} on Port Profile", true);
                // Each dimension claims at most one corner, so this holds only when every corner
                // got its own dimension.
                if (dimCount >= cornerPts.Count)
                {
                    return true;
                }
                return false;
            }
            Logger.Log("Ordinate Dimension Check : Port Profile Missing", true);
            isPortProfileMissing = true;
            return false;
        }

        /// <summary>
        /// Checks for an ordinate dimension on the hole named by holeValue. It ranks the first four
        /// sorted hole centers as topleft, topright, bottomleft, bottomright, and loads the centers
        /// itself if no center-mark check ran first.
        /// </summary>
        public bool CheckOrdDimOnHole(string holeValue)
        {
            bool isOrdDimOnAHole = false;

            //get centerpts
            if (centerPts == null)
            {
                GetHoleCenterPoints();
            }
            if (centerPts == null)
            {
                return false;
            }

            // ToArray gives a copy, so sorting here leaves centerPts in its original order.
            var centerPtsArray = GetSortedArray(centerPts.ToArray());
            // Fewer than four holes fails. With more than four, only the four first in the sort
            // order are used.
            if (centerPtsArray.Length < 4)
            {
                return false;
            }
            // An unrecognised hole name leaves the result false.
            switch (holeValue)
            {
                case "topleft":
                    isOrdDimOnAHole = ODHoleCheck(centerPtsArray[0].X, 
                        centerPtsArray[0].Y,centerPtsArray[0].Z);
                    break;
                case "topright":
                    isOrdDimOnAHole = ODHoleCheck(centerPtsArray[1].X, 
                        centerPtsArray[1].Y, centerPtsArray[1].Z);
                    break;
                case "bottomleft":
                    isOrdDimOnAHole = ODHoleCheck(centerPtsArray[2].X, 
                        centerPtsArray[2].Y, centerPtsArray[2].Z);
                    break;
                case "bottomright":
                    isOrdDimOnAHole = ODHoleCheck(centerPtsArray[3].X, 
                        centerPtsArray[3].Y, centerPtsArray[3].Z);
                    break;
            }
            Logger.Log($"Ordinate Dimension Check : Check for {holeValue} Hole:{isOrdDimOnAHole}",true);
            return isOrdDimOnAHole;
        }

        /// <summary>
        /// Checks whether user has applied ordinate diemsnion on a hole or not
        /// </summary>
        /// <param name="cenX">Center of Hole X</param>
        /// <param name="cenY">Center of Hole Y</param>
        /// <param name="cenZ">Center of Hole Z</param>
        /// <returns></returns>
        private bool ODHoleCheck(double cenX, double cenY, double cenZ)
        {
            bool isODonHole = false;

            //create window for selection
            PrepareSelectionFilter(new[] { dsObjectType_e.dsOrdinateDimensionType });
            // Same 4 by 4 window as the center-mark search, here filtered to ordinate dimensions
            // only.
            MathPoint point1 = dsMathUtility.CreatePoint(cenX - 2, cenY + 2, cenZ);
            MathPoint point2 = dsMathUtility.CreatePoint(cenX + 2, cenY - 2, cenZ);
            bool boolValue = dsSelectionManager.SelectByWindow(point1, point2, true);
            if (boolValue)
            {
                object entTypeObj;
                object selObj = dsSelectionManager.GetSelectedObjects(
                    dsSelectionSetType_e.dsSelectionSetType_Previous, out entTypeObj);
                if (selObj != null)
                {
                    //select only ordinate dimension and check for coordinate values
                    object[] selObjArr = (object[])selObj;
                    dsObjectType_e[] dsObjectTypes = (dsObjectType_e[])entTypeObj;
                    {
                        for (var j = 0; j < dsObjectTypes.Length; j++)
                        {
                            if (dsObjectTypes[j] == dsObjectType_e.dsOrdinateDimensionType)
                            {
                                OrdinateDimension ordDim = ((OrdinateDimension)selObjArr[j]);
                                ordDim.GetFeaturePoint(out double X, out double Y, out double Z);
                                // Only X and Y are compared; the feature point's Z is ignored.
                                if (Math.Abs(cenX - X) <= diffConstant
                                    && Math.Abs(cenY - Y) <= diffConstant)
                                {
                                    isODonHole = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return isODonHole;
        }

        /// <summary>
        /// Collects the circle centers for "Stock part" into centerPts without looking for center
        /// marks, for use when CheckCenterMarks has not run.
        /// </summary>
        private void GetHoleCenterPoints()
        {
            dsSelectionFilter.Clear();
            dsSelectionFilter.AddEntityType(dsObjectType_e.dsCircleType);
            dsSelectionFilter.Active = true;
            dsSketchManager.GetEntities(dsSelectionFilter,"Stock part",
                out object entityType, out object objCircle);
            dsSelectionManager.ClearSelections(dsSelectionSetType_e.dsSelectionSetType_Previous);
            if (objCircle != null)
            {
                // When no circles are returned, centerPts stays null and CheckOrdDimOnHole fails.
                centerPts = new List<_Point> { };
           
                object[] circObjectArr = (object[])objCircle;
                int[] circEntityTypeArr = (int[])entityType;
                //find the bunch
                for (var i = 0; i < circObjectArr.Length; i++)
                {
                    if (circEntityTypeArr[i] == (int)dsObjectType_e.dsCircleType)
                    {
                        ((Circle)circObjectArr[i]).GetCenter(out double X, out double Y, out double Z);
                        centerPts.Add(new _Point(X,Y,Z));
                    }
                }

            }          
        }

        /// <summary>
        /// Returns the polyline's vertices as points with Z 0, sorted by GetSortedArray and logged.
        /// Corner lookups in CheckCCSOrigin depend on that order.
        /// </summary>
        public _Point[] GetVertexOfPolyline(PolyLine dsPolyLine)
        {
            _Point[] vertexArr = null;
            if (dsPolyLine != null)
            {
                vertexArr = new _Point[dsPolyLine.GetVerticesCount()];
                for (int i = 0, j = 0; i < dsPolyLine.GetVerticesCount(); i++)
                {
                    
                    double vertexX = 0.0;
                    double vertexY = 0.0;
                    dsPolyLine.GetVertexCoordinate(i, out vertexX, out vertexY);
                   vertexArr[j++] = new _Point(vertexX, vertexY, 0);
                }
            }
            //sort array

            vertexArr = GetSortedArray(vertexArr);
            Logger.Log("CCS Validation: Vertex of PortProfile",true);
            for(var i=0;i<vertexArr.Length;i++)
            {
                 Logger.Log($"CCS Validation : x :{vertexArr[i].X} y:{vertexArr[i].Y} z:{vertexArr[i].Z}");
            }
            return vertexArr;
        }
        /// <summary>
        /// Sorts the array in place and returns the same array: higher Y first, and left to right
        /// within equal Y. For (0,0),(10,5),(0,5), the result is (0,5),(10,5),(0,0).
        /// </summary>
        private _Point[] GetSortedArray(_Point[] VertexArr)
        {
            Array.Sort(VertexArr, (_Point p1, _Point p2) =>
            {
                // Y values are compared exactly, so two points count as one row only when their Y
                // values are identical.
                if (p1.Y == p2.Y)
                {
                    return p1.X.CompareTo(p2.X);
                }
                else
                {
                    return p2.Y.CompareTo(p1.Y);
                }
            });
            return VertexArr;
        }


        /// <summary>
        /// Resets the state shared between checks so the next Validate run re-reads the profile
        /// corners and hole centers; checkCorrectAnswer is rebuilt by Validate itself.
        /// </summary>
        public override void CleanValidationVar()
        {
            isPortProfileMissing = false;
            centerPts = null;
            portCrnrPts = null;
        }
    }
}
