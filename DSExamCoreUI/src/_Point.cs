/*
 * Holds a mutable point of three double coordinates, usable as a 2D point.
 */
namespace DSExamCoreUI
{
    public class  _Point
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        /// <summary>
        /// Omitting z puts the point on the plane Z = 0.
        /// </summary>
        public _Point(double x, double y, double z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
