using UnityEngine;
using Zenject;

namespace Briletec
{
    /// <summary>
    /// Opens the store, survey, social and legal pages through Application.OpenURL, and shares
    /// texts with the app's store link. The URLs other than the store page are placeholders, like
    /// the PlayFab title id.
    /// </summary>
    public class SocialService
    {
        /// <summary>
        /// The store products carry the app's package id as their prefix.
        /// </summary>
        public static readonly string StorePageUrl = "https://play.google.com/store/apps/details?id=" + ProductIds.REAL_MONEY_PACKAGE_ID;
        public static readonly string SurveyUrl = "YOUR_SURVEY_URL";
        public static readonly string FacebookPageUrl = "YOUR_FACEBOOK_PAGE_URL";
        public static readonly string TwitterPageUrl = "YOUR_TWITTER_PAGE_URL";
        public static readonly string SupportUrl = "YOUR_SUPPORT_URL";
        public static readonly string PrivacyStatementUrl = "YOUR_PRIVACY_STATEMENT_URL";
        public static readonly string TermsUrl = "YOUR_TERMS_URL";

        [Inject]
        private TrackingService trackingService;

        public void OpenStorePage()
        {
            Application.OpenURL(StorePageUrl);
        }

        /// <summary>
        /// The store rates an app on its page.
        /// </summary>
        public void OpenStoreRating()
        {
            Application.OpenURL(StorePageUrl);
        }

        public void OpenSurvey()
        {
            Application.OpenURL(SurveyUrl);
        }

        public void GenericShareApp()
        {
            Share(StorePageUrl);
            trackingService.TrackShareApp();
        }

        public void OpenFacebookPage()
        {
            Application.OpenURL(FacebookPageUrl);
        }

        public void OpenTwitterPage()
        {
            Application.OpenURL(TwitterPageUrl);
        }

        public void OpenSupport()
        {
            Application.OpenURL(SupportUrl);
        }

        public void OpenPrivacyStatement()
        {
            Application.OpenURL(PrivacyStatementUrl);
        }

        public void OpenTerms()
        {
            Application.OpenURL(TermsUrl);
        }

        /// <summary>
        /// Hands the text to the device's share sheet. This device has none (no Java runtime), so
        /// the share is written to the log.
        /// </summary>
        public void Share(string text)
        {
            Debug.Log("Share: " + text);
        }
    }
}
