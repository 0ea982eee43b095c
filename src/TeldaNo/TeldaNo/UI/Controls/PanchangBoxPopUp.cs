/*
 * Shows a popup listing panchang details for one date. InitializeComponent builds the whole view
 * in code: a header bar, a scrolling list of caption and value label pairs with separators, and a
 * close button. It keeps each value label in a field. The string constructor chains to the
 * parameterless one so those fields exist, then finds the matching entry in
 * Globals.GetReligiousDateDetails and overwrites each label's text with that entry's trimmed
 * field. The close button pops the top popup off the Rg.Plugins popup stack with animation.
 */
using System;
using System.Linq;
using TeldaNo.Classes;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Controls {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PanchangBoxPopUp : PopupPage {
		/// <summary>
		/// HeaderColor is used both for the header bar background and for every caption's text, so
		/// changing it recolors both together.
		/// </summary>
		static readonly Color HeaderColor = Color.FromHex ("#472D12");
		static readonly Color FrameColor = Color.FromHex ("#FFD8A1");

		/// <summary>
		/// These value labels are created in InitializeComponent and stay null until it runs; the
		/// date constructor writes into them.
		/// </summary>
		Label DateLbl, MaahLbl, PakshaLbl, RituLbl, AyanLbl, TithiLbl, NakshtraLbl, YogaLbl, SurodayaLbl, SuryastLbl,
			ChandraodayaLbl, ChandraastLbl, SuryarashiLbl, ChandrarashiLbl, DinamanaLbl, RatrimanaLbl, SamvataLbl;

		public PanchangBoxPopUp ()
		{
			InitializeComponent ();

			// Tapping the dimmed background does not dismiss the popup, so it is closed through
			// the close button and Close_Clicked.
			CloseWhenBackgroundIsClicked = false;    
		}

		/// <summary>
		/// Calling this() first is required, because it builds the labels that the lines below fill
		/// in.
		/// </summary>
		public PanchangBoxPopUp (string date) : this ()
		{
			// The match is exact string equality on DateInPattern, and the first entry wins if a
			// date repeats. With no match, item is null and the next line throws
			// NullReferenceException, as does Trim on any null field of item.
			var item = Globals.GetReligiousDateDetails.Where (x => x.DateInPattern == date).FirstOrDefault ();
			// Var is appended untrimmed after a comma, so FullDate "जनवरी 01 2020 " with Var
			// "बुधवार" gives "जनवरी 01 2020, बुधवार".
			DateLbl.Text = item.FullDate.Trim () + ", " + item.Var;
			MaahLbl.Text = item.Maah.Trim ();
			PakshaLbl.Text = item.Paksha.Trim ();
			RituLbl.Text = item.Ritu.Trim ();
			AyanLbl.Text = item.Ayan.Trim ();
			TithiLbl.Text = item.Tithi.Trim ();
			NakshtraLbl.Text = item.Nakshatra.Trim ();
			YogaLbl.Text = item.Yoga.Trim ();
			SurodayaLbl.Text = item.Suryodaya.Trim ();
			SuryastLbl.Text = item.Suryast.Trim ();
			ChandraodayaLbl.Text = item.Chandrodaya.Trim ();
			ChandraastLbl.Text = item.Chandrast.Trim ();
			SuryarashiLbl.Text = item.SunSign.Trim ();
			ChandrarashiLbl.Text = item.MoonSign.Trim ();
			DinamanaLbl.Text = item.Dinamana.Trim ();
			RatrimanaLbl.Text = item.Ratrimana.Trim ();
			SamvataLbl.Text = item.Samvata.Trim ();
		}

		async void Close_Clicked (object sender, EventArgs e)
		{
			// Pops the topmost popup with animation, which is this page when it is on top; the
			// ScaleAnimation out settings then apply.
			await PopupNavigation.Instance.PopAsync (true);
		}

		void InitializeComponent ()
		{
			CloseWhenBackgroundIsClicked = false;
			// On entry the page scales from 1.2 down to normal over 400 ms, and on exit it shrinks
			// toward 0.8 over 300 ms. Both run from the center, with no background fade.
			Animation = new ScaleAnimation {
				PositionIn = MoveAnimationOptions.Center,
				PositionOut = MoveAnimationOptions.Center,
				ScaleIn = 1.2,
				ScaleOut = 0.8,
				DurationIn = 400,
				DurationOut = 300,
				EasingIn = Easing.SinOut,
				EasingOut = Easing.SinIn,
				HasBackgroundAnimation = false
			};

			// The style keys LabelTitlePopUp here and ButtonStyle below must be present in
			// Application.Current.Resources when this runs, or the lookup fails.
			var headerLabel = new Label {
				Text = "पंचांग विवरण",
				TextColor = Color.White,
				Style = (Style)Application.Current.Resources ["LabelTitlePopUp"]
			};

			var headerGrid = new Grid {
				BackgroundColor = HeaderColor
			};
			headerGrid.Children.Add (headerLabel);
			// The header goes in row 0 of contentGrid, which is the fixed 50-unit row.
			Grid.SetRow (headerGrid, 0);

			var detailsLayout = new StackLayout { Orientation = StackOrientation.Vertical };

			// Each entry is a bold caption, its value label, then a thin separator, in that fixed
			// order down the list. The text given to each value label here shows until the date
			// constructor replaces it.
			detailsLayout.Children.Add (CreateCaptionLabel ("दिनांक"));
			DateLbl = CreateValueLabel ("DateLbl", "जनवरी 01 2020, बुधवार", new Thickness (0));
			detailsLayout.Children.Add (DateLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("हिन्दू मास"));
			MaahLbl = CreateValueLabel ("MaahLbl", "पौष माह", new Thickness (0));
			detailsLayout.Children.Add (MaahLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("पक्ष "));
			PakshaLbl = CreateValueLabel ("PakshaLbl", "शुक्ल पक्ष ", new Thickness (0));
			detailsLayout.Children.Add (PakshaLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("ऋतु"));
			RituLbl = CreateValueLabel ("RituLbl", "षष्ठी 18:28 तक", new Thickness (0));
			detailsLayout.Children.Add (RituLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("अयन"));
			AyanLbl = CreateValueLabel ("AyanLbl", "षष्ठी 18:28 तक", new Thickness (0));
			detailsLayout.Children.Add (AyanLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("तिथि"));
			TithiLbl = CreateValueLabel ("TithiLbl", "पूर्वाभाद्रपद 28:23 (जनवरी 2)", new Thickness (0));
			detailsLayout.Children.Add (TithiLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			// From the next entry on, value labels get 2 units of side margin; the six entries
			// above use none.
			var valueMargin = new Thickness (2, 0, 2, 0);

			detailsLayout.Children.Add (CreateCaptionLabel ("नक्षत्र"));
			NakshtraLbl = CreateValueLabel ("NakshtraLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (NakshtraLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("योग"));
			YogaLbl = CreateValueLabel ("YogaLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (YogaLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("सूर्योदय"));
			SurodayaLbl = CreateValueLabel ("SurodayaLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (SurodayaLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("सूर्यास्त"));
			SuryastLbl = CreateValueLabel ("SuryastLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (SuryastLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("चन्द्रोदय"));
			ChandraodayaLbl = CreateValueLabel ("ChandraodayaLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (ChandraodayaLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("चन्द्रास्त"));
			ChandraastLbl = CreateValueLabel ("ChandraastLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (ChandraastLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("सूर्य राशि"));
			SuryarashiLbl = CreateValueLabel ("SuryarashiLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (SuryarashiLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("चन्द्र राशि"));
			ChandrarashiLbl = CreateValueLabel ("ChandrarashiLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (ChandrarashiLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("दिनमान"));
			DinamanaLbl = CreateValueLabel ("DinamanaLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (DinamanaLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("रात्रिमान"));
			RatrimanaLbl = CreateValueLabel ("RatrimanaLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (RatrimanaLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			detailsLayout.Children.Add (CreateCaptionLabel ("संवत"));
			SamvataLbl = CreateValueLabel ("SamvataLbl", "जनवरी (2020 ई) मास आरंभ", valueMargin);
			detailsLayout.Children.Add (SamvataLbl);
			detailsLayout.Children.Add (CreateSeparator ());

			// The ScrollView lets the list scroll when it is taller than the space the popup gives
			// it, while the close button stays below it.
			var scrollView = new ScrollView {
				Content = detailsLayout
			};

			var closeButton = new Button {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (60, 10, 60, 0),
				Style = (Style)Application.Current.Resources ["ButtonStyle"],
				Text = "ठीक है"
			};
			closeButton.Clicked += Close_Clicked;

			var bodyLayout = new StackLayout ();
			bodyLayout.Children.Add (scrollView);
			bodyLayout.Children.Add (closeButton);
			// The body, holding the list and then the button, sits in row 1, whose Auto height
			// sizes to it.
			Grid.SetRow (bodyLayout, 1);

			var contentGrid = new Grid ();
			// The rows are 50 units for the header, Auto for the body, and 5 left empty, which
			// leaves a 5-unit gap under the button inside the rounded frame.
			contentGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (50) });
			contentGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			contentGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (5) });
			contentGrid.Children.Add (headerGrid);
			contentGrid.Children.Add (bodyLayout);

			var frame = new Frame {
				CornerRadius = 6,
				BackgroundColor = FrameColor,
				Padding = new Thickness (0),
				Content = contentGrid
			};

			// The outer grid centers the frame vertically and keeps it 20 units from the sides and
			// 40 from the top and bottom.
			var rootGrid = new Grid {
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness (20, 40)
			};
			rootGrid.Children.Add (frame);

			Content = rootGrid;
		}

		/// <summary>
		/// Captions are 18-point bold text in HeaderColor, centered, with 10-unit side margins.
		/// </summary>
		static Label CreateCaptionLabel (string text)
		{
			return new Label {
				Margin = new Thickness (10, 0, 10, 0),
				Text = text,
				FontSize = 18,
				FontAttributes = FontAttributes.Bold,
				TextColor = HeaderColor,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
		}

		/// <summary>
		/// StyleId is set to the field's own name. Value text is 16-point bold brown, centered,
		/// with the margin the caller passes.
		/// </summary>
		static Label CreateValueLabel (string styleId, string text, Thickness margin)
		{
			return new Label {
				StyleId = styleId,
				Margin = margin,
				Text = text,
				FontSize = 16,
				FontAttributes = FontAttributes.Bold,
				TextColor = Color.Brown,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
		}

		/// <summary>
		/// Draws a half-unit-high gray line at 0.8 opacity between entries.
		/// </summary>
		static BoxView CreateSeparator ()
		{
			return new BoxView {
				HeightRequest = 0.5,
				Opacity = 0.8,
				Color = Color.Gray,
				Margin = new Thickness (0)
			};
		}
	}
}
