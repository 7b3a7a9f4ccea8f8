namespace DSExamCoreUI {
    using DraftSight.Interop.dsAutomation;
    using System;
    using System.Linq;

    /// <summary>
    /// Grades one exam question by running each configured validation step against the open drawing
    /// and writing a pass or fail per sub-part. The hexagon and roof fields carry state from one
    /// step to the next, so step order matters.
    /// </summary>
    internal class Question1_Validation : QuestionParent {
        private MathUtility dsMathUtility;
        private PolyLine dsHexagon;
        private PolyLine dsRoof;
        private _Point[] RoofVertexArr;
        private EntityHelper en;
        /// <summary>
        /// Absolute tolerance in drawing units for coordinate and distance comparisons. The gazebo
        /// width check uses its own looser tolerance of 0.01.
        /// </summary>
        private const double diffConstant = 0.001;

        public Question1_Validation(Application app, SplitJSON splitJson) {
            this.dsApp = app;
            this.splitJsonObj = splitJson;
            this.dsMathUtility = this.dsApp.GetMathUtility();
            this.en = this.dsApp.GetEntityHelper();
        }

        private double GetDistance(double stX, double stY, double endX, double endY) {
            return Math.Sqrt(Math.Pow(Math.Abs(endX - stX), 2.0) + Math.Pow(Math.Abs(endY - stY), 2.0));
        }

        /// <summary>
        /// Midpoint of two points. For example, (0,0) and (10,4) give (5,2).
        /// </summary>
        private void GetCenter(double stX, double stY, double endX, double endY, out double xCenter, out double yCenter) {
            xCenter = (stX + endX) / 2.0;
            yCenter = (stY + endY) / 2.0;
        }

        /// <summary>
        /// Returns null when the polyline is null, otherwise one 2D point per vertex in polyline
        /// order. Z is always set to 0.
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
        /// Looks only at the first polyline found on the "Wall" layer. The length is reported even
        /// when that polyline does not have 4 vertices, but vertices are returned only for a
        /// 4-vertex outline and null otherwise.
        /// </summary>
        private _Point[] GetWallsVertex(out double length) {
            length = 0.0;
            string pvLayer = "Wall";
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsPolyLineType };
            object pvaSketchRef;
            object pvaEnts;
            this.GetEntitiesOnLayer(pvLayer, edsObjArray, out pvaSketchRef, out pvaEnts);
            if ((dsObjectType_e[]) pvaSketchRef != null) {
                PolyLine dsWall = (PolyLine) ((object[]) pvaEnts)[0];
                length = dsWall.GetLength();
                if (dsWall.GetVerticesCount() == 4) {
                    return this.GetVertexOfPolyline(dsWall);
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts in place by X, then by Y, and returns the same array. For a 4-corner axis-aligned
        /// rectangle this gives [0] bottom-left, [1] top-left, [2] bottom-right and [3] top-right.
        /// The roof and trim checks pick corners by these indices.
        /// </summary>
        private _Point[] GetSortedArray(_Point[] VertexArr) {
            Array.Sort<_Point>(VertexArr, (p1, p2) => {
                if (p1.X == p2.X) {
                    return p1.Y.CompareTo(p2.Y);
                }
                return p1.X.CompareTo(p2.X);
            });
            return VertexArr;
        }

        /// <summary>
        /// Returns true when the layer's state matches the expected one. A frozen layer counts as
        /// hidden, and so does a layer that is not shown. A missing layer always gives false. The
        /// logged text follows the result, not the actual layer state.
        /// </summary>
        private bool CheckVisibilityOfLayer(string layer, bool isHidden) {
            Layer dsLayer = base.dsDoc.GetLayerManager().GetLayer(layer);
            bool flag = false;
            if (dsLayer != null) {
                if (isHidden && (dsLayer.Frozen || !dsLayer.Shown)) {
                    flag = true;
                } else if (!isHidden && !dsLayer.Frozen && dsLayer.Shown) {
                    flag = true;
                } else {
                    flag = false;
                }
            }
            string visibility = flag ? layer + " layer visibility off" : layer + " layer visibility on";
            Logger.Log("Layer Visibility Check --> " + visibility, true);
            return flag;
        }

        /// <summary>
        /// The requested name is first resolved case-insensitively against the drawing's layer
        /// names, so "wall" finds "Wall". Both outputs stay null when no layer matches.
        /// </summary>
        private void GetEntitiesOnLayer(string layerName, dsObjectType_e[] EntitityType, out object entityTypeArr, out object entityObj) {
            entityTypeArr = null;
            entityObj = null;
            LayerManager manager = base.dsDoc.GetLayerManager();
            string[] layerNames = this.GetLayerNames();
            string layerNm = layerName;
            layerName = layerNames.FirstOrDefault<string>(lyr => string.Equals(lyr, layerNm, StringComparison.OrdinalIgnoreCase));
            if (manager.GetLayer(layerName) != null) {
                string[] layerArr = new string[] { layerName };
                // The selection filter is shared across calls, so it is cleared and rebuilt each
                // time. Otherwise types from an earlier query would leak into this one.
                base.dsSelectionFilter.Clear();
                for (int i = 0; i < EntitityType.Length; i++) {
                    base.dsSelectionFilter.AddEntityType(EntitityType[i]);
                }
                base.dsSelectionFilter.Active = true;
                base.dsSketchManager.GetEntities(base.dsSelectionFilter, layerArr, out entityTypeArr, out entityObj);
            }
        }

        /// <summary>
        /// Resets the cached hexagon and roof so a later validation run cannot reuse entities found
        /// in an earlier one.
        /// </summary>
        public override void CleanValidationVar() {
            this.dsHexagon = null;
            this.dsRoof = null;
            this.RoofVertexArr = null;
        }

        /// <summary>
        /// Checks that the line tagged with the given custom data was moved by the net north/south
        /// distance. The directions are read as pairs such as "north", "30", "south", "10". A token
        /// other than north or south is skipped.
        /// </summary>
        private bool CheckEntityMove(string customData, string[] directionArr) {
            bool flag = false;
            object pvaBusyObj = null;
            if (customData != null) {
                dsObjectType_e e = dsObjectType_e.dsLineType;
                object[] objArray = this.GetObjByCstmData(e, customData);
                if ((objArray == null) || (objArray.Length == 0)) {
                    return false;
                }
                pvaBusyObj = objArray[0];
            }
            if (pvaBusyObj != null) {
                MathLine mathLine = ((Line)pvaBusyObj).MathLine;
                MathPoint startPoint = mathLine.StartPoint;
                MathPoint endPoint = mathLine.EndPoint;
                double num5 = 0.0;
                double num4 = 0.0;
                double num6 = 0.0;
                startPoint.GetPosition(out num5, out num4, out num6);
                double num8 = 0.0;
                double num7 = 0.0;
                double num9 = 0.0;
                endPoint.GetPosition(out num8, out num7, out num9);
                // Custom data strings 1 and 2 hold the line's original start and end points as
                // comma-separated values. Field [1] of each is taken as the original Y.
                CustomData data = this.en.GetCustomData(pvaBusyObj, "DraftSightExam");
                string pvRtnValues = null;
                data.GetStringData(1, out pvRtnValues);
                double num = double.Parse(pvRtnValues.Split(new char[] { ',' })[1]);
                data.GetStringData(2, out pvRtnValues);
                double num2 = double.Parse(pvRtnValues.Split(new char[] { ',' })[1]);
                double num10 = num;
                double num11 = num2;
                for (int i = 0; i < directionArr.Length; i++) {
                    double d = 0.0;
                    string str = directionArr[i].ToLower().Trim();
                    if (str != null) {
                        if (!(str == "north")) {
                            if (str != "south") {
                                continue;
                            }
                        } else {
                            // North adds to both original Ys and south subtracts. For example,
                            // original Ys of 100 and 100 with "north 30 south 10" expect both
                            // current Ys to be 120. A distance that does not parse counts as 0.
                            double.TryParse(directionArr[i + 1], out d);
                            num10 += d;
                            num11 += d;
                            continue;
                        }
                        double.TryParse(directionArr[i + 1], out d);
                        num10 -= d;
                        num11 -= d;
                    }
                }
                // Only Y is compared: the start point against the first original value and the end
                // point against the second. Any change in X is ignored.
                double num12 = num10 - num4;
                double num13 = num11 - num7;
                if ((Math.Abs(num12) <= diffConstant) && (Math.Abs(num13) <= diffConstant)) {
                    flag = true;
                }
                Logger.Log(string.Format("Entity Move Check --> line entity found at Y1 = {0} and Y2 = {1} and Previous Coords Y1 = {2} Y2 ={3}", new object[] { num4, num7, num, num2 }), true);
                return flag;
            }
            Logger.Log("Entity Move Check --> Entity to Move is Missing", true);
            return flag;
        }

        /// <summary>
        /// Passes when at least 3 line entities are found on the layer.
        /// </summary>
        private bool CheckFenceLayerEntities(string layer) {
            bool flag = false;
            string pvLayerNm = layer;
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsLineType };
            object pvaSketchRef = null;
            object pvaEnts = null;
            this.GetEntitiesOnLayer(pvLayerNm, edsObjArray, out pvaSketchRef, out pvaEnts);
            if (pvaEnts != null) {
                dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchRef;
                int num = Array.FindAll<dsObjectType_e>(entityTypes, item => item == dsObjectType_e.dsLineType).Length;
                if (num >= 3) {
                    flag = true;
                }
                Logger.Log($"Layer Entities Check --> {num} entities were found on layer {layer}", true);
                return flag;
            }
            Logger.Log("Layer Entities Check --> 0 entities were found on layer " + layer, true);
            return flag;
        }

        /// <summary>
        /// The two tagged reference lines must share an endpoint, and that shared corner is the
        /// reference point. The gazebo centre is the midpoint of hexagon vertices 0 and 3, which
        /// are opposite corners. The centre must sit at the corner plus (weDist, nsDist). For
        /// example, corner (100,200) with north 50 and west 30 expects centre (70,250).
        /// </summary>
        public bool CheckHexagonPosition(string customData, PolyLine dsHexagon, double nsDist, double weDist) {
            bool flag = false;
            string[] strArray = customData.Split(new char[] { ',' });
            object[] objArray = this.GetObjByCstmData(dsObjectType_e.dsLineType, strArray[0]);
            object[] objArray2 = this.GetObjByCstmData(dsObjectType_e.dsLineType, strArray[1]);
            double num = 0.0;
            double num2 = 0.0;
            if (((objArray != null) && (objArray2 != null)) && ((objArray.Length != 0) && (objArray2.Length != 0))) {
                Line line = (Line) objArray[0];
                Line line2 = (Line) objArray2[0];
                double num5 = 0.0;
                double num4 = 0.0;
                double num6 = 0.0;
                line.GetFirstPoint(out num5, out num4, out num6);
                double num8 = 0.0;
                double num7 = 0.0;
                double num9 = 0.0;
                line.GetSecondPoint(out num8, out num7, out num9);
                double num10 = 0.0;
                double num11 = 0.0;
                double num12 = 0.0;
                line2.GetFirstPoint(out num10, out num11, out num12);
                double num13 = 0.0;
                double num14 = 0.0;
                double num15 = 0.0;
                line2.GetSecondPoint(out num13, out num14, out num15);
                bool flag2 = false;
                // Tries all four endpoint pairings, because either line may have been drawn in
                // either direction.
                if (((Math.Abs((double) (num5 - num10)) < diffConstant) && (Math.Abs((double) (num4 - num11)) < diffConstant)) && (Math.Abs((double) (num6 - num12)) < diffConstant)) {
                    num = num5;
                    num2 = num4;
                    flag2 = true;
                } else if (((Math.Abs((double) (num5 - num13)) < diffConstant) && (Math.Abs((double) (num4 - num14)) < diffConstant)) && (Math.Abs((double) (num6 - num15)) < diffConstant)) {
                    num = num5;
                    num2 = num4;
                    flag2 = true;
                } else if (((Math.Abs((double) (num8 - num10)) < diffConstant) && (Math.Abs((double) (num7 - num11)) < diffConstant)) && (Math.Abs((double) (num9 - num12)) < diffConstant)) {
                    num = num8;
                    num2 = num7;
                    flag2 = true;
                } else if (((Math.Abs((double) (num8 - num13)) < diffConstant) && (Math.Abs((double) (num7 - num14)) < diffConstant)) && (Math.Abs((double) (num9 - num15)) < diffConstant)) {
                    num = num8;
                    num2 = num7;
                    flag2 = true;
                }
                Logger.Log($"Gazebo Check --> Ref Position : {num},{num2}", true);
                // With no shared corner the reference stays (0,0), but the position is not tested
                // and the check fails.
                if (flag2) {
                    _Point[] hexagonVertices = this.GetVertexOfPolyline(dsHexagon);
                    double center = 0.0;
                    double num18 = 0.0;
                    this.GetCenter(hexagonVertices[0].X, hexagonVertices[0].Y, hexagonVertices[3].X, hexagonVertices[3].Y, out center, out num18);
                    double num19 = Math.Abs((double) (center - (num + weDist)));
                    double num17 = Math.Abs((double) (num18 - (num2 + nsDist)));
                    Logger.Log($"Gazebo Check --> gazebo position: {center}, {num18}", true);
                    flag = (num19 <= diffConstant) && (num17 <= diffConstant);
                }
            }
            return flag;
        }

        /// <summary>
        /// Measures vertex 0 to vertex 2, which skips one vertex. For a regular hexagon of side s
        /// this is s·√3, so a width of 400 means a side of about 230.94.
        /// </summary>
        public bool CheckHexagonWidth(PolyLine dsHexagon, double width) {
            _Point[] hexagonVertices = this.GetVertexOfPolyline(dsHexagon);
            double distance = this.GetDistance(hexagonVertices[0].X, hexagonVertices[0].Y, hexagonVertices[2].X, hexagonVertices[2].Y);
            Logger.Log($"Gazebo Check --> gazebo width: {distance}", true);
            if ((hexagonVertices != null) && (Math.Abs((double) (distance - width)) <= 0.01)) {
                return true;
            }
            return false;
        }

        private bool CheckLayerColor(string layerName, string color) {
            int enumInt = this.GetEnumInt(typeof(dsNamedColor_e), color);
            LayerManager manager = base.dsDoc.GetLayerManager();
            string[] layerNames = this.GetLayerNames();
            string pvLayerNm = layerName;
            layerName = layerNames.FirstOrDefault<string>(lyr => string.Equals(lyr, pvLayerNm, StringComparison.OrdinalIgnoreCase));
            if (layerName != null) {
                Layer layer = manager.GetLayer(layerName);
                bool flag = false;
                if (((layer != null) && layer.Color.IsNamedColor()) && (((int) layer.Color.GetNamedColor()) == enumInt)) {
                    Logger.Log(string.Format("Layer color Check --> {0} layer Color={1}", layerName, layer.Color.GetNamedColor()), true);
                    flag = true;
                }
                return flag;
            }
            Logger.Log("Layer color Check --> " + pvLayerNm + " layer not found", true);
            return false;
        }

        /// <summary>
        /// The layer name is passed by ref and replaced with the name as stored in the drawing. The
        /// caller reuses that resolved name for the colour check.
        /// </summary>
        private bool CheckLayerLineStyle(ref string layerName, string lineStyle) {
            LayerManager manager = base.dsDoc.GetLayerManager();
            string[] layerNames = this.GetLayerNames();
            string pvLayerNm = layerName;
            layerName = layerNames.FirstOrDefault<string>(lyr => string.Equals(lyr, pvLayerNm, StringComparison.OrdinalIgnoreCase));
            if (layerName != null) {
                Layer layer = manager.GetLayer(layerName);
                bool flag = false;
                if ((layer != null) && (layer.LineStyle == lineStyle)) {
                    flag = true;
                } else {
                    flag = false;
                }
                Logger.Log("Layer Line Style Check --> " + layerName + " layer linestyle=" + layer.LineStyle, true);
                return flag;
            }
            Logger.Log("Layer Line Style Check --> " + pvLayerNm + " layer not found", true);
            return false;
        }

        /// <summary>
        /// Each line counts only if both of its ends land on hexagon vertices whose indices differ
        /// by 3, so it joins opposite corners. All six vertices must be covered, which takes the
        /// three corner-to-corner lines.
        /// </summary>
        private bool CheckLinesInPolyLine(string layer) {
            bool flag = true;
            if (this.dsHexagon != null) {
                string pvLayer = layer;
                dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsLineType };
                object pvaSketchIDArr = null;
                object pvaEntityObj = null;
                this.GetEntitiesOnLayer(pvLayer, edsObjArray, out pvaSketchIDArr, out pvaEntityObj);
                _Point[] hexagonVertices = this.GetVertexOfPolyline(this.dsHexagon);
                if (pvaEntityObj != null) {
                    dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchIDArr;
                    bool[] flagArray = new bool[this.dsHexagon.GetVerticesCount()];
                    for (int i = 0; i < entityTypes.Length; i++) {
                        if (entityTypes[i] == dsObjectType_e.dsLineType) {
                            Line line = (Line) ((object[]) pvaEntityObj)[i];
                            double pvX = 0.0;
                            double pvY = 0.0;
                            double pvZ = 0.0;
                            line.GetFirstPoint(out pvX, out pvY, out pvZ);
                            _Point firstPoint2D = new _Point(pvX, pvY, 0.0);
                            int index = Array.FindIndex<_Point>(hexagonVertices, p => (Math.Abs((double) (p.X - firstPoint2D.X)) <= diffConstant) && (Math.Abs((double) (p.Y - firstPoint2D.Y)) <= diffConstant));
                            line.GetSecondPoint(out pvX, out pvY, out pvZ);
                            _Point point2 = new _Point(pvX, pvY, 0.0);
                            int num3 = Array.FindIndex<_Point>(hexagonVertices, p => (Math.Abs((double) (p.X - point2.X)) <= diffConstant) && (Math.Abs((double) (p.Y - point2.Y)) <= diffConstant));
                            if (((index != -1) && (num3 != -1)) && (Math.Abs((int) (index - num3)) == 3)) {
                                flagArray[index] = true;
                                flagArray[num3] = true;
                            }
                        }
                    }
                    // A line that does not match leaves its vertices unmarked but does not fail
                    // the check by itself. Only an uncovered vertex fails it.
                    for (int j = 0; j < this.dsHexagon.GetVerticesCount(); j++) {
                        if (!flagArray[j]) {
                            flag = false;
                            break;
                        }
                    }
                    Logger.Log($"Gazebo Check --> : {entityTypes.Length} line entities found inside gazebo on layer {pvLayer}", true);
                    return flag;
                }
                Logger.Log("Gazebo Check --> : 0 line entities found inside gazebo on layer " + pvLayer, true);
                flag = false;
                return flag;
            }
            Logger.Log("Gazebo Check --> gazebo not found in the drawing", true);
            flag = false;
            return flag;
        }

        /// <summary>
        /// The detail array holds key/value pairs: "width" defaults to 400, and north/south and
        /// west/east each give a signed offset. North and east are positive; south and west are
        /// negative.
        /// </summary>
        public bool CheckPolyline(string customData, string layer, string[] gazeboDetailsArr) {
            string pvLayer = layer;
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsPolyLineType };
            object pvaSketchIDArr = null;
            object pvaEntityObj = null;
            bool flag = false;
            int index = Array.FindIndex<string>(gazeboDetailsArr, t => t.ToLower().Trim() == "width");
            double width = 400.0;
            if (index >= 0) {
                double.TryParse(gazeboDetailsArr[index + 1], out width);
            }
            int num2 = Array.FindIndex<string>(gazeboDetailsArr, t => t.ToLower().Trim() == "sides");
            int num3 = 6;
            if (num2 >= 0) {
                int.TryParse(gazeboDetailsArr[num2 + 1], out num3);
            }
            int num4 = 0;
            double num6 = 0.0;
            int num5 = Array.FindIndex<string>(gazeboDetailsArr, t => (t.ToLower().Trim() == "north") || (t.ToLower().Trim() == "south"));
            if (num5 >= 0) {
                num4 = (gazeboDetailsArr[num5].ToLower().Trim() == "north") ? 1 : -1;
                double.TryParse(gazeboDetailsArr[num5 + 1], out num6);
                num6 *= num4;
            }
            int num7 = 0;
            double num8 = 0.0;
            int num9 = Array.FindIndex<string>(gazeboDetailsArr, t => (t.ToLower().Trim() == "west") || (t.ToLower().Trim() == "east"));
            if (num9 >= 0) {
                num7 = (gazeboDetailsArr[num9].ToLower().Trim() == "west") ? -1 : 1;
                double.TryParse(gazeboDetailsArr[num9 + 1], out num8);
                num8 *= num7;
            }
            // When neither a north/south nor a west/east offset is given, the expected offset is
            // 50 to the south.
            if ((num5 < 0) && (num9 < 0)) {
                num4 = -1;
                num6 = 50.0;
                num6 *= num4;
            }
            this.GetEntitiesOnLayer(pvLayer, edsObjArray, out pvaSketchIDArr, out pvaEntityObj);
            if (pvaEntityObj != null) {
                dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchIDArr;
                // Every 6-vertex polyline on the layer is tested in turn, and each one overwrites
                // both the result and the cached hexagon. The result therefore reflects the last
                // such polyline. The line check that follows uses that same cached hexagon.
                for (int i = 0; i < entityTypes.Length; i++) {
                    if (entityTypes[i] == dsObjectType_e.dsPolyLineType) {
                        PolyLine dsHexagon = (PolyLine) ((object[]) pvaEntityObj)[i];
                        if (dsHexagon.GetVerticesCount() == 6) {
                            this.dsHexagon = dsHexagon;
                            bool flag2 = this.CheckHexagonWidth(this.dsHexagon, width);
                            bool flag3 = this.CheckHexagonPosition(customData, this.dsHexagon, num6, num8);
                            if (flag2 && flag3) {
                                flag = true;
                            } else {
                                flag = false;
                                continue;
                            }
                        }
                    }
                }
                return flag;
            }
            Logger.Log("Gazebo Check --> gazebo not found in the drawing on layer " + layer, true);
            return flag;
        }

        /// <summary>
        /// After sorting, roof and wall corners [1] and [3] are the top-left and top-right. The
        /// distance between the midpoints of the two top edges must equal dst. For example, a wall
        /// top at y=100 and a roof top at y=120, centred over it, give 20. The roof outline must
        /// also be longer than the wall outline.
        /// </summary>
        private bool CheckRoof(double dst) {
            object pvaSketchRef;
            object pvaEnts;
            string pvLayer = "Roof";
            dsObjectType_e[] edsObjArray = new dsObjectType_e[] { dsObjectType_e.dsPolyLineType };
            bool flag = false;
            bool flag2 = false;
            this.GetEntitiesOnLayer(pvLayer, edsObjArray, out pvaSketchRef, out pvaEnts);
            dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchRef;
            if (entityTypes != null) {
                for (int i = 0; i < entityTypes.Length; i++) {
                    if (entityTypes[i] == dsObjectType_e.dsPolyLineType) {
                        PolyLine dsRoof = (PolyLine) ((object[]) pvaEnts)[i];
                        if (dsRoof.GetVerticesCount() == 4) {
                            flag2 = true;
                            Logger.Log("Roof Check --> Roofline found on " + pvLayer + " layer", true);
                            this.dsRoof = dsRoof;
                            this.RoofVertexArr = this.GetVertexOfPolyline(this.dsRoof);
                            double length = 0.0;
                            _Point[] wallsVertex = this.GetWallsVertex(out length);
                            if (wallsVertex != null) {
                                Logger.Log("Roof Check --> Roof Vertexs :-", true);
                                foreach (_Point point in this.RoofVertexArr) {
                                    Logger.Log($"Roof Check --> x : {point.X} y : {point.Y}");
                                }
                                this.RoofVertexArr = this.GetSortedArray(this.RoofVertexArr);
                                Logger.Log("Roof Check --> Roof Vertexs After Processing:-", true);
                                foreach (_Point point2 in this.RoofVertexArr) {
                                    Logger.Log($"Roof Check --> x : {point2.X} y : {point2.Y}");
                                }
                                Logger.Log("Roof Check --> Wall Vertexs :-", true);
                                foreach (_Point point3 in wallsVertex) {
                                    Logger.Log($"Roof Check --> x : {point3.X} y : {point3.Y}");
                                }
                                wallsVertex = this.GetSortedArray(wallsVertex);
                                Logger.Log("Roof Check --> Wall Vertexs After Processing:-", true);
                                foreach (_Point point4 in wallsVertex) {
                                    Logger.Log($"Roof Check --> x : {point4.X} y : {point4.Y}");
                                }
                                double num6 = 0.0;
                                double num7 = 0.0;
                                double num8 = 0.0;
                                double num9 = 0.0;
                                this.GetCenter(this.RoofVertexArr[1].X, this.RoofVertexArr[1].Y, this.RoofVertexArr[3].X, this.RoofVertexArr[3].Y, out num8, out num9);
                                this.GetCenter(wallsVertex[1].X, wallsVertex[1].Y, wallsVertex[3].X, wallsVertex[3].Y, out num6, out num7);
                                double num = this.GetDistance(num6, num7, num8, num9);
                                Logger.Log($"Roof Check --> Roof Dist : {num}", true);
                                // Each 4-vertex roof polyline re-runs the test, and only a pass
                                // sets the flag. So any one matching roof is enough.
                                if ((Math.Abs((double) (num - dst)) <= diffConstant) && (this.dsRoof.GetLength() > length)) {
                                    flag = true;
                                }
                            } else {
                                Logger.Log("Roof Check --> Wall Not found", true);
                            }
                        }
                    }
                }
            }
            if (!flag2) {
                Logger.Log("Roof Check --> RoofLine Not Found", true);
            }
            return flag;
        }

        /// <summary>
        /// Window-selects inside the roof, inset by 25 units from its top-left [1] and bottom-right
        /// [2] corners. For example, a roof from (0,0) to (300,200) gives a window from (25,175) to
        /// (275,25). Any line on "Fence" or "Drive and walk" found there fails the check. These
        /// layer names are compared case-sensitively.
        /// </summary>
        private bool CheckTrimElementsInsideRoof() {
            object pvaSketchRef;
            bool flag = true;
            if (this.dsRoof != null) {
                this.PrepareSelectionFilter(new dsObjectType_e[] { dsObjectType_e.dsLineType });
                // The roof vertices are re-read and re-sorted here, so this check does not depend
                // on the array left by the roof check. It still requires the roof check to have
                // found a roof first.
                this.RoofVertexArr = this.GetVertexOfPolyline(this.dsRoof);
                this.RoofVertexArr = this.GetSortedArray(this.RoofVertexArr);
                MathPoint pvStPt = this.dsMathUtility.CreatePoint(this.RoofVertexArr[1].X + 25.0, this.RoofVertexArr[1].Y - 25.0, 0.0);
                MathPoint pvEndPt = this.dsMathUtility.CreatePoint(this.RoofVertexArr[2].X - 25.0, this.RoofVertexArr[2].Y + 25.0, 0.0);
                dsSelectionSetType_e edsSelSetType = dsSelectionSetType_e.dsSelectionSetType_Previous;
                base.dsSelectionManager.ClearSelections(edsSelSetType);
                base.dsSelectionManager.SelectByWindow(pvStPt, pvEndPt, true);
                object[] pvaEntity = (object[]) base.dsSelectionManager.GetSelectedObjects(edsSelSetType, out pvaSketchRef);
                if (pvaSketchRef != null) {
                    dsObjectType_e[] entityTypes = (dsObjectType_e[]) pvaSketchRef;
                    for (int i = 0; i < entityTypes.Length; i++) {
                        if (entityTypes[i] == dsObjectType_e.dsLineType) {
                            Line line = (Line) pvaEntity[i];
                            if ((line.Layer == "Fence") || (line.Layer == "Drive and walk")) {
                                Logger.Log("Trim Entities Check --> Entities Found in specified Area", true);
                                flag = false;
                                break;
                            }
                        }
                    }
                }
            } else {
                Logger.Log("Trim Entities Check --> Roof Line Not Found", true);
                flag = false;
            }
            if (flag) {
                Logger.Log("Trim Entities Check --> Entities Not Found in specified Area", true);
            }
            return flag;
        }

        public override void Validate() {
            Logger.Log("----------------Geometry1 Validation ------------");
            string pvLayerName = "Fence";
            if (base.dsDoc == null) {
                return;
            }
            Validation[] validations = this.splitJsonObj.SplitQuestion.Validation;
            // One result slot per validation entry. A slot stays false for skipped steps.
            base.checkCorrectAnswer = new bool[this.splitJsonObj.SplitQuestion.Validation.Length];
            for (int index = 0; index < validations.Length; index++) {
                Validation validation = validations[index];
                string id = validation.id;
                if ((validation.steps != null) && (validation.steps.Length != 0)) {
                    bool flag = base.CheckSubPart(id);
                    // A sub-part runs only when the step before it passed. CheckSubPart is
                    // expected to be false for the first entry, since index - 1 would then be -1.
                    if (!flag || (flag && base.checkCorrectAnswer[index - 1])) {
                        string str2 = "";
                        // The check keyword is steps[0], unless steps[0] is "layername", in which
                        // case steps[1] names the layer.
                        str2 = (validation.steps[0].ToLower().Trim() == "layername") ? validation.steps[1].ToLower() : validation.steps[0].ToLower().Trim();
                        string pvCstmData = validation.SpecObjAttribute;
                        switch (str2) {
                            case "roof": {
                                int num = Array.FindIndex<string>(validation.steps, t => t.ToLower().Trim() == "distance");
                                // An unparsable distance ends the whole validation, so no later
                                // step gets a result recorded.
                                if (!double.TryParse(validation.steps[num + 1], out double num5)) {
                                    return;
                                }
                                base.checkCorrectAnswer[index] = this.CheckRoof(num5);
                                break;
                            }
                            case "walls": {
                                bool flag4;
                                // The last step is the expected visibility, where true means
                                // shown. A value that does not parse reads as false, which expects
                                // the layer hidden.
                                bool.TryParse(validation.steps[validation.steps.Length - 1], out flag4);
                                base.checkCorrectAnswer[index] = this.CheckVisibilityOfLayer("Wall", !flag4);
                                break;
                            }
                            case "trim":
                                base.checkCorrectAnswer[index] = this.CheckTrimElementsInsideRoof();
                                break;
                            case "fence":
                                if ((validation.steps[2].ToLower().Trim() == "linestyle") || (validation.steps[2].ToLower().Trim() == "linecolor")) {
                                    int num2 = Array.FindIndex<string>(validation.steps, t => t.ToLower().Trim() == "linestyle");
                                    int num3 = Array.FindIndex<string>(validation.steps, t => t.ToLower().Trim() == "linecolor");
                                    bool actValues = false;
                                    bool flag6 = false;
                                    if (num3 == -1) {
                                        flag6 = false;
                                    }
                                    // The line style check must run first, because it rewrites
                                    // pvLayerName to the stored casing that the colour check then
                                    // uses.
                                    // A property the step doesn't name isn't checked.
                                    actValues = num2 == -1 || this.CheckLayerLineStyle(ref pvLayerName, validation.steps[num2 + 1]);
                                    flag6 = num3 == -1 || this.CheckLayerColor(pvLayerName, validation.steps[num3 + 1]);
                                    base.checkCorrectAnswer[index] = actValues && flag6;
                                } else if (validation.steps[2].ToLower().Trim() == "entitytype") {
                                    base.checkCorrectAnswer[index] = this.CheckFenceLayerEntities(pvLayerName);
                                } else if (validation.steps[2].ToLower().Trim() == "move") {
                                    // Everything after the "move" keyword is passed on as
                                    // direction/distance pairs.
                                    string[] directionArr = validation.steps.Skip<string>(3).ToArray<string>();
                                    base.checkCorrectAnswer[index] = this.CheckEntityMove(pvCstmData, directionArr);
                                }
                                break;
                            case "gazebo":
                                if (validation.steps[2].ToLower().Trim() == "width") {
                                    // The list passed on starts at "width", so the key/value pairs
                                    // line up with CheckPolyline's lookups.
                                    string[] strArray = validation.steps.Skip<string>(2).ToArray<string>();
                                    base.checkCorrectAnswer[index] = this.CheckPolyline(pvCstmData, str2, strArray);
                                } else if (validation.steps[2].ToLower().Trim() == "checklines") {
                                    base.checkCorrectAnswer[index] = this.CheckLinesInPolyLine(str2);
                                }
                                break;
                        }
                        // The response entry is matched by sub-part id, and it is assumed to exist
                        // for every validation that has steps.
                        Array.Find<ResponseValidation>(this.splitJsonObj.Response.ResponseValidationList, respValidnItem => respValidnItem.SubPartID == validation.id).IsCorrect = base.checkCorrectAnswer[index];
                    }
                }
            }
        }
    }
}
