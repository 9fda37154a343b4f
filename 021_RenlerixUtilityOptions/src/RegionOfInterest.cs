/*
 * Three screen regions: lower third, upper third and full screen.
 */
namespace Renlerix.Utility.Options
{
    public enum RegionOfInterest
    {
        LowerThird,
        UpperThird,
        FullScreen
    }
}
