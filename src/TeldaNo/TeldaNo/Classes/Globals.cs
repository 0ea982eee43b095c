/*
 * Gathers shared state and lookup helpers for a Hindi panchang calendar app. It has static lists
 * of month-wise records and of a day's record split into six groups, and static references to the
 * selected day box. Lookup tables map English day and month names, tithi names, month numbers and
 * festival names to Hindi text or image file names. It also shows interstitial ads through a
 * platform service, checks the store page for a newer app version, and runs first-time database
 * setup: UpgradeDB reads the stored version and calls DBUpgrader.Upg0To1 only while it is 0.0.
 * Every member is static, so all pages read and overwrite the same lists and references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TeldaNo.Interfaces;
using TeldaNo.UI.Controls;
using TeldaNo.UI.Views;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace TeldaNo.Classes
{
    public static class Globals
    {
        public static int ClickCount = 0;
        /// <summary>
        /// Upg0To1 writes this value into the version row. UpgradeDB only runs setup while the
        /// stored version reads 0.0, so this must stay nonzero for setup to happen once.
        /// </summary>
        public const int DATABASE_VERSION = 1;

        /// <summary>
        /// A static field roots the control it points to, so the frame and label stay alive until
        /// these fields are overwritten or set to null.
        /// </summary>
        public static Frame SelectedDayBoxFrame;
        public static Label SelectedDayBoxLabel;
        public static string DbName = "Panchang_Hi1.sqlite";
        /// <summary>
        /// Static field initializers run in declaration order, so PersonalPath must stay above
        /// DbAndroidPath. If it were moved below, it would still be null when Path.Combine runs,
        /// and the type initializer would throw.
        /// </summary>
        public static string PersonalPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// Computed once at type initialization from MyDocuments and DbName, so assigning DbName
        /// later does not change this path.
        /// </summary>
        public static string DbAndroidPath = System.IO.Path.Combine(PersonalPath, DbName);
        /// <summary>
        /// An environment variable overrides each endpoint; when it is unset, ?? falls back to the
        /// literal default.
        /// </summary>
        public static string FeedbackUrl = Environment.GetEnvironmentVariable("FEEDBACK_URL") ?? "https://feedback.example/api/feedback";
        /// <summary>
        /// GetAndroidStoreAppVersion appends "?id=" plus the package name and "&amp;hl=en" to this
        /// value, so it must not already carry a query string.
        /// </summary>
        public static string StoreUrl = Environment.GetEnvironmentVariable("STORE_URL") ?? "https://play.google.com/store/apps/details";
        public static CachedImage MonthButtonImage;
        public static Festivals Festivals;

        #region Data Set from Database Month Wise To Set at Report Page

        /// <summary>
        /// Each list starts empty when the type initializes. Because they are public, static and
        /// not readonly, both the lists and their contents are shared by, and writable from, every
        /// page.
        /// </summary>
        public static List<ReligiousDateDetails> GetReligiousDateDetails = new List<ReligiousDateDetails>();

        public static List<FestivalImageAndLink> GetFestivalImageAndLinkDetails = new List<FestivalImageAndLink>();

        /// <summary>
        /// Holds Festival items. DateInPattern is the one property name Festival shares with
        /// ReligiousDateDetails and MonthDetails.
        /// </summary>
        public static List<Festival> GetFestivals = new List<Festival>();

        #endregion

        #region Store data from class ReligiousDateDetails To Individual Field. To Set value of labels in MainPage and DayDetailsReport Page

        /// <summary>
        /// There is one list per PanchangHeadings group, in the same order. Every property of these
        /// six element types, Id included, also exists by the same name on ReligiousDateDetails.
        /// </summary>
        public static List<PanchangDetails> GetPanchangDetails = new List<PanchangDetails>();

        public static List<CalculationRelatedToSunAndMoon> GetCalculationRelatedToSunAndMoons = new List<CalculationRelatedToSunAndMoon>();

        public static List<AuspiciousTime> GetAuspicious = new List<AuspiciousTime>();

        public static List<InauspiciousTime> GetInauspicious = new List<InauspiciousTime>();

        public static List<FastAndFestivals> GetFastAndFestivals = new List<FastAndFestivals>();

        public static List<Others> GetOthers = new List<Others>();
        #endregion

        /// <summary>
        /// Task.Run only moves to a pool thread, which then posts the ad call to the main thread.
        /// BeginInvokeOnMainThread returns at once, so awaiting LoadAd finishes when the call is
        /// queued, not when the ad is shown. Any exception from ShowAd is raised on the main
        /// thread, not to the awaiting caller.
        /// </summary>
        public static async Task LoadAd()
        {
            await Task.Run(async () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // The ad is shown by whichever IAdInterstitial implementation
                        // DependencyService resolves for the running platform.
                        DependencyService.Get<IAdInterstitial>().ShowAd();
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                });
            });
        }
        /// <summary>
        /// Numbers the six detail groups 1 to 6, in the same order as the six lists above.
        /// </summary>
        public enum PanchangHeadings
        {
            PanchangDetails = 1,
            CalculationRelatedToSunAndMoon = 2,
            AuspiciousTime = 3,
            InauspiciousTime = 4,
            FastAndFestivals = 5,
            Others = 6
        }

        /// <summary>
        /// Values 1 to 12 equal DateTime.Month, so a DateTime's Month casts straight to this enum.
        /// GetMonth also returns values of this type.
        /// </summary>
        public enum Month
        {
            January = 1,
            February = 2,
            March = 3,
            April = 4,
            May = 5,
            June = 6,
            July = 7,
            August = 8,
            September = 9,
            October = 10,
            November = 11,
            December = 12
        }

        /// <summary>
        /// Monday is 1 and Sunday is 7. In System.DayOfWeek, Sunday is 0 and Monday is 1, so a
        /// direct cast of a DayOfWeek matches Monday to Saturday but turns Sunday into the
        /// undefined value 0.
        /// </summary>
        public enum Week
        {
            Monday = 1,
            Tuesday = 2,
            Wednesday = 3,
            Thursday = 4,
            Friday = 5,
            Saturday = 6,
            Sunday = 7
        }

        /// <summary>
        /// Maps a Devanagari tithi name to its moon image file; for example, पूर्णिमा gives
        /// Purnima.png. Matching is exact, so extra spaces, another spelling or null all fall to
        /// default and return null.
        /// </summary>
        public static string MoonNature(string tithi)
        {
            switch (tithi)
            {
                case "प्रतिपदा":
                    return "Pratipada.png";
                case "द्वितीया":
                    return "Dwitiya.png";
                case "तृतीया":
                    return "Tritiya.png";
                case "चतुर्थी":
                    return "Chaturthi.png";
                case "पंचमी":
                    return "Panchami.png";
                case "षष्ठी":
                    return "Shashthi.png";
                case "सप्तमी":
                    return "Saptami.png";
                case "अष्टमी":
                    return "Ashtami.png";
                case "नवमी":
                    return "Navami.png";
                case "दशमी":
                    return "Dashami.png";
                case "एकादशी":
                    return "Ekadasi.png";
                case "द्वादशी":
                    return "Dwadashi.png";
                case "त्रयोदशी":
                    return "Trayodashi.png";
                case "चतुर्दशी":
                    return "Chaturdashi.png";
                case "पूर्णिमा":
                    return "Purnima.png";
                case "अमावस्या":
                    return "Amavasya.png";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Extension method on string. It takes the English weekday names that DayOfWeek.ToString()
        /// produces, such as "Sunday", and returns the Hindi name. Matching is case-sensitive, so
        /// "sunday", abbreviations or null return null.
        /// </summary>
        public static string HindiDays(this string dayInEnglish)
        {
            switch (dayInEnglish)
            {
                case "Sunday":
                    return "रविवार";

                case "Monday":
                    return "सोमवार";

                case "Tuesday":
                    return "मंगलवार";

                case "Wednesday":
                    return "बुधवार";

                case "Thursday":
                    return "गुरुवार";

                case "Friday":
                    return "शुक्रवार";

                case "Saturday":
                    return "शनिवार";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same pattern for full English month names; for example, "March" gives मार्च.
        /// Abbreviations such as "Mar", other casing or null return null.
        /// </summary>
        public static string HindiMonths(this string monthInEnglish)
        {
            switch (monthInEnglish)
            {
                case "January":
                    return "जनवरी";

                case "February":
                    return "फरवरी";

                case "March":
                    return "मार्च";

                case "April":
                    return "अप्रैल";

                case "May":
                    return "मई";

                case "June":
                    return "जून";

                case "July":
                    return "जुलाई";

                case "August":
                    return "अगस्त";

                case "September":
                    return "सितंबर";

                case "October":
                    return "अक्टूबर";

                case "November":
                    return "नवंबर";

                case "December":
                    return "दिसंबर";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns a month number string into the Month value plus two image names, the plain one and
        /// the _h variant. Only "1" to "12" without padding match. Anything else, such as "01" or
        /// "13", keeps the starting tuple of January with two null names, so callers must test the
        /// names for null rather than the Month.
        /// </summary>
        public static Tuple<Month, string, string> GetMonth(string monthInNumber)
        {
            Tuple<Month, string, string> month = new Tuple<Month, string, string>(Month.January, null, null);
            switch (monthInNumber)
            {
                case "1":
                    month = Tuple.Create(Month.January, "januaryHindi.png", "JanuaryHindi_h.png");
                    break;

                case "2":
                    month = Tuple.Create(Month.February, "februaryHindi.png", "februaryHindi_h.png");
                    break;

                case "3":
                    month = Tuple.Create(Month.March, "marchHindi.png", "MarchHindi_h.png");
                    break;

                case "4":
                    month = Tuple.Create(Month.April, "aprilHindi.png", "AprilHindi_h.png");
                    break;

                case "5":
                    month = Tuple.Create(Month.May, "mayHindi.png", "MayHindi_h.png");
                    break;

                case "6":
                    month = Tuple.Create(Month.June, "juneHindi.png", "JuneHindi_h.png");
                    break;

                case "7":
                    month = Tuple.Create(Month.July, "julyHindi.png", "JulyHindi_h.png");
                    break;

                case "8":
                    month = Tuple.Create(Month.August, "augustHindi.png", "AugustHindi_h.png");
                    break;

                case "9":
                    month = Tuple.Create(Month.September, "septemberHindi.png", "SeptemberHindi_h.png");
                    break;

                case "10":
                    month = Tuple.Create(Month.October, "octoberHindi.png", "OctoberHindi_h.png");
                    break;

                case "11":
                    month = Tuple.Create(Month.November, "novemberHindi.png", "NovemberHindi_h.png");
                    break;

                case "12":
                    month = Tuple.Create(Month.December, "decemberHindi.png", "DecemberHindi_h.png");
                    break;
            }

            return month;
        }

        /// <summary>
        /// Rebuilds the value from year, month and day only, giving the same day at midnight; 14:30
        /// on a day becomes 00:00 that day. Kind is reset to Unspecified.
        /// </summary>
        public static DateTime DayOfWeek(DateTime dt)
        {
            dt = new DateTime(dt.Year, dt.Month, dt.Day);
            return dt;
        }

        public static bool CheckLeapYear(int year)
        {
            // && binds tighter than ||, so this reads (divisible by 4 and not by 100) or divisible
            // by 400. So 2024 and 2000 give true, and 1900 and 2023 give false.
            if (year % 4 == 0 && year % 100 != 0 || year % 400 == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps an exact Hindi festival name to an image file name, with spaces counted. Several
        /// names share one file. Any name not listed, including null, gets
        /// CommanFestivalImgNew.jpg, so the method never returns null.
        /// </summary>
        public static string FestivalsImages(string festivalName)
        {
            switch (festivalName)
            {
                // This label includes a specific year, so the same month-start label for any other
                // year falls to the default image.
                case "जनवरी (2020 ई) मास आरंभ":
                    return "NewYear.jpg";

                case "मार्तण्ड सप्तमी":
                    return "MartandSaptami.jpg";

                case "श्री गुरु गोबिन्द सिंह जयंती":
                    return "ShriGuruGovindSinghJayanti.jpg";

                case "श्री दुर्गाष्टमी":
                    return "Durgaastami.jpg";

                case "महारुद्र व्रत":
                    return "Maharudravrat.jpg";

                case "पुत्रदा एकादशी":
                    return "PutradaEkadashiFast.jpg";

                case "सुजन्म द्वादशी":
                    return "SujanamDwadashi.jpg";

                case "प्रदोष व्रत":
                    return "PradoshFast.jpg";

                case "रोहिणी व्रत":
                    return "RohiniVrat.jpg";

                case "ईशान व्रत":
                    return "IshanFast.jpg";

                case "पौष पूर्णिमा":
                    return "PaushPoornima.jpg";

                case "श्री सत्यनारायण व्रत":
                    return "ShriSatyanarayanFast.jpg";

                case "माघ स्नान आरंभ":
                    return "MaghBathstrating.jpg";

                case "शाकंभरी जयंती":
                    return "ShakambariJayanti.jpg";

                case "माघ कृष्ण पक्ष आरंभ":
                    return "BeginningofMagaShuklaPaksha.jpg";

                case "स्वामी विवेकानन्द जयंती":
                    return "SwamiVivekanandJayanti.jpg";

                case "श्री गणेश संकष्ट चतुर्थी व्रत":
                    return "ShriGaneshSankashtChaturthi.jpg";

                case "लोहड़ी पर्व":
                    return "LohriFestival.jpg";

                case "माघ (मकर) संक्रान्ति":
                    return "MaghSankranti.jpg";

                case "माघ (मकर) संक्रान्ति पुण्य काल समय":
                    return "maghsankrantiPunyakaal.jpg";

                case "शीतला षष्ठी":
                    return "SheetalaShasthi.jpg";

                case "षटतिला एकादशी":
                    return "ShattilaEkadashiFast.jpg";

                case "तिल द्वादशी":
                    return "TilDwadashiFast.jpg";

                case "शक माघ आरंभ":
                    return "MaghMonth.jpg";

                case "मासशिवरात्रि व्रत":
                    return "MonthlyShivratri.jpg";

                case "मााघ मौनी अमावस्या":
                    return "MaghaMauniAmavasya.jpg";

                case "माघ शुक्ल पक्ष आरंभ":
                    return "BeginningofMagaShuklaPaksha.jpg";

                case "गुप्त नवरात्रि आरंभ":
                    return "GuptNavratri.jpg";

                case "भारत गणतंत्र दिवस":
                    return "RepublicDay.jpg";

                case "बाबा श्रीलाल दयाल जयंती":
                    return "BabaShriLalDayalJyanti.jpg";

                case "गौरी तृतीया (गोंतरी) व्रत":
                    return "GauriTritiyaVrat.jpg";

                case "श्री गणेश तिल चतुर्थी":
                    // Returned names mix .jpg and .jfif extensions, and each must match its image
                    // file's name exactly.
                    return "GaneshTil.jfif";

                case "वरद (कुन्द) चतुर्थी":
                    return "ShreeGaneshTilChaturthiandVaradchaturthi.jpg";

                case "बसंत पंचमी":
                    return "Basant.jfif";

                case "श्री पंचमी":
                    return "ShriPanchami.jfif";

                case "सरस्वती पूजन":
                    return "Saraswati.jfif";

                case "वागेश्वरी जयंती":
                    return "BasantPanchami.jpg";

                case "रथ आरोग्य सप्तमी":
                    return "RathSaptami.jfif";

                case "अचला भानु सप्तमी":
                    return "AchlaBhanu.jfif";

                case "माध्वाचार्य जयंती":
                    return "MadhavJayanti.jfif";

                case "भीमाष्टमी":
                    return "Bhimashtmi.jfif";

                case "जया एकादशी  व्रत":
                    return "JayaEkadashi.jfif";

                case "भीष्म द्वादशी":
                    return "BhishmaDwadashi.jfif";

                case "मेला जैसलमेर":
                    return "MelaJaisalmer.jfif";

                case "माघ पूर्णिमा":
                    return "MaghPoornima.jfif";

                case "माघ स्नान समाप्त":
                    return "MaghBathstrating.jpg";

                case "श्री गुरु रविदास जयंती":
                    return "RavidasJayanti.jfif";

                case "श्री ललिता जयंती":
                    return "Lalita.jfif";

                case "फाल्गुन कृष्ण पक्ष आरंभ":
                    return "FalgunStart.jfif";

                case "श्री गणेश चतुर्थी व्रत":
                    return "GaneshTil.jfif";

                case "फाल्गुन संक्रान्ति":
                    return "PhalgunSankranti.jfif";

                case "श्रीनाथ उत्सव":
                    return "Srinath.jfif";

                case "जानकी व्रत":
                    return "JanakiVrat.jfif";

                case "रामदास नवमी":
                    return "DasNavami.jfif";

                case "स्वामी दयानंद सरस्वती जयंती":
                    return "DayanandJayanti.jfif";

                case "विजया एकादशी":
                    return "JayaEkadashi.jfif";

                case "श्रीमहाशिवरात्रि व्रत":
                    return "PradoshFastnew.jpg";

                case "फाल्गुन अमावस्या(स्नानदान तर्पणादि)":
                    return "PhalgunAmavasya.jfif";

                case "फाल्गुन शुक्ल पक्ष आरंभ":
                    return "FalgunStart.jfif";

                case "श्री रामकृष्ण परमहंस जयंती":
                    return "Paramhans.jfif";

                case "फूलेरा दूज":
                    return "PhuleraDuj.jfif";

                case "याज्ञवल्क्य जयंती":
                    return "Yaglakya.jfif";

                case "होलाष्टक आरंभ":
                    return "HolakastakStart.jfif";

                case "अन्न पूर्णा अष्टमी":
                    return "Annapoorna.jfif";

                case "लक्ष्मी-सीता अष्टमी":
                    return "SeetaAshtami.jfif";

                case "आमलकी एकादशी व्रत":
                    return "Amalaki.jfif";

                case "गोविन्द द्वादशी":
                    return "Govind.jfif";

                case "शनि प्रदोष व्रत":
                    return "PradoshFastnew.jpg";

                case "त्रयोदशी तिथि क्षय":
                    return "CommanFestivalImgNew.jpg";

                case "महेश्वर व्रत":
                    return "PradoshFastnew.jpg";

                case "वृषभदान व्रत":
                    return "VrishabhDaan.jfif";

                case "फाल्गुन पूर्णिमा":
                    return "PaushPoornima.jpg";

                case "होलाष्टक समाप्त":
                    return "HolakastakStart.jfif";

                case "होलिका दहन":
                    return "HolakastakStart.jfif";

                case "लक्ष्मी नारायण व्रत":
                    return "LaxmiNarayan.jfif";

                case "श्री चैतन्य महाप्रभु जयंती":
                    return "ChaitnyaMahaprabhu.jfif";

                case "चैत्र कृष्ण पक्ष आरंभ":
                    return "Chaitra.jfif";

                case "वसंतोत्सव":
                    return "Basant.jfif";

                case "होली पर्व":
                    return "HoliParva.jfif";

                case "होला मेला (श्री आनंदपुर -पोंटा साहिब)":
                    return "HoliParva.jfif";

                case "ध्वजारोहण":
                    return "RepublicDay.jpg";

                case "धुलण्डी":
                    return "HoliParva.jfif";

                case "संत तुकाराम जयंती":
                    return "Tukaram.jfif";

                case "सश्री गणेश चतुर्थी व्रत":
                    return "ShriGaneshSankashtChaturthi.jpg";

                case "श्री रंग पंचमी":
                    return "HoliParva.jfif";

                case "मेला नवचन्डी (मेरठ)":
                    return "MelaNavchandi.jfif";

                case "पंचमी तिथि क्षय":
                    return "PradoshFastnew.jpg";

                case "चैत्र संक्रान्ति":
                    return "ChaitraSankranti.jfif";

                case "एकनाथ षष्ठी":
                    return "Eknath.jfif";

                case "शीतला सप्तमी":
                    return "SheetalaShasthi.jpg";

                case "शीतला अष्टमी व्रत":
                    return "SheetalaShasthi.jpg";

                case "पाापमोचनी एकादशी (स्मार्त)":
                    return "LaxmiNarayan.jfif";

                case "पापमोचनी एकादशी व्रत (वैष्णव)":
                    return "Papmochani.jfif";

                case "महाविषुव दिन":
                    return "JayaEkadashi.jfif";

                case "वसन्त सम्पात":
                    return "Basant.jfif";

                case "शनिप्रदोष व्रत":
                    return "PradoshFastnew.jpg";

                case "शक चैत्र एवं संवत 1942 आरंभ":
                    return "ShakChaitra.jfif";

                case "वारुणी योग":
                    return "PradoshFastnew.jpg";

                case "चैत्र अमावस्या":
                    return "PhalgunAmavasya.jfif";

                case "भौमवती अमावस":
                    return "PhalgunAmavasya.jfif";

                case "प्रमादी विक्रम संवत 2077 आरंभ":
                    return "Samvata.jfif";

                case "चैत्र नवरात्रि आरंभ":
                    return "Chaitra.jfif";

                case "घटस्थापना":
                    return "Samvata.jfif";

                case "श्री दुर्गा पूजा":
                    return "Durgaastami.jpg";

                case "गुड़ी पड़वा":
                    return "Samvata.jfif";

                case "गणगौरी तृतीया":
                    return "ShivParvati.jfif";

                case "श्री मत्स्य जयंती":
                    return "Matasya.jfif";

                case "दमनक चतुर्थी":
                    return "ShreeGaneshTilChaturthiandVaradchaturthi.jpg";

                case "श्री लक्ष्मी पंचमी":
                    return "ShriPanchami.jfif";

                case "नाग पंचमी":
                    return "PradoshFastnew.jpg";

                case "स्कंद षष्ठी व्रत":
                    return "CommanFestivalImgNew.jpg";

                default:
                    return "CommanFestivalImgNew.jpg";
            }
        }

        public static int _numberClick;
        public static int _numberClickForNextMonth;
        public static int PreviousNo;

        /// <summary>
        /// Fetches the store listing page and shows UpdateAppPopUp when the version found there
        /// differs from the installed one. Because it is async void, callers cannot await it. An
        /// exception outside the inner try, such as new Uri rejecting a malformed StoreUrl, is
        /// raised on the caller's synchronization context instead of being returned.
        /// </summary>
        public static async void GetAndroidStoreAppVersion()
        {
            var appVersion = AppInfo.VersionString;

            // Either full internet access or a Wi-Fi connection profile is enough to continue;
            // with neither, the method returns without sending a request.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet || Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
            {
                var appId = AppInfo.PackageName;
                // For example, with package name com.x the request goes to StoreUrl followed by
                // ?id=com.x&hl=en.
                var urlOfAppOnStore = new Uri(StoreUrl + "?id=" + appId + "&hl=en");
                using (HttpClient client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Get, urlOfAppOnStore))
                    {
                        // Browser-like headers. TryAddWithoutValidation adds these strings without
                        // header format checks.
                        request.Headers.TryAddWithoutValidation("Accept", "text/html");
                        request.Headers.TryAddWithoutValidation("User-Agent", "Mozilla/5.0 (Windows NT 6.2; WOW64; rv:19.0) Gecko/20100101 Firefox/19.0");
                        request.Headers.TryAddWithoutValidation("Accept-Charset", "ISO-8859-1");
                        try
                        {
                            // ConfigureAwait(false) means the rest of the method may resume on a
                            // thread-pool thread rather than the UI thread.
                            using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                            {
                                // A non-success status throws here and lands in the catch, which
                                // ends the check without a popup.
                                response.EnsureSuccessStatusCode();
                                string html = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                                // The lookbehind requires "htlgb"> directly before the text and
                                // the lookahead requires </span> after it. The text itself is 1–3
                                // digits, a dot, 1–3 digits, then an optional dot and up to 3
                                // digits. For example, "htlgb">1.4.12</span> yields 1.4.12, while
                                // 1.4.1234 does not match.
                                Regex titleRegex = new Regex(@"(?<=""htlgb"">)(\d{1,3}\.\d{1,3}\.{0,1}\d{0,3})(?=<\/span>)", RegexOptions.Compiled);

                                MatchCollection titleMatches = titleRegex.Matches(html);
                                // Only the first match counts. With no match, the "Unknown" marker
                                // skips the comparison, so a page without the pattern shows no
                                // popup.
                                string version = titleMatches.Count > 0 ? titleMatches[0].Value : "Unknown";
                                if (version != "Unknown")
                                {
                                    // Exact string comparison against AppInfo.VersionString; any
                                    // textual difference opens the popup.
                                    if (version != appVersion)
                                    {
                                        // Nothing here records that the prompt was shown, so every
                                        // call that finds a differing version pushes a new popup.
                                        await PopupNavigation.Instance.PushAsync(new UpdateAppPopUp());
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any failure in the request, the status check, reading the body or
                            // pushing the popup is swallowed here, and the method ends quietly.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored schema version, or 0.0 when none is recorded; 0.0 is what makes
        /// UpgradeDB run first-time setup. Any SQLiteException is caught, so errors other than the
        /// missing table also return 0.0. Other exception types propagate to the caller.
        /// </summary>
        public static double GetDatabaseVersion()
        {
            double dbVersion = 0.0;

            try
            {
                VersionInfo verInfo = DependencyService.Get<ISQLite>().GetVersionInfo(); // <- GetVersionInfo returns null if there are no
                // records in the version info table, so "verInfo = null
                // means this is first time on device.

                if (verInfo != null)
                {
                    dbVersion = verInfo.Version;
                }
            }
            catch (SQLiteException sqe)
            {
                // Version table does not exist so create it;
                if (sqe.HResult == -2146233088) // <---- table does not exist = v 0
                {
                    // After creating the empty table, the method still returns 0.0, so UpgradeDB
                    // goes on to insert the first version row.
                    DependencyService.Get<ISQLite>().CreateVersionTable();
                }
            }

            return dbVersion;
        }

        public static void UpgradeDB()
        {
            // An exact == is reliable here because every no-version path in GetDatabaseVersion
            // returns the literal 0.0. Any other value, including DATABASE_VERSION, does nothing.
            if (GetDatabaseVersion() == 0.0)
            {
                DBUpgrader.Upg0To1();
            }
        }

        /// <summary>
        /// Holds database upgrade steps; Upg0To1 is the only one shown.
        /// </summary>
        public static class DBUpgrader
        {
            /// <summary>
            /// Runs five steps, each in its own try, so a failure in one does not stop the next. It
            /// inserts the version row, creates and seeds the app-like table, then creates and
            /// seeds the app-update table.
            /// </summary>
            public static void Upg0To1()
            {
                // set up version info ------------------------------------------
                try
                {
                    VersionInfo verInf = new VersionInfo();
                    verInf.Version = DATABASE_VERSION;
                    DependencyService.Get<ISQLite>().InsertVersionInfo(verInf); // <---- Insert Table Version Info.
                }
                catch
                { // ignore - table may already have been added.
                }

                // Create table for app like
                try
                {
                    // Creation and seeding are separate tries, so the seed insert is still
                    // attempted when creation throws, for example because the table already
                    // exists.
                    DependencyService.Get<ISQLite>().CreateAppLikeTable();
                }
                catch
                {
                }

                // Insert initial app like record
                try
                {
                    Applike applike = new Applike();
                    applike.LikeCount = 0;
                    applike.IsNeverShow = false;

                   DependencyService.Get<ISQLite>().InsertAppLike(applike);
                }
                catch
                {
                    // ignored
                }

                // Create table for app update
                try
                {
                   DependencyService.Get<ISQLite>().CreateAppUpdateTable();
                }
                catch
                {
                    // ignored
                }

                // Insert initial app update record
                try
                {
                    AppUpdate appUpdate = new AppUpdate();
                    // Stores the current local date as text in day/month/year order with leading
                    // zeros; the fifth of March becomes 05/03 followed by the four-digit year. In
                    // a .NET custom format, "/" is the current culture's date separator, so some
                    // cultures write a different character.
                    appUpdate.ShowDate = DateTime.Now.ToString("dd/MM/yyyy");

                    DependencyService.Get<ISQLite>().InsertAppUpdate(appUpdate);
                }
                catch
                {
                    // ignored
                }
            }
        }
    }
}
