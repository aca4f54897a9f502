// Stand-in for Google Mobile Ads (Android.Gms.Ads). Ad services are not rebuilt: this build is the
// paid edition, and these types load nothing and never have an ad to show.
using Android.Content;

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public const string DeviceIdEmulator = "emulator";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdView : Android.Views.View
    {
        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }

        public AdView(Context context) : base(context)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }
    }

    public class InterstitialAd
    {
        public bool IsLoaded
        {
            get { return false; }
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
        }
    }
}
