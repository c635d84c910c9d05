// Stands in for the AdMob plug-in's banner position type.
namespace Ralvoro.Admob
{
    public class Banner
    {
        public class BannerPosition
        {
            public enum PositionType
            {
                TopCenter,
                DownCenter
            }
        }
    }
}
