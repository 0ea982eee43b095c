#pragma warning disable 1591

namespace TeldaNo.Droid
{
	public partial class Resource
	{
		public class Mipmap
		{
			
			// aapt resource value: 0x7f0c0000
			public const int icon = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int icon_round = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int launcher_foreground = 2131492866;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f0d0000
			public const int abc_action_bar_home_description = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int abc_action_bar_up_description = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int abc_action_menu_overflow_description = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int abc_action_mode_done = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int abc_activity_chooser_view_see_all = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int abc_activitychooserview_choose_application = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int abc_capital_off = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int abc_capital_on = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int abc_font_family_body_1_material = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int abc_font_family_body_2_material = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int abc_font_family_button_material = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int abc_font_family_caption_material = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int abc_font_family_display_1_material = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int abc_font_family_display_2_material = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int abc_font_family_display_3_material = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int abc_font_family_display_4_material = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int abc_font_family_headline_material = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int abc_font_family_menu_material = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int abc_font_family_subhead_material = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int abc_font_family_title_material = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int abc_menu_alt_shortcut_label = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int abc_menu_ctrl_shortcut_label = 2131558421;
			
			// aapt resource value: 0x7f0d0016
			public const int abc_menu_delete_shortcut_label = 2131558422;
			
			// aapt resource value: 0x7f0d0017
			public const int abc_menu_enter_shortcut_label = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int abc_menu_function_shortcut_label = 2131558424;
			
			// aapt resource value: 0x7f0d0019
			public const int abc_menu_meta_shortcut_label = 2131558425;
			
			// aapt resource value: 0x7f0d001a
			public const int abc_menu_shift_shortcut_label = 2131558426;
			
			// aapt resource value: 0x7f0d001b
			public const int abc_menu_space_shortcut_label = 2131558427;
			
			// aapt resource value: 0x7f0d001c
			public const int abc_menu_sym_shortcut_label = 2131558428;
			
			// aapt resource value: 0x7f0d001d
			public const int abc_prepend_shortcut_label = 2131558429;
			
			// aapt resource value: 0x7f0d001e
			public const int abc_search_hint = 2131558430;
			
			// aapt resource value: 0x7f0d001f
			public const int abc_searchview_description_clear = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int abc_searchview_description_query = 2131558432;
			
			// aapt resource value: 0x7f0d0021
			public const int abc_searchview_description_search = 2131558433;
			
			// aapt resource value: 0x7f0d0022
			public const int abc_searchview_description_submit = 2131558434;
			
			// aapt resource value: 0x7f0d0023
			public const int abc_searchview_description_voice = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int abc_shareactionprovider_share_with = 2131558436;
			
			// aapt resource value: 0x7f0d0025
			public const int abc_shareactionprovider_share_with_application = 2131558437;
			
			// aapt resource value: 0x7f0d0026
			public const int abc_toolbar_collapse_description = 2131558438;
			
			// aapt resource value: 0x7f0d0027
			public const int appbar_scrolling_view_behavior = 2131558439;
			
			// aapt resource value: 0x7f0d0028
			public const int bottom_sheet_behavior = 2131558440;
			
			// aapt resource value: 0x7f0d0029
			public const int character_counter_content_description = 2131558441;
			
			// aapt resource value: 0x7f0d002a
			public const int character_counter_pattern = 2131558442;
			
			// aapt resource value: 0x7f0d002b
			public const int common_google_play_services_unknown_issue = 2131558443;
			
			// aapt resource value: 0x7f0d002c
			public const int fab_transformation_scrim_behavior = 2131558444;
			
			// aapt resource value: 0x7f0d002d
			public const int fab_transformation_sheet_behavior = 2131558445;
			
			// aapt resource value: 0x7f0d002e
			public const int hide_bottom_view_on_scroll_behavior = 2131558446;
			
			// aapt resource value: 0x7f0d002f
			public const int mtrl_chip_close_icon_content_description = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int password_toggle_content_description = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int path_password_eye = 2131558449;
			
			// aapt resource value: 0x7f0d0032
			public const int path_password_eye_mask_strike_through = 2131558450;
			
			// aapt resource value: 0x7f0d0033
			public const int path_password_eye_mask_visible = 2131558451;
			
			// aapt resource value: 0x7f0d0034
			public const int path_password_strike_through = 2131558452;
			
			// aapt resource value: 0x7f0d0035
			public const int s1 = 2131558453;
			
			// aapt resource value: 0x7f0d0036
			public const int s2 = 2131558454;
			
			// aapt resource value: 0x7f0d0037
			public const int s3 = 2131558455;
			
			// aapt resource value: 0x7f0d0038
			public const int s4 = 2131558456;
			
			// aapt resource value: 0x7f0d0039
			public const int s5 = 2131558457;
			
			// aapt resource value: 0x7f0d003a
			public const int s6 = 2131558458;
			
			// aapt resource value: 0x7f0d003b
			public const int s7 = 2131558459;
			
			// aapt resource value: 0x7f0d003c
			public const int search_menu_title = 2131558460;
			
			// aapt resource value: 0x7f0d003d
			public const int status_bar_notification_info_overflow = 2131558461;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
