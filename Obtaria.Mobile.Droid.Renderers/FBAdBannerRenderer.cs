using Android.Content;
using Android.Views;
using Android.Widget;
using Obtaria.Mobile.Controls;
using Obtaria.Mobile.Droid.Renderers;
using Xamarin.Facebook.Ads;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using IWindowManager = Android.Views.IWindowManager;

[assembly: ExportRenderer(typeof(MyAdView), typeof(FBAdBannerRenderer))]
namespace Obtaria.Mobile.Droid.Renderers
{
    /// <summary>
    /// Xamarin.Forms renderer that hosts an Audience Network AdView wherever a MyAdView appears;
    /// the assembly attribute above is what registers it.
    /// </summary>
    public class FBAdBannerRenderer : ViewRenderer<MyAdView, AdView>
    {
        #region -- Private Fields --

        private AdView adView;
        private Context context;
        string adUnitId = string.Empty;
        readonly Xamarin.Facebook.Ads.AdSize adSize = Xamarin.Facebook.Ads.AdSize.BannerHeight50;
        #endregion

        #region -- Constructors --

        public FBAdBannerRenderer(Context _context) : base(_context)
        {
            context = _context;
        }

        #endregion

        #region -- Overridden Methods --

        protected override void OnElementChanged(ElementChangedEventArgs<MyAdView> e)
        {
            base.OnElementChanged(e);
            // Only build the native view when none is attached yet, so a reused renderer keeps its
            // existing ad instead of loading a second one.
            if (Control == null)
            {
                // The returned view is ignored; the adView field carries the result, so it must be
                // set before SetNativeControl runs.
                CreateNativeAdControl();
                SetNativeControl(adView);
            }
        }

        #endregion

        #region -- Private Helpers --

        private AdView CreateNativeAdControl()
        {
            //First check for null so that the redundant ad control is not created again
            if (adView != null)
            {
                return adView;
            }

            //Set the adUnitId to AdView and load AdRequest.
            adUnitId =  "YOUR_PLACEMENT_ID";

            //Bind the AdView and AdUnit at Run Time.
            adView = new AdView(context, adUnitId, adSize);
            //Define the layout parameters of the Ad View.
            LinearLayout.LayoutParams layoutparams = new LinearLayout.LayoutParams(
                                           ViewGroup.LayoutParams.WrapContent,
                                           ViewGroup.LayoutParams.WrapContent);

            //Assign the layout parameters like Height & Width to the AdView.
            adView.LayoutParameters = layoutparams;
            // Loading starts right after creation, before the view is attached; the ad fills in
            // whenever the request completes.
            adView.LoadAd();
            return adView;
        }
        #endregion

    }
}
