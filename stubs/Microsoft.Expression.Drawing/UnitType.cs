// Stand-in for Microsoft.Expression.Drawing: the unit of an Arc's thickness.
namespace Microsoft.Expression.Media
{
    public enum UnitType
    {
        Pixel,
        Percent,
    }
}
