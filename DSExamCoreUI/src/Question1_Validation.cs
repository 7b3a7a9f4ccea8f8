/*
 * Grades a DraftSight drawing against the validation steps of one exam question. Validate walks
 * the steps in order and picks a check by keyword: roof, walls, trim, fence or gazebo. It stores
 * each pass or fail in checkCorrectAnswer and copies it onto the matching response entry. The
 * checks read layers and entities through the inherited selection filter, sketch manager and
 * selection manager, and compare coordinates within a small fixed tolerance. Two checks leave
 * state for later ones. The roof check keeps the roof polyline that the trim check windows inside,
 * and the gazebo width check keeps the hexagon whose diagonals the line check looks for, so those
 * steps must come earlier in the list.
 */
namespace DSExamCoreUI {
    using DraftSight.Interop.dsAutomation;
    using System;
    using System.Linq;

    /// <summary>
    /// Checks are private except the hexagon helpers and vertex reader; each returns a bool and
    /// logs what it measured, and Validate is the entry point.
    /// </summary>
    internal class Question1_Validation : QuestionParent {
        private MathUtility dsMathUtility;
        /// <summary>
        /// Set by CheckPolyline to the last six-vertex polyline found on the gazebo layer and read
        /// later by CheckLinesInPolyLine; null until then or after CleanValidationVar.
        /// </summary>
        private PolyLine dsHexagon;
        /// <summary>
        /// Set by CheckRoof to the last four-vertex polyline on the Roof layer;
        /// CheckTrimElementsInsideRoof fails when this is still null.
        /// </summary>
        private PolyLine dsRoof;
        /// <summary>
        /// The roof's vertices, re-read and re-sorted by X then Y wherever they are used, so
        /// callers can rely on fixed corner indexes.
        /// </summary>
        private _Point[] RoofVertexArr;
        private EntityHelper dsEntityHelper;
        /// <summary>
        /// Coordinate tolerance in drawing units for every position and distance match except the
        /// hexagon width, which allows 0.01.
        /// </summary>
        private const double diffConstant = 0.001;

        /// <summary>
        /// Keeps the application and parsed question data and takes the math and entity helpers
        /// from the application; the document and selection objects used by the checks come from
        /// the base class.
        /// </summary>
        public Question1_Validation(Application app, SplitJSON splitJson) {
            this.dsApp = app;
            this.splitJsonObj = splitJson;
            this.dsMathUtility = this.dsApp.GetMathUtility();
            this.dsEntityHelper = this.dsApp.GetEntityHelper();
        }

        /// <summary>
        /// Plain Euclidean distance in the XY plane, for example (0,0) to (3,4) gives 5.
        /// </summary>
        private double GetDistance(double stX, double stY, double endX, double endY) {
            return Math.Sqrt(Math.Pow(Math.Abs(endX - stX), 2.0) + Math.Pow(Math.Abs(endY - stY), 2.0));
        }

        /// <summary>
        /// Midpoint of the segment, for example (0,0) and (10,4) give (5,2).
        /// </summary>
        private void GetCenter(double stX, double stY, double endX, double endY, out double xCenter, out double yCenter) {
            xCenter = (stX + endX) / 2.0;
            yCenter = (stY + endY) / 2.0;
        }

        /// <summary>
        /// Returns null for a null polyline; otherwise one point per vertex in polyline order, with
        /// Z forced to 0 so only plan positions are compared.
        /// </summary>
        public _Point[] GetVertexOfPolyline(PolyLine dsPolyLine) {
            _Point[] vertexArr = null;
            if (dsPolyLine != null) {
                vertexArr = new _Point[dsPolyLine.GetVerticesCount()];
                for (int i = 0; i < dsPolyLine.GetVerticesCount(); i++) {
                    double x = 0.0;
                    double y = 0.0;
                    dsPolyLine.GetVertexCoordinate(i, out x, out y);
                    vertexArr[i] = new _Point(x, y, 0.0);
                }
            }
            return vertexArr;
        }

        /// <summary>
        /// Uses only the first polyline returned from the Wall layer. Its length is reported even
        /// when it doesn't have four vertices, but the vertices are returned only for a four-vertex
        /// outline.
        /// </summary>
        private _Point[] GetWallsVertex(out double length) {
            length = 0.0;
            string pvLayer = "Wall";
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsPolyLineType };
            object pvaSketchRef;
            object pvaEnts;
            this.GetEntitiesOnLayer(pvLayer, edsObjArray, out pvaSketchRef, out pvaEnts);
            if (pvaSketchRef != null) {
                PolyLine dsWall = (PolyLine) ((object[]) pvaEnts)[0];
                length = dsWall.GetLength();
                if (dsWall.GetVerticesCount() == 4) {
                    return this.GetVertexOfPolyline(dsWall);
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts in place by X, breaking ties by Y, and returns the same array. For an axis-aligned
        /// rectangle this puts the corners as lower-left, upper-left, lower-right, upper-right,
        /// which the roof and trim checks rely on when they pick indexes 1, 2 and 3.
        /// </summary>
        private _Point[] GetSortedArray(_Point[] VertexArr) {
            Array.Sort(VertexArr, (p1, p2) => {
                if (p1.X == p2.X) {
                    return p1.Y.CompareTo(p2.Y);
                }
                return p1.X.CompareTo(p2.X);
            });
            return VertexArr;
        }

        /// <summary>
        /// With isHidden true, a frozen or not-shown layer passes; with isHidden false, the layer
        /// must be both unfrozen and shown. The layer name is looked up as given, and a missing
        /// layer always fails.
        /// </summary>
        private bool CheckVisibilityOfLayer(string layer, bool isHidden) {
            Layer dsLayer = base.dsDoc.GetLayerManager().GetLayer(layer);
            bool result = false;
            if (dsLayer != null) {
                if (isHidden && (dsLayer.Frozen || !dsLayer.Shown)) {
                    result = true;
                } else if (!isHidden && !dsLayer.Frozen && dsLayer.Shown) {
                    result = true;
                } else {
                    result = false;
                }
            }
            string visibility = result ? layer + " layer visibility off" : layer + " layer visibility on";
            Logger.Log("Layer Visibility Check --> " + visibility, true);
            return result;
        }

        /// <summary>
        /// The two out values come back as parallel arrays: the first holds each entity's type and
        /// the second the entity objects at the same index. Both stay null when the query doesn't
        /// run.
        /// </summary>
        private void GetEntitiesOnLayer(string layerName, dsObjectType_e[] EntitityType, out object entityTypeArr, out object entityObj) {
            entityTypeArr = null;
            entityObj = null;
            LayerManager manager = base.dsDoc.GetLayerManager();
            string[] layerNames = this.GetLayerNames();
            string layerNm = layerName;
            // Maps the requested name onto the drawing's own spelling without regard to case, so
            // "fence" finds a layer stored as "Fence"; with no match the name becomes null.
            layerName = layerNames.FirstOrDefault(lyr => string.Equals(lyr, layerNm, StringComparison.OrdinalIgnoreCase));
            if (manager.GetLayer(layerName) != null) {
                string[] layerArr = new string[] { layerName };
                // The filter is shared with other checks, so it is cleared and rebuilt with only
                // the requested types before each query.
                base.dsSelectionFilter.Clear();
                for (int i = 0; i < EntitityType.Length; i++) {
                    base.dsSelectionFilter.AddEntityType(EntitityType[i]);
                }
                base.dsSelectionFilter.Active = true;
                base.dsSketchManager.GetEntities(base.dsSelectionFilter, layerArr, out entityTypeArr, out entityObj);
            }
        }

        public override void CleanValidationVar() {
            this.dsHexagon = null;
            this.dsRoof = null;
            this.RoofVertexArr = null;
        }

        /// <summary>
        /// Passes when both end Y values of the line tagged with customData equal the Y values
        /// stored in its custom data, shifted by the listed moves. X is not checked.
        /// </summary>
        private bool CheckEntityMove(string customData, string[] directionArr) {
            bool result = false;
            object lineObj = null;
            if (customData != null) {
                object[] objArray = this.GetObjByCstmData(dsObjectType_e.dsLineType, customData);
                if ((objArray == null) || (objArray.Length == 0)) {
                    return false;
                }
                lineObj = objArray[0];
            }
            if (lineObj != null) {
                MathLine mathLine = ((Line)lineObj).MathLine;
                MathPoint startPoint = mathLine.StartPoint;
                MathPoint endPoint = mathLine.EndPoint;
                double startX = 0.0;
                double startY = 0.0;
                double startZ = 0.0;
                startPoint.GetPosition(out startX, out startY, out startZ);
                double endX = 0.0;
                double endY = 0.0;
                double endZ = 0.0;
                endPoint.GetPosition(out endX, out endY, out endZ);
                // Entries 1 and 2 of the DraftSightExam custom data hold the line's earlier start
                // and end as comma-separated text; the second field of each is taken as the Y
                // value.
                CustomData data = this.dsEntityHelper.GetCustomData(lineObj, "DraftSightExam");
                string pvRtnValues = null;
                data.GetStringData(1, out pvRtnValues);
                double originalStartY = double.Parse(pvRtnValues.Split(new char[] { ',' })[1]);
                data.GetStringData(2, out pvRtnValues);
                double originalEndY = double.Parse(pvRtnValues.Split(new char[] { ',' })[1]);
                double expectedStartY = originalStartY;
                double expectedEndY = originalEndY;
                // Reads the tokens as direction–distance pairs. For example, with steps "north 50
                // south 20" and a stored Y of 100, the expected Y becomes 100 + 50 − 20 = 130.
                // Tokens that are neither north nor south, including the distances themselves, are
                // skipped.
                for (int i = 0; i < directionArr.Length; i++) {
                    double distance = 0.0;
                    string direction = directionArr[i].ToLower().Trim();
                    if (direction != null) {
                        if (!(direction == "north")) {
                            if (direction != "south") {
                                continue;
                            }
                        } else {
                            // A distance that doesn't parse leaves 0, so that move shifts nothing.
                            double.TryParse(directionArr[i + 1], out distance);
                            expectedStartY += distance;
                            expectedEndY += distance;
                            continue;
                        }
                        double.TryParse(directionArr[i + 1], out distance);
                        expectedStartY -= distance;
                        expectedEndY -= distance;
                    }
                }
                // Both ends must land within the tolerance, so a line that was rotated or
                // stretched instead of moved fails even if one end matches.
                double startYOffset = expectedStartY - startY;
                double endYOffset = expectedEndY - endY;
                if ((Math.Abs(startYOffset) <= diffConstant) && (Math.Abs(endYOffset) <= diffConstant)) {
                    result = true;
                }
                Logger.Log(string.Format("Entity Move Check --> line entity found at Y1 = {0} and Y2 = {1} and Previous Coords Y1 = {2} Y2 ={3}", new object[] { startY, endY, originalStartY, originalEndY }), true);
                return result;
            }
            Logger.Log("Entity Move Check --> Entity to Move is Missing", true);
            return result;
        }

        /// <summary>
        /// Passes when the named layer holds at least three line entities.
        /// </summary>
        private bool CheckFenceLayerEntities(string layer) {
            bool result = false;
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsLineType };
            object pvaSketchRef = null;
            object pvaEnts = null;
            this.GetEntitiesOnLayer(layer, edsObjArray, out pvaSketchRef, out pvaEnts);
            if (pvaEnts != null) {
                // The filter admits only lines, so this count covers every entity the query
                // returned.
                dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchRef;
                int lineCount = Array.FindAll(entityTypes, item => item == dsObjectType_e.dsLineType).Length;
                if (lineCount >= 3) {
                    result = true;
                }
                Logger.Log($"Layer Entities Check --> {lineCount} entities were found on layer {layer}", true);
                return result;
            }
            Logger.Log("Layer Entities Check --> 0 entities were found on layer " + layer, true);
            return result;
        }

        /// <summary>
        /// customData names two lines by their custom-data tags, separated by a comma. The corner
        /// where they meet is the reference point, and the hexagon centre must sit nsDist north and
        /// weDist east of it, with negative values meaning south and west.
        /// </summary>
        public bool CheckHexagonPosition(string customData, PolyLine dsHexagon, double nsDist, double weDist) {
            bool result = false;
            string[] refLineData = customData.Split(new char[] { ',' });
            object[] firstLineObjs = this.GetObjByCstmData(dsObjectType_e.dsLineType, refLineData[0]);
            object[] secondLineObjs = this.GetObjByCstmData(dsObjectType_e.dsLineType, refLineData[1]);
            double refX = 0.0;
            double refY = 0.0;
            if (((firstLineObjs != null) && (secondLineObjs != null)) && ((firstLineObjs.Length != 0) && (secondLineObjs.Length != 0))) {
                Line line = (Line) firstLineObjs[0];
                Line line2 = (Line) secondLineObjs[0];
                double firstStartX = 0.0;
                double firstStartY = 0.0;
                double firstStartZ = 0.0;
                line.GetFirstPoint(out firstStartX, out firstStartY, out firstStartZ);
                double firstEndX = 0.0;
                double firstEndY = 0.0;
                double firstEndZ = 0.0;
                line.GetSecondPoint(out firstEndX, out firstEndY, out firstEndZ);
                double secondStartX = 0.0;
                double secondStartY = 0.0;
                double secondStartZ = 0.0;
                line2.GetFirstPoint(out secondStartX, out secondStartY, out secondStartZ);
                double secondEndX = 0.0;
                double secondEndY = 0.0;
                double secondEndZ = 0.0;
                line2.GetSecondPoint(out secondEndX, out secondEndY, out secondEndZ);
                bool cornerFound = false;
                // The four endpoint pairings are tried in this order and the first match wins; X,
                // Y and Z must all agree within the tolerance. Lines that share no endpoint leave
                // cornerFound false and the check fails.
                if (((Math.Abs(firstStartX - secondStartX) < diffConstant) && (Math.Abs(firstStartY - secondStartY) < diffConstant)) && (Math.Abs(firstStartZ - secondStartZ) < diffConstant)) {
                    refX = firstStartX;
                    refY = firstStartY;
                    cornerFound = true;
                } else if (((Math.Abs(firstStartX - secondEndX) < diffConstant) && (Math.Abs(firstStartY - secondEndY) < diffConstant)) && (Math.Abs(firstStartZ - secondEndZ) < diffConstant)) {
                    refX = firstStartX;
                    refY = firstStartY;
                    cornerFound = true;
                } else if (((Math.Abs(firstEndX - secondStartX) < diffConstant) && (Math.Abs(firstEndY - secondStartY) < diffConstant)) && (Math.Abs(firstEndZ - secondStartZ) < diffConstant)) {
                    refX = firstEndX;
                    refY = firstEndY;
                    cornerFound = true;
                } else if (((Math.Abs(firstEndX - secondEndX) < diffConstant) && (Math.Abs(firstEndY - secondEndY) < diffConstant)) && (Math.Abs(firstEndZ - secondEndZ) < diffConstant)) {
                    refX = firstEndX;
                    refY = firstEndY;
                    cornerFound = true;
                }
                Logger.Log($"Gazebo Check --> Ref Position : {refX},{refY}", true);
                if (cornerFound) {
                    _Point[] hexagonVertices = this.GetVertexOfPolyline(dsHexagon);
                    double centerX = 0.0;
                    double centerY = 0.0;
                    // Vertices 0 and 3 are three steps apart on a six-vertex outline, so for a
                    // regular hexagon their midpoint is its centre.
                    this.GetCenter(hexagonVertices[0].X, hexagonVertices[0].Y, hexagonVertices[3].X, hexagonVertices[3].Y, out centerX, out centerY);
                    // For example, with a corner at (0,0), nsDist 200 and weDist 300, the centre
                    // must lie within 0.001 of (300,200).
                    double xOffset = Math.Abs(centerX - (refX + weDist));
                    double yOffset = Math.Abs(centerY - (refY + nsDist));
                    Logger.Log($"Gazebo Check --> gazebo position: {centerX}, {centerY}", true);
                    result = (xOffset <= diffConstant) && (yOffset <= diffConstant);
                }
            }
            return result;
        }

        /// <summary>
        /// Compares the distance between vertices 0 and 2 with the required width, allowing 0.01.
        /// </summary>
        public bool CheckHexagonWidth(PolyLine dsHexagon, double width) {
            _Point[] hexagonVertices = this.GetVertexOfPolyline(dsHexagon);
            // Vertices 0 and 2 are two steps apart, so in a regular hexagon this is the width
            // across flats, equal to the side times √3; for example, side 100 gives about 173.205.
            double distance = this.GetDistance(hexagonVertices[0].X, hexagonVertices[0].Y, hexagonVertices[2].X, hexagonVertices[2].Y);
            Logger.Log($"Gazebo Check --> gazebo width: {distance}", true);
            if ((hexagonVertices != null) && (Math.Abs(distance - width) <= 0.01)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves the layer name without regard to case, then passes only when the layer uses a
        /// named colour equal to the colour word converted through dsNamedColor_e. A layer with a
        /// true-colour or index value fails even if it looks the same.
        /// </summary>
        private bool CheckLayerColor(string layerName, string color) {
            int enumInt = this.GetEnumInt(typeof(dsNamedColor_e), color);
            LayerManager manager = base.dsDoc.GetLayerManager();
            string[] layerNames = this.GetLayerNames();
            string pvLayerNm = layerName;
            layerName = layerNames.FirstOrDefault(lyr => string.Equals(lyr, pvLayerNm, StringComparison.OrdinalIgnoreCase));
            if (layerName != null) {
                Layer layer = manager.GetLayer(layerName);
                bool result = false;
                // A successful match is logged here; a colour mismatch returns false without a log
                // line.
                if (((layer != null) && layer.Color.IsNamedColor()) && (((int) layer.Color.GetNamedColor()) == enumInt)) {
                    Logger.Log(string.Format("Layer color Check --> {0} layer Color={1}", layerName, layer.Color.GetNamedColor()), true);
                    result = true;
                }
                return result;
            }
            Logger.Log("Layer color Check --> " + pvLayerNm + " layer not found", true);
            return false;
        }

        /// <summary>
        /// The ref parameter is rewritten to the drawing's spelling of the layer name, or to null
        /// when no layer matches, and Validate passes it on to the colour check.
        /// </summary>
        private bool CheckLayerLineStyle(ref string layerName, string lineStyle) {
            LayerManager manager = base.dsDoc.GetLayerManager();
            string[] layerNames = this.GetLayerNames();
            string pvLayerNm = layerName;
            layerName = layerNames.FirstOrDefault(lyr => string.Equals(lyr, pvLayerNm, StringComparison.OrdinalIgnoreCase));
            if (layerName != null) {
                Layer layer = manager.GetLayer(layerName);
                bool result = false;
                // The line style name is compared exactly, including case.
                if ((layer != null) && (layer.LineStyle == lineStyle)) {
                    result = true;
                } else {
                    result = false;
                }
                Logger.Log("Layer Line Style Check --> " + layerName + " layer linestyle=" + layer.LineStyle, true);
                return result;
            }
            Logger.Log("Layer Line Style Check --> " + pvLayerNm + " layer not found", true);
            return false;
        }

        /// <summary>
        /// Passes only when line entities on the layer join opposite vertices of the stored hexagon
        /// so that every vertex is an end of such a line. In practice this needs the three long
        /// diagonals 0–3, 1–4 and 2–5.
        /// </summary>
        private bool CheckLinesInPolyLine(string layer) {
            bool result = true;
            if (this.dsHexagon != null) {
                dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsLineType };
                object pvaSketchIDArr = null;
                object pvaEntityObj = null;
                this.GetEntitiesOnLayer(layer, edsObjArray, out pvaSketchIDArr, out pvaEntityObj);
                _Point[] hexagonVertices = this.GetVertexOfPolyline(this.dsHexagon);
                if (pvaEntityObj != null) {
                    dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchIDArr;
                    // One flag per hexagon vertex; result starts true and becomes false as soon as
                    // any flag is left unset.
                    bool[] vertexCovered = new bool[this.dsHexagon.GetVerticesCount()];
                    for (int i = 0; i < entityTypes.Length; i++) {
                        if (entityTypes[i] == dsObjectType_e.dsLineType) {
                            Line line = (Line) ((object[]) pvaEntityObj)[i];
                            double pvX = 0.0;
                            double pvY = 0.0;
                            double pvZ = 0.0;
                            line.GetFirstPoint(out pvX, out pvY, out pvZ);
                            _Point firstPoint2D = new _Point(pvX, pvY, 0.0);
                            // Each line end is matched to a hexagon vertex by plan position within
                            // the tolerance; an end that touches no vertex gives -1 and the line
                            // is ignored.
                            int firstIndex = Array.FindIndex(hexagonVertices, p => (Math.Abs(p.X - firstPoint2D.X) <= diffConstant) && (Math.Abs(p.Y - firstPoint2D.Y) <= diffConstant));
                            line.GetSecondPoint(out pvX, out pvY, out pvZ);
                            _Point secondPoint2D = new _Point(pvX, pvY, 0.0);
                            int secondIndex = Array.FindIndex(hexagonVertices, p => (Math.Abs(p.X - secondPoint2D.X) <= diffConstant) && (Math.Abs(p.Y - secondPoint2D.Y) <= diffConstant));
                            if (((firstIndex != -1) && (secondIndex != -1)) && (Math.Abs(firstIndex - secondIndex) == 3)) {
                                vertexCovered[firstIndex] = true;
                                vertexCovered[secondIndex] = true;
                            }
                        }
                    }
                    for (int j = 0; j < this.dsHexagon.GetVerticesCount(); j++) {
                        if (!vertexCovered[j]) {
                            result = false;
                            break;
                        }
                    }
                    Logger.Log($"Gazebo Check --> : {entityTypes.Length} line entities found inside gazebo on layer {layer}", true);
                    return result;
                }
                Logger.Log("Gazebo Check --> : 0 line entities found inside gazebo on layer " + layer, true);
                result = false;
                return result;
            }
            Logger.Log("Gazebo Check --> gazebo not found in the drawing", true);
            result = false;
            return result;
        }

        /// <summary>
        /// gazeboDetailsArr is read as keyword–value pairs, such as "width 400 north 200 east 300";
        /// the first north or south and the first west or east found give the offset from the
        /// reference corner.
        /// </summary>
        public bool CheckPolyline(string customData, string layer, string[] gazeboDetailsArr) {
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsPolyLineType };
            object pvaSketchIDArr = null;
            object pvaEntityObj = null;
            bool result = false;
            // Width defaults to 400 when the keyword is absent.
            int widthIndex = Array.FindIndex(gazeboDetailsArr, t => t.ToLower().Trim() == "width");
            double width = 400.0;
            if (widthIndex >= 0) {
                // If the value doesn't parse, TryParse leaves 0 rather than the 400 default.
                double.TryParse(gazeboDetailsArr[widthIndex + 1], out width);
            }
            int sidesIndex = Array.FindIndex(gazeboDetailsArr, t => t.ToLower().Trim() == "sides");
            int sides = 6;
            if (sidesIndex >= 0) {
                int.TryParse(gazeboDetailsArr[sidesIndex + 1], out sides);
            }
            // North gives a positive Y offset and south a negative one; east gives a positive X
            // offset and west a negative one, so "south 50 west 30" gives −50 and −30.
            int nsSign = 0;
            double nsDistance = 0.0;
            int nsIndex = Array.FindIndex(gazeboDetailsArr, t => (t.ToLower().Trim() == "north") || (t.ToLower().Trim() == "south"));
            if (nsIndex >= 0) {
                nsSign = (gazeboDetailsArr[nsIndex].ToLower().Trim() == "north") ? 1 : -1;
                double.TryParse(gazeboDetailsArr[nsIndex + 1], out nsDistance);
                nsDistance *= nsSign;
            }
            int weSign = 0;
            double weDistance = 0.0;
            int weIndex = Array.FindIndex(gazeboDetailsArr, t => (t.ToLower().Trim() == "west") || (t.ToLower().Trim() == "east"));
            if (weIndex >= 0) {
                weSign = (gazeboDetailsArr[weIndex].ToLower().Trim() == "west") ? -1 : 1;
                double.TryParse(gazeboDetailsArr[weIndex + 1], out weDistance);
                weDistance *= weSign;
            }
            // With no direction at all, the gazebo is expected 50 units south of the corner with
            // no east–west offset.
            if ((nsIndex < 0) && (weIndex < 0)) {
                nsSign = -1;
                nsDistance = 50.0;
                nsDistance *= nsSign;
            }
            this.GetEntitiesOnLayer(layer, edsObjArray, out pvaSketchIDArr, out pvaEntityObj);
            if (pvaEntityObj != null) {
                dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchIDArr;
                for (int i = 0; i < entityTypes.Length; i++) {
                    if (entityTypes[i] == dsObjectType_e.dsPolyLineType) {
                        // Only six-vertex polylines are tested. Each one overwrites dsHexagon and
                        // result, so the last six-vertex polyline on the layer decides the outcome
                        // and is the one the line check later uses.
                        PolyLine dsHexagon = (PolyLine) ((object[]) pvaEntityObj)[i];
                        if (dsHexagon.GetVerticesCount() == 6) {
                            this.dsHexagon = dsHexagon;
                            bool widthMatches = this.CheckHexagonWidth(this.dsHexagon, width);
                            bool positionMatches = this.CheckHexagonPosition(customData, this.dsHexagon, nsDistance, weDistance);
                            if (widthMatches && positionMatches) {
                                result = true;
                            } else {
                                result = false;
                                continue;
                            }
                        }
                    }
                }
                return result;
            }
            Logger.Log("Gazebo Check --> gazebo not found in the drawing on layer " + layer, true);
            return result;
        }

        /// <summary>
        /// Passes when some four-vertex polyline on the Roof layer has a top-edge midpoint exactly
        /// dst from the wall's top-edge midpoint and is longer than the wall outline.
        /// </summary>
        private bool CheckRoof(double dst) {
            object pvaSketchRef;
            object pvaEnts;
            string pvLayer = "Roof";
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsPolyLineType };
            bool result = false;
            bool roofFound = false;
            this.GetEntitiesOnLayer(pvLayer, edsObjArray, out pvaSketchRef, out pvaEnts);
            // Stays null when GetEntitiesOnLayer skipped the query, which leads to the "RoofLine
            // Not Found" log.
            dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchRef;
            if (entityTypes != null) {
                for (int i = 0; i < entityTypes.Length; i++) {
                    if (entityTypes[i] == dsObjectType_e.dsPolyLineType) {
                        PolyLine dsRoof = (PolyLine) ((object[]) pvaEnts)[i];
                        if (dsRoof.GetVerticesCount() == 4) {
                            roofFound = true;
                            Logger.Log("Roof Check --> Roofline found on " + pvLayer + " layer", true);
                            this.dsRoof = dsRoof;
                            // dsRoof and RoofVertexArr are overwritten for each candidate, so
                            // after the loop they hold the last four-vertex roof, whether it
                            // matched or not.
                            this.RoofVertexArr = this.GetVertexOfPolyline(this.dsRoof);
                            double length = 0.0;
                            // The wall is re-read for every roof candidate; without a four-vertex
                            // wall no roof can pass.
                            _Point[] wallsVertex = this.GetWallsVertex(out length);
                            if (wallsVertex != null) {
                                Logger.Log("Roof Check --> Roof Vertexs :-", true);
                                foreach (_Point point in this.RoofVertexArr) {
                                    Logger.Log($"Roof Check --> x : {point.X} y : {point.Y}");
                                }
                                // Vertices are logged before and after sorting so the corner order
                                // used below can be checked in the log.
                                this.RoofVertexArr = this.GetSortedArray(this.RoofVertexArr);
                                Logger.Log("Roof Check --> Roof Vertexs After Processing:-", true);
                                foreach (_Point point in this.RoofVertexArr) {
                                    Logger.Log($"Roof Check --> x : {point.X} y : {point.Y}");
                                }
                                Logger.Log("Roof Check --> Wall Vertexs :-", true);
                                foreach (_Point point in wallsVertex) {
                                    Logger.Log($"Roof Check --> x : {point.X} y : {point.Y}");
                                }
                                wallsVertex = this.GetSortedArray(wallsVertex);
                                Logger.Log("Roof Check --> Wall Vertexs After Processing:-", true);
                                foreach (_Point point in wallsVertex) {
                                    Logger.Log($"Roof Check --> x : {point.X} y : {point.Y}");
                                }
                                double wallTopCenterX = 0.0;
                                double wallTopCenterY = 0.0;
                                double roofTopCenterX = 0.0;
                                double roofTopCenterY = 0.0;
                                // After sorting, indexes 1 and 3 are the upper corners of an
                                // axis-aligned rectangle. For example, a wall from (0,0) to (10,5)
                                // gives a top midpoint of (5,5), and a roof from (−2,−2) to (12,7)
                                // gives (5,7), so roofDist is 2.
                                this.GetCenter(this.RoofVertexArr[1].X, this.RoofVertexArr[1].Y, this.RoofVertexArr[3].X, this.RoofVertexArr[3].Y, out roofTopCenterX, out roofTopCenterY);
                                this.GetCenter(wallsVertex[1].X, wallsVertex[1].Y, wallsVertex[3].X, wallsVertex[3].Y, out wallTopCenterX, out wallTopCenterY);
                                double roofDist = this.GetDistance(wallTopCenterX, wallTopCenterY, roofTopCenterX, roofTopCenterY);
                                Logger.Log($"Roof Check --> Roof Dist : {roofDist}", true);
                                // Each 4-vertex roof polyline re-runs the test, and only a pass
                                // sets the result. So any one matching roof is enough.
                                if ((Math.Abs(roofDist - dst) <= diffConstant) && (this.dsRoof.GetLength() > length)) {
                                    result = true;
                                }
                            } else {
                                Logger.Log("Roof Check --> Wall Not found", true);
                            }
                        }
                    }
                }
            }
            if (!roofFound) {
                Logger.Log("Roof Check --> RoofLine Not Found", true);
            }
            return result;
        }

        /// <summary>
        /// Passes when no line on the Fence or "Drive and walk" layer is selected by a window just
        /// inside the roof stored by CheckRoof. It fails when that roof is null or such a line is
        /// found.
        /// </summary>
        private bool CheckTrimElementsInsideRoof() {
            object pvaSketchRef;
            bool result = true;
            if (this.dsRoof != null) {
                this.PrepareSelectionFilter(new dsObjectType_e[] { dsObjectType_e.dsLineType });
                this.RoofVertexArr = this.GetVertexOfPolyline(this.dsRoof);
                // Sorting puts the upper-left corner at index 1 and the lower-right corner at
                // index 2 for an axis-aligned roof.
                this.RoofVertexArr = this.GetSortedArray(this.RoofVertexArr);
                // The window is inset 25 units from every roof edge. For example, a roof from
                // (0,0) to (1000,600) gives a window from (25,575) to (975,25).
                MathPoint pvStPt = this.dsMathUtility.CreatePoint(this.RoofVertexArr[1].X + 25.0, this.RoofVertexArr[1].Y - 25.0, 0.0);
                MathPoint pvEndPt = this.dsMathUtility.CreatePoint(this.RoofVertexArr[2].X - 25.0, this.RoofVertexArr[2].Y + 25.0, 0.0);
                dsSelectionSetType_e edsSelSetType = dsSelectionSetType_e.dsSelectionSetType_Previous;
                base.dsSelectionManager.ClearSelections(edsSelSetType);
                base.dsSelectionManager.SelectByWindow(pvStPt, pvEndPt, true);
                // The Previous set is cleared before the window selection, so earlier selections
                // are kept out of what is read back here.
                object[] pvaEntity = (object[]) base.dsSelectionManager.GetSelectedObjects(edsSelSetType, out pvaSketchRef);
                if (pvaSketchRef != null) {
                    dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchRef;
                    for (int i = 0; i < entityTypes.Length; i++) {
                        if (entityTypes[i] == dsObjectType_e.dsLineType) {
                            Line line = (Line) pvaEntity[i];
                            // These layer names are compared exactly, unlike the case-insensitive
                            // lookups in the other checks.
                            if ((line.Layer == "Fence") || (line.Layer == "Drive and walk")) {
                                Logger.Log("Trim Entities Check --> Entities Found in specified Area", true);
                                result = false;
                                break;
                            }
                        }
                    }
                }
            } else {
                Logger.Log("Trim Entities Check --> Roof Line Not Found", true);
                result = false;
            }
            if (result) {
                Logger.Log("Trim Entities Check --> Entities Not Found in specified Area", true);
            }
            return result;
        }

        /// <summary>
        /// Runs each validation in order and records its outcome at the same index in
        /// checkCorrectAnswer; the fence layer name is shared across steps and can be rewritten to
        /// the drawing's spelling by the line style check.
        /// </summary>
        public override void Validate() {
            Logger.Log("----------------Geometry1 Validation ------------");
            string pvLayerName = "Fence";
            if (base.dsDoc == null) {
                return;
            }
            Validation[] validations = this.splitJsonObj.SplitQuestion.Validation;
            // Every entry starts false, so a step that is skipped or has no matching check stays
            // failed.
            base.checkCorrectAnswer = new bool[this.splitJsonObj.SplitQuestion.Validation.Length];
            for (int index = 0; index < validations.Length; index++) {
                Validation validation = validations[index];
                string id = validation.id;
                if ((validation.steps != null) && (validation.steps.Length != 0)) {
                    bool isSubPart = base.CheckSubPart(id);
                    // A sub-part runs only when the validation just before it passed; otherwise it
                    // stays false and its response entry is not updated.
                    if (!isSubPart || (isSubPart && base.checkCorrectAnswer[index - 1])) {
                        string checkKeyword = "";
                        // Steps starting "layername X" use X, lower-cased but not trimmed, as the
                        // keyword; otherwise the first step is used. The gazebo checks use this
                        // keyword as their layer name.
                        checkKeyword = (validation.steps[0].ToLower().Trim() == "layername") ? validation.steps[1].ToLower() : validation.steps[0].ToLower().Trim();
                        string pvCstmData = validation.SpecObjAttribute;
                        switch (checkKeyword) {
                            case "roof": {
                                int distanceIndex = Array.FindIndex(validation.steps, t => t.ToLower().Trim() == "distance");
                                // A distance that doesn't parse ends the whole Validate call, so
                                // this and every later validation keeps its default false and its
                                // response entry is not set.
                                if (!double.TryParse(validation.steps[distanceIndex + 1], out double distance)) {
                                    return;
                                }
                                base.checkCorrectAnswer[index] = this.CheckRoof(distance);
                                break;
                            }
                            case "walls": {
                                bool isShown;
                                // The last step is read as whether the Wall layer should be shown;
                                // if it doesn't parse, false is used and the layer must be hidden
                                // to pass.
                                bool.TryParse(validation.steps[validation.steps.Length - 1], out isShown);
                                base.checkCorrectAnswer[index] = this.CheckVisibilityOfLayer("Wall", !isShown);
                                break;
                            }
                            case "trim":
                                // Relies on a roof step earlier in the list having stored dsRoof.
                                base.checkCorrectAnswer[index] = this.CheckTrimElementsInsideRoof();
                                break;
                            case "fence":
                                // For fence steps, the third token picks the check: linestyle or
                                // linecolor, entitytype, or move.
                                if ((validation.steps[2].ToLower().Trim() == "linestyle") || (validation.steps[2].ToLower().Trim() == "linecolor")) {
                                    int lineStyleIndex = Array.FindIndex(validation.steps, t => t.ToLower().Trim() == "linestyle");
                                    int lineColorIndex = Array.FindIndex(validation.steps, t => t.ToLower().Trim() == "linecolor");
                                    bool lineStyleMatches = false;
                                    bool colorMatches = false;
                                    if (lineColorIndex == -1) {
                                        colorMatches = false;
                                    }
                                    // The line style check must run first, because it rewrites
                                    // pvLayerName to the stored casing that the colour check then
                                    // uses.
                                    // A property the step doesn't name isn't checked.
                                    lineStyleMatches = lineStyleIndex == -1 || this.CheckLayerLineStyle(ref pvLayerName, validation.steps[lineStyleIndex + 1]);
                                    colorMatches = lineColorIndex == -1 || this.CheckLayerColor(pvLayerName, validation.steps[lineColorIndex + 1]);
                                    base.checkCorrectAnswer[index] = lineStyleMatches && colorMatches;
                                } else if (validation.steps[2].ToLower().Trim() == "entitytype") {
                                    base.checkCorrectAnswer[index] = this.CheckFenceLayerEntities(pvLayerName);
                                } else if (validation.steps[2].ToLower().Trim() == "move") {
                                    // Everything after "move" is passed as direction–distance
                                    // pairs.
                                    string[] directionArr = validation.steps.Skip(3).ToArray();
                                    base.checkCorrectAnswer[index] = this.CheckEntityMove(pvCstmData, directionArr);
                                }
                                break;
                            case "gazebo":
                                if (validation.steps[2].ToLower().Trim() == "width") {
                                    // The details start at the "width" token, so CheckPolyline
                                    // sees width and any direction pairs that follow.
                                    string[] gazeboDetails = validation.steps.Skip(2).ToArray();
                                    base.checkCorrectAnswer[index] = this.CheckPolyline(pvCstmData, checkKeyword, gazeboDetails);
                                } else if (validation.steps[2].ToLower().Trim() == "checklines") {
                                    // Relies on an earlier gazebo width step having stored the
                                    // hexagon.
                                    base.checkCorrectAnswer[index] = this.CheckLinesInPolyLine(checkKeyword);
                                }
                                break;
                        }
                        // Copies the outcome onto the response entry whose SubPartID equals this
                        // validation's id.
                        Array.Find(this.splitJsonObj.Response.ResponseValidationList, respValidnItem => respValidnItem.SubPartID == validation.id).IsCorrect = base.checkCorrectAnswer[index];
                    }
                }
            }
        }
    }
}
