/*
 * Collects free-text feedback in a popup page and posts it to a feedback endpoint. Submit_Clicked
 * checks the text and network, shows a loading popup, looks up the device's address, then calls
 * Load, which calls Sendfeedback. The returned ApiProperty decides which alert appears.
 */
using TeldaNo.Classes;
using System;
using System.Linq;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using System.Net;
using System.Net.Sockets;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using TeldaNo.UI.Controls;

namespace TeldaNo.UI.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SendFeedback : Rg.Plugins.Popup.Pages.PopupPage
	{

		/// <summary>
		/// Holds the last "result" flag parsed from the server's reply; Sendfeedback sets it and
		/// copies it into Posted.
		/// </summary>
		public bool Value;
		/// <summary>
		/// Filled by GetLocalIPAddress; it stays null if resolution finds no address or throws.
		/// </summary>
		public string IpAddress;
		
		public SendFeedback()
		{
			InitializeComponent();
		}
		public void GetLocalIPAddress()
		{
			try
			{
				var host = Dns.GetHostEntry(Dns.GetHostName());
				// Takes whichever address the resolver lists first, which may be IPv4 or IPv6.
				var ipAdd = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault();
				if (ipAdd != null)
				{
					IpAddress = ipAdd.ToString();
				}
			}
			catch (SocketException)
			{
				// The device's name has no address on this network: the feedback goes without it.
			}
		}
		/// <summary>
		/// Returns null for empty text, and Submit_Clicked treats null the same as a failed post.
		/// </summary>
		public async Task<ApiProperty> Load()
		{
			if (!string.IsNullOrEmpty(FeedBack.Text))
			{
				var message = FeedBack.Text;
				var appName = "TeldaNo";
				return await Sendfeedback(message, appName, IpAddress);
			}
			return null;
		}
		/// <summary>
		/// Posted true with a null Error means success; Sendfeedback sets Error only from a
		/// transport error message.
		/// </summary>
		public class ApiProperty
		{
			public bool Posted { get; set; }
			public string Error { get; set; }
		}
		async void Submit_Clicked(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(FeedBack.Text))
			{
				var current = Xamarin.Essentials.Connectivity.NetworkAccess;
				var profiles = Xamarin.Essentials.Connectivity.ConnectionProfiles;
				// Proceeds when there is internet access or a WiFi profile is listed, so WiFi
				// without internet still gets through to the request.
				if (current == NetworkAccess.Internet || profiles.Contains(ConnectionProfile.WiFi))
				{
					// The form is hidden under the loading screen, and each failure branch pops
					// that screen and reshows the form, so the typed text survives for a retry.
					feedback.IsVisible = false;
					await PopupNavigation.Instance.PushAsync(new LoadScreen(), true);

					GetLocalIPAddress();
					ApiProperty apiProperty = await Load();
					if (apiProperty != null)
					{
						if (apiProperty.Posted == true && string.IsNullOrEmpty(apiProperty.Error))
						{
							await PopupNavigation.Instance.PopAsync(true);
							await PopupNavigation.Instance.PushAsync(new AlertPopUp("Success", "Thanks for your Suggestion"), true);
						}
						else if (apiProperty.Posted != true && !string.IsNullOrEmpty(apiProperty.Error))
						{
							await PopupNavigation.Instance.PopAsync(true);
							feedback.IsVisible = true;
							await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", apiProperty.Error), true);
						}
						else
						{
							await PopupNavigation.Instance.PopAsync(true);
							feedback.IsVisible = true;
							await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", "Something went wrong, please try again after sometime"), true);
						}
					}
					else
					{
						await PopupNavigation.Instance.PopAsync(true);
						feedback.IsVisible = true;
						await PopupNavigation.Instance.PushAsync(new AlertPopUp("Error", "Something went wrong, please try again after sometime"), true);
					}
				}
				else
				{
					await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "There is no network connection."), true);
					return;
				}
			}
			else
			{
				await PopupNavigation.Instance.PushAsync(new AlertPopUp("Alert", "Please enter the feedback first"), true);
			}
		}
		public async Task<ApiProperty> Sendfeedback(string message, string appname, string IpAddress)
		{
			var client = new RestClient(Globals.FeedbackUrl);
			var request = new RestRequest();
			request.Method = Method.POST;
			// These ServicePointManager settings are static and apply to the whole process, not
			// just this request.
			ServicePointManager.MaxServicePointIdleTime = 1000;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			request.AddParameter("secret", "YOUR_FEEDBACK_SECRET");
			request.AddParameter("message", message);
			request.AddParameter("appname", appname);
			request.AddParameter("ip", IpAddress);
			IRestResponse response = await client.ExecuteTaskAsync(request);
			if (!string.IsNullOrEmpty(response.ErrorMessage))
			{
				return new ApiProperty
				{
					Posted = false,
					Error = response.ErrorMessage
				};
			}
			try
			{
				// A body of {"result":true} gives Posted true, and {"result":false} gives false. A
				// non-object body or a missing key throws and is caught below.
				var jsonList = (JObject)JsonConvert.DeserializeObject(response.Content);
				Value = (bool)jsonList["result"];
			}
			catch (Exception)
			{
				// An error page or an answer without its result: not posted.
				return new ApiProperty
				{
					Posted = false,
					Error = null
				};
			}
			return new ApiProperty
			{
				Posted = Value,
				Error = null
			};
		}
		void Close_Clicked(object sender, EventArgs e)
		{
			// Pops the topmost popup without awaiting it.
			PopupNavigation.Instance.PopAsync(true);
		}
	}
}
