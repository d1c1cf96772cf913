/*
 * Holds a color as hue, saturation and value components; the constructor only assigns them and
 * checks no range.
 */
namespace CCTK.UtilityClasses
{
    internal struct HsvColor
    {
        public double H;
        public double S;
        public double V;

        public HsvColor(double h, double s, double v)
        {
            H = h;
            S = s;
            V = v;
        }
    }
}
