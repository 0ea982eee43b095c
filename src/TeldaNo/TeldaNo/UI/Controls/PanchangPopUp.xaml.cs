/*
 * Shows a popup with details for one date, looked up in Globals.GetReligiousDateDetails by
 * matching DateInPattern against Date. The four-argument constructor stores a heading kind, text
 * and subtext and calls Bind, which picks a fixed Hindi main heading for that kind and fills the
 * four labels. The date-only constructor calls BindFestival instead, which shows the month and the
 * festival name for that date. Both constructors set properties before InitializeComponent and
 * bind after it, because the labels exist only once InitializeComponent has run.
 */
using TeldaNo.Classes;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PanchangPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Properties

        /// <summary>
        /// Shown trimmed in FestivalLbl by Bind; the date-only constructor leaves it unset.
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// Shown trimmed in SubHeadingLbl by Bind.
        /// </summary>
        public string SubText { get; set; }
        /// <summary>
        /// Lookup key, compared for exact equality with each entry's DateInPattern.
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// Chooses which branch of Bind runs and therefore the main heading.
        /// </summary>
        public Globals.PanchangHeadings PanchangHeadings { get; set; }

        #endregion


        /// <summary>
        /// The properties must be assigned before Bind, since Bind reads all four of them.
        /// </summary>
        public PanchangPopUp(string date, Globals.PanchangHeadings panchangHeadings, string text, string subtext)
        {
            Text = text;
            Date = date;
            PanchangHeadings = panchangHeadings;
            SubText = subtext;

            InitializeComponent();

            Bind();
        }

        /// <summary>
        /// Leaves PanchangHeadings, Text and SubText unset, which is fine because BindFestival
        /// reads only Date.
        /// </summary>
        public PanchangPopUp(string date)
        {
            Date = date;

            InitializeComponent();

            BindFestival();
        }

        private void BindFestival()
        {
            // FirstOrDefault keeps only the first entry with a matching DateInPattern, so later
            // duplicates are ignored.
            ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

            // The month is the first space-separated token of FullDate; for a FullDate of "A B C"
            // the heading starts with "A".
            MainHeadingLbl.Text = dte.FullDate.Split(' ')[0] + " माह के व्रत एवं त्यौहार";
            // Joins FullDate and Var with a comma and a space.
            DateLbl.Text = dte.FullDate + ", " + dte.Var;
            SubHeadingLbl.Text = "व्रत एवं त्यौहार";
            FestivalLbl.Text = dte.FestivalName.Trim();
        }

        /// <summary>
        /// Every branch repeats the same lookup and sets SubHeadingLbl, DateLbl and FestivalLbl the
        /// same way; only MainHeadingLbl differs. If PanchangHeadings matches none of the six
        /// values, no label is changed and the XAML defaults remain.
        /// </summary>
        private void Bind()
        {
            // Panchang details
            if (PanchangHeadings == Globals.PanchangHeadings.PanchangDetails)
            {
                ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

                // Only this heading embeds the date itself.
                MainHeadingLbl.Text = dte.FullDate + " का पंचांग";
                SubHeadingLbl.Text = SubText.Trim();
                DateLbl.Text = dte.FullDate + ", " + dte.Var;
                FestivalLbl.Text = Text.Trim();
            }

            // sun and moon
            else if (PanchangHeadings == Globals.PanchangHeadings.CalculationRelatedToSunAndMoon)
            {
                ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

                MainHeadingLbl.Text = "सूर्य व चन्द्र से संबंधित गणनाएँ";
                SubHeadingLbl.Text = SubText.Trim();
                DateLbl.Text = dte.FullDate + ", " + dte.Var;
                FestivalLbl.Text = Text.Trim();
            }

            // auspicious time
            else if (PanchangHeadings == Globals.PanchangHeadings.AuspiciousTime)
            {
                ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

                MainHeadingLbl.Text = "शुभ मुहूर्त समय";
                SubHeadingLbl.Text = SubText.Trim();
                DateLbl.Text = dte.FullDate + ", " + dte.Var;
                FestivalLbl.Text = Text.Trim();
            }

            // Inauspicious time
            else if (PanchangHeadings == Globals.PanchangHeadings.InauspiciousTime)
            {
                ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

                MainHeadingLbl.Text = "अशुभ मुहूर्त समय";
                SubHeadingLbl.Text = SubText.Trim();
                DateLbl.Text = dte.FullDate + ", " + dte.Var;
                FestivalLbl.Text = Text.Trim();
            }

            // Fast and festival
            else if (PanchangHeadings == Globals.PanchangHeadings.FastAndFestivals)
            {
                ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

                MainHeadingLbl.Text = "व्रत - त्यौहार - योग";
                SubHeadingLbl.Text = SubText.Trim();
                DateLbl.Text = dte.FullDate + ", " + dte.Var;
                FestivalLbl.Text = Text.Trim();
            }

            // others
            else if (PanchangHeadings == Globals.PanchangHeadings.Others)
            {
                ReligiousDateDetails dte = Globals.GetReligiousDateDetails.Where(x => x.DateInPattern == Date).FirstOrDefault();

                MainHeadingLbl.Text = "अन्य";
                SubHeadingLbl.Text = SubText.Trim();
                DateLbl.Text = dte.FullDate + ", " + dte.Var;
                FestivalLbl.Text = Text.Trim();
            }
        }


        private void Close_Clicked(object sender, EventArgs e)
        {
            // The returned task is not awaited, so the handler returns while the animated removal
            // of the topmost popup runs.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
