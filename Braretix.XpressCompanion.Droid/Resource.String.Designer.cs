#pragma warning disable 1591

namespace Braretix.XpressCompanion.Droid {
	
	
	public partial class Resource {
		
		public class String {
			
			// aapt resource value: 0x7f060038
			public const int ApplicationName = 2131099704;
			
			// aapt resource value: 0x7f060037
			public const int Hello = 2131099703;
			
			// aapt resource value: 0x7f06001f
			public const int abc_action_bar_home_description = 2131099679;
			
			// aapt resource value: 0x7f060020
			public const int abc_action_bar_home_description_format = 2131099680;
			
			// aapt resource value: 0x7f060021
			public const int abc_action_bar_home_subtitle_description_format = 2131099681;
			
			// aapt resource value: 0x7f060022
			public const int abc_action_bar_up_description = 2131099682;
			
			// aapt resource value: 0x7f060023
			public const int abc_action_menu_overflow_description = 2131099683;
			
			// aapt resource value: 0x7f060024
			public const int abc_action_mode_done = 2131099684;
			
			// aapt resource value: 0x7f060025
			public const int abc_activity_chooser_view_see_all = 2131099685;
			
			// aapt resource value: 0x7f060026
			public const int abc_activitychooserview_choose_application = 2131099686;
			
			// aapt resource value: 0x7f060027
			public const int abc_capital_off = 2131099687;
			
			// aapt resource value: 0x7f060028
			public const int abc_capital_on = 2131099688;
			
			// aapt resource value: 0x7f060029
			public const int abc_search_hint = 2131099689;
			
			// aapt resource value: 0x7f06002a
			public const int abc_searchview_description_clear = 2131099690;
			
			// aapt resource value: 0x7f06002b
			public const int abc_searchview_description_query = 2131099691;
			
			// aapt resource value: 0x7f06002c
			public const int abc_searchview_description_search = 2131099692;
			
			// aapt resource value: 0x7f06002d
			public const int abc_searchview_description_submit = 2131099693;
			
			// aapt resource value: 0x7f06002e
			public const int abc_searchview_description_voice = 2131099694;
			
			// aapt resource value: 0x7f06002f
			public const int abc_shareactionprovider_share_with = 2131099695;
			
			// aapt resource value: 0x7f060030
			public const int abc_shareactionprovider_share_with_application = 2131099696;
			
			// aapt resource value: 0x7f060031
			public const int abc_toolbar_collapse_description = 2131099697;
			
			// aapt resource value: 0x7f06008e
			public const int action_mail_device_list = 2131099790;
			
			// aapt resource value: 0x7f060036
			public const int app_name = 2131099702;
			
			// aapt resource value: 0x7f060033
			public const int appbar_scrolling_view_behavior = 2131099699;
			
			// aapt resource value: 0x7f0600c0
			public const int application_info_title = 2131099840;
			
			// aapt resource value: 0x7f0600c1
			public const int application_name_title = 2131099841;
			
			// aapt resource value: 0x7f0600c3
			public const int application_os_version_title = 2131099843;
			
			// aapt resource value: 0x7f0600c2
			public const int application_version_title = 2131099842;
			
			// aapt resource value: 0x7f060001
			public const int auth_google_play_services_client_facebook_display_name = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int auth_google_play_services_client_google_display_name = 2131099648;
			
			// aapt resource value: 0x7f060089
			public const int barcode_manualinput = 2131099785;
			
			// aapt resource value: 0x7f060034
			public const int bottom_sheet_behavior = 2131099700;
			
			// aapt resource value: 0x7f060083
			public const int camera_service_unavailable = 2131099779;
			
			// aapt resource value: 0x7f0600ce
			public const int cancel_command = 2131099854;
			
			// aapt resource value: 0x7f060035
			public const int character_counter_pattern = 2131099701;
			
			// aapt resource value: 0x7f0600cc
			public const int checkbox_show_password = 2131099852;
			
			// aapt resource value: 0x7f0600d0
			public const int clear_device_list_command = 2131099856;
			
			// aapt resource value: 0x7f0600ab
			public const int cleardevicelistalert_cancel = 2131099819;
			
			// aapt resource value: 0x7f0600aa
			public const int cleardevicelistalert_message = 2131099818;
			
			// aapt resource value: 0x7f0600ac
			public const int cleardevicelistalert_ok = 2131099820;
			
			// aapt resource value: 0x7f0600a9
			public const int cleardevicelistalert_title = 2131099817;
			
			// aapt resource value: 0x7f060018
			public const int common_google_play_services_api_unavailable_text = 2131099672;
			
			// aapt resource value: 0x7f06000a
			public const int common_google_play_services_enable_button = 2131099658;
			
			// aapt resource value: 0x7f060009
			public const int common_google_play_services_enable_text = 2131099657;
			
			// aapt resource value: 0x7f060008
			public const int common_google_play_services_enable_title = 2131099656;
			
			// aapt resource value: 0x7f060007
			public const int common_google_play_services_install_button = 2131099655;
			
			// aapt resource value: 0x7f060005
			public const int common_google_play_services_install_text_phone = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int common_google_play_services_install_text_tablet = 2131099654;
			
			// aapt resource value: 0x7f060004
			public const int common_google_play_services_install_title = 2131099652;
			
			// aapt resource value: 0x7f060013
			public const int common_google_play_services_invalid_account_text = 2131099667;
			
			// aapt resource value: 0x7f060012
			public const int common_google_play_services_invalid_account_title = 2131099666;
			
			// aapt resource value: 0x7f060011
			public const int common_google_play_services_network_error_text = 2131099665;
			
			// aapt resource value: 0x7f060010
			public const int common_google_play_services_network_error_title = 2131099664;
			
			// aapt resource value: 0x7f060003
			public const int common_google_play_services_notification_ticker = 2131099651;
			
			// aapt resource value: 0x7f06001c
			public const int common_google_play_services_restricted_profile_text = 2131099676;
			
			// aapt resource value: 0x7f06001b
			public const int common_google_play_services_restricted_profile_title = 2131099675;
			
			// aapt resource value: 0x7f06001a
			public const int common_google_play_services_sign_in_failed_text = 2131099674;
			
			// aapt resource value: 0x7f060019
			public const int common_google_play_services_sign_in_failed_title = 2131099673;
			
			// aapt resource value: 0x7f060002
			public const int common_google_play_services_unknown_issue = 2131099650;
			
			// aapt resource value: 0x7f060015
			public const int common_google_play_services_unsupported_text = 2131099669;
			
			// aapt resource value: 0x7f060014
			public const int common_google_play_services_unsupported_title = 2131099668;
			
			// aapt resource value: 0x7f060016
			public const int common_google_play_services_update_button = 2131099670;
			
			// aapt resource value: 0x7f06000c
			public const int common_google_play_services_update_text = 2131099660;
			
			// aapt resource value: 0x7f06000b
			public const int common_google_play_services_update_title = 2131099659;
			
			// aapt resource value: 0x7f06000f
			public const int common_google_play_services_updating_text = 2131099663;
			
			// aapt resource value: 0x7f06000e
			public const int common_google_play_services_updating_title = 2131099662;
			
			// aapt resource value: 0x7f06000d
			public const int common_google_play_services_wear_update_text = 2131099661;
			
			// aapt resource value: 0x7f060017
			public const int common_open_on_phone = 2131099671;
			
			// aapt resource value: 0x7f06001d
			public const int common_signin_button_text = 2131099677;
			
			// aapt resource value: 0x7f06001e
			public const int common_signin_button_text_long = 2131099678;
			
			// aapt resource value: 0x7f0600c4
			public const int company_http_link = 2131099844;
			
			// aapt resource value: 0x7f0600c7
			public const int company_privacy_policy_http_link = 2131099847;
			
			// aapt resource value: 0x7f0600c6
			public const int company_privacy_policy_label = 2131099846;
			
			// aapt resource value: 0x7f0600c5
			public const int company_privacy_policy_title = 2131099845;
			
			// aapt resource value: 0x7f06008f
			public const int csv_template = 2131099791;
			
			// aapt resource value: 0x7f0600d1
			public const int delete_device_command = 2131099857;
			
			// aapt resource value: 0x7f06008a
			public const int device_count = 2131099786;
			
			// aapt resource value: 0x7f0600bd
			public const int deviceinfo_hostid = 2131099837;
			
			// aapt resource value: 0x7f0600bc
			public const int deviceinfo_hostname = 2131099836;
			
			// aapt resource value: 0x7f0600be
			public const int deviceinfo_macaddress = 2131099838;
			
			// aapt resource value: 0x7f0600bf
			public const int deviceinfo_modelname = 2131099839;
			
			// aapt resource value: 0x7f0600b4
			public const int deviceinfoedit_description = 2131099828;
			
			// aapt resource value: 0x7f0600b3
			public const int deviceinfoedit_title = 2131099827;
			
			// aapt resource value: 0x7f0600cb
			public const int dialog_no = 2131099851;
			
			// aapt resource value: 0x7f0600ca
			public const int dialog_yes = 2131099850;
			
			// aapt resource value: 0x7f0600d4
			public const int drawer_close = 2131099860;
			
			// aapt resource value: 0x7f0600d3
			public const int drawer_open = 2131099859;
			
			// aapt resource value: 0x7f0600a3
			public const int duplicatedevicealert_hostname_cancel = 2131099811;
			
			// aapt resource value: 0x7f0600a2
			public const int duplicatedevicealert_hostname_message = 2131099810;
			
			// aapt resource value: 0x7f0600a4
			public const int duplicatedevicealert_hostname_ok = 2131099812;
			
			// aapt resource value: 0x7f0600a1
			public const int duplicatedevicealert_hostname_title = 2131099809;
			
			// aapt resource value: 0x7f0600a7
			public const int duplicatedevicealert_macaddress_cancel = 2131099815;
			
			// aapt resource value: 0x7f0600a6
			public const int duplicatedevicealert_macaddress_message = 2131099814;
			
			// aapt resource value: 0x7f0600a8
			public const int duplicatedevicealert_macaddress_ok = 2131099816;
			
			// aapt resource value: 0x7f0600a5
			public const int duplicatedevicealert_macaddress_title = 2131099813;
			
			// aapt resource value: 0x7f0600b2
			public const int edit_hostid_description = 2131099826;
			
			// aapt resource value: 0x7f0600b1
			public const int edit_hostid_title = 2131099825;
			
			// aapt resource value: 0x7f0600ae
			public const int edit_hostname_description = 2131099822;
			
			// aapt resource value: 0x7f0600ad
			public const int edit_hostname_title = 2131099821;
			
			// aapt resource value: 0x7f0600b0
			public const int edit_macaddress_description = 2131099824;
			
			// aapt resource value: 0x7f0600af
			public const int edit_macaddress_title = 2131099823;
			
			// aapt resource value: 0x7f0600c8
			public const int editdialog_apply = 2131099848;
			
			// aapt resource value: 0x7f0600c9
			public const int editdialog_cancel = 2131099849;
			
			// aapt resource value: 0x7f060097
			public const int export_mail_message = 2131099799;
			
			// aapt resource value: 0x7f060096
			public const int export_mail_subject = 2131099798;
			
			// aapt resource value: 0x7f06003a
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131099706;
			
			// aapt resource value: 0x7f06003b
			public const int fab_scroll_translation_autohide_behavior = 2131099707;
			
			// aapt resource value: 0x7f06009f
			public const int filter_on_complete = 2131099807;
			
			// aapt resource value: 0x7f0600a0
			public const int filter_on_incomplete = 2131099808;
			
			// aapt resource value: 0x7f060088
			public const int google_mobile_vision_dowloading_dependency = 2131099784;
			
			// aapt resource value: 0x7f060087
			public const int google_mobile_vision_low_storage_error = 2131099783;
			
			// aapt resource value: 0x7f060084
			public const int google_play_services_unrecoverable_error = 2131099780;
			
			// aapt resource value: 0x7f06003c
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131099708;
			
			// aapt resource value: 0x7f06003d
			public const int hockeyapp_crash_dialog_message = 2131099709;
			
			// aapt resource value: 0x7f06003e
			public const int hockeyapp_crash_dialog_negative_button = 2131099710;
			
			// aapt resource value: 0x7f06003f
			public const int hockeyapp_crash_dialog_neutral_button = 2131099711;
			
			// aapt resource value: 0x7f060040
			public const int hockeyapp_crash_dialog_positive_button = 2131099712;
			
			// aapt resource value: 0x7f060041
			public const int hockeyapp_crash_dialog_title = 2131099713;
			
			// aapt resource value: 0x7f060042
			public const int hockeyapp_dialog_error_message = 2131099714;
			
			// aapt resource value: 0x7f060043
			public const int hockeyapp_dialog_error_title = 2131099715;
			
			// aapt resource value: 0x7f060044
			public const int hockeyapp_dialog_negative_button = 2131099716;
			
			// aapt resource value: 0x7f060045
			public const int hockeyapp_dialog_positive_button = 2131099717;
			
			// aapt resource value: 0x7f060046
			public const int hockeyapp_download_failed_dialog_message = 2131099718;
			
			// aapt resource value: 0x7f060047
			public const int hockeyapp_download_failed_dialog_negative_button = 2131099719;
			
			// aapt resource value: 0x7f060048
			public const int hockeyapp_download_failed_dialog_positive_button = 2131099720;
			
			// aapt resource value: 0x7f060049
			public const int hockeyapp_download_failed_dialog_title = 2131099721;
			
			// aapt resource value: 0x7f06004a
			public const int hockeyapp_error_no_network_message = 2131099722;
			
			// aapt resource value: 0x7f06004b
			public const int hockeyapp_expiry_info_text = 2131099723;
			
			// aapt resource value: 0x7f06004c
			public const int hockeyapp_expiry_info_title = 2131099724;
			
			// aapt resource value: 0x7f06004d
			public const int hockeyapp_feedback_attach_file = 2131099725;
			
			// aapt resource value: 0x7f06004e
			public const int hockeyapp_feedback_attach_picture = 2131099726;
			
			// aapt resource value: 0x7f06004f
			public const int hockeyapp_feedback_attachment_button_text = 2131099727;
			
			// aapt resource value: 0x7f060050
			public const int hockeyapp_feedback_attachment_error = 2131099728;
			
			// aapt resource value: 0x7f060051
			public const int hockeyapp_feedback_attachment_loading = 2131099729;
			
			// aapt resource value: 0x7f060052
			public const int hockeyapp_feedback_email_hint = 2131099730;
			
			// aapt resource value: 0x7f060053
			public const int hockeyapp_feedback_failed_text = 2131099731;
			
			// aapt resource value: 0x7f060054
			public const int hockeyapp_feedback_failed_title = 2131099732;
			
			// aapt resource value: 0x7f060055
			public const int hockeyapp_feedback_fetching_feedback_text = 2131099733;
			
			// aapt resource value: 0x7f060056
			public const int hockeyapp_feedback_generic_error = 2131099734;
			
			// aapt resource value: 0x7f060057
			public const int hockeyapp_feedback_last_updated_text = 2131099735;
			
			// aapt resource value: 0x7f060058
			public const int hockeyapp_feedback_max_attachments_allowed = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int hockeyapp_feedback_message_hint = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int hockeyapp_feedback_name_hint = 2131099738;
			
			// aapt resource value: 0x7f06005b
			public const int hockeyapp_feedback_refresh_button_text = 2131099739;
			
			// aapt resource value: 0x7f06005c
			public const int hockeyapp_feedback_response_button_text = 2131099740;
			
			// aapt resource value: 0x7f06005d
			public const int hockeyapp_feedback_select_file = 2131099741;
			
			// aapt resource value: 0x7f06005e
			public const int hockeyapp_feedback_select_picture = 2131099742;
			
			// aapt resource value: 0x7f06005f
			public const int hockeyapp_feedback_send_button_text = 2131099743;
			
			// aapt resource value: 0x7f060060
			public const int hockeyapp_feedback_send_generic_error = 2131099744;
			
			// aapt resource value: 0x7f060061
			public const int hockeyapp_feedback_send_network_error = 2131099745;
			
			// aapt resource value: 0x7f060062
			public const int hockeyapp_feedback_sending_feedback_text = 2131099746;
			
			// aapt resource value: 0x7f060063
			public const int hockeyapp_feedback_subject_hint = 2131099747;
			
			// aapt resource value: 0x7f060064
			public const int hockeyapp_feedback_title = 2131099748;
			
			// aapt resource value: 0x7f060065
			public const int hockeyapp_feedback_validate_email_empty = 2131099749;
			
			// aapt resource value: 0x7f060066
			public const int hockeyapp_feedback_validate_email_error = 2131099750;
			
			// aapt resource value: 0x7f060067
			public const int hockeyapp_feedback_validate_name_error = 2131099751;
			
			// aapt resource value: 0x7f060068
			public const int hockeyapp_feedback_validate_subject_error = 2131099752;
			
			// aapt resource value: 0x7f060069
			public const int hockeyapp_feedback_validate_text_error = 2131099753;
			
			// aapt resource value: 0x7f06006a
			public const int hockeyapp_login_email_hint = 2131099754;
			
			// aapt resource value: 0x7f06006b
			public const int hockeyapp_login_headline_text = 2131099755;
			
			// aapt resource value: 0x7f06006c
			public const int hockeyapp_login_headline_text_email_only = 2131099756;
			
			// aapt resource value: 0x7f06006d
			public const int hockeyapp_login_login_button_text = 2131099757;
			
			// aapt resource value: 0x7f06006e
			public const int hockeyapp_login_missing_credentials_toast = 2131099758;
			
			// aapt resource value: 0x7f06006f
			public const int hockeyapp_login_password_hint = 2131099759;
			
			// aapt resource value: 0x7f060070
			public const int hockeyapp_paint_dialog_message = 2131099760;
			
			// aapt resource value: 0x7f060071
			public const int hockeyapp_paint_dialog_negative_button = 2131099761;
			
			// aapt resource value: 0x7f060072
			public const int hockeyapp_paint_dialog_neutral_button = 2131099762;
			
			// aapt resource value: 0x7f060073
			public const int hockeyapp_paint_dialog_positive_button = 2131099763;
			
			// aapt resource value: 0x7f060074
			public const int hockeyapp_paint_indicator_toast = 2131099764;
			
			// aapt resource value: 0x7f060075
			public const int hockeyapp_paint_menu_clear = 2131099765;
			
			// aapt resource value: 0x7f060076
			public const int hockeyapp_paint_menu_save = 2131099766;
			
			// aapt resource value: 0x7f060077
			public const int hockeyapp_paint_menu_undo = 2131099767;
			
			// aapt resource value: 0x7f060078
			public const int hockeyapp_permission_dialog_negative_button = 2131099768;
			
			// aapt resource value: 0x7f060079
			public const int hockeyapp_permission_dialog_positive_button = 2131099769;
			
			// aapt resource value: 0x7f06007a
			public const int hockeyapp_permission_update_message = 2131099770;
			
			// aapt resource value: 0x7f06007b
			public const int hockeyapp_permission_update_title = 2131099771;
			
			// aapt resource value: 0x7f06007c
			public const int hockeyapp_update_button = 2131099772;
			
			// aapt resource value: 0x7f06007d
			public const int hockeyapp_update_dialog_message = 2131099773;
			
			// aapt resource value: 0x7f06007e
			public const int hockeyapp_update_dialog_negative_button = 2131099774;
			
			// aapt resource value: 0x7f06007f
			public const int hockeyapp_update_dialog_positive_button = 2131099775;
			
			// aapt resource value: 0x7f060080
			public const int hockeyapp_update_dialog_title = 2131099776;
			
			// aapt resource value: 0x7f060081
			public const int hockeyapp_update_mandatory_toast = 2131099777;
			
			// aapt resource value: 0x7f060082
			public const int hockeyapp_update_version_details_label = 2131099778;
			
			// aapt resource value: 0x7f0600bb
			public const int hostid_validation_regex_error = 2131099835;
			
			// aapt resource value: 0x7f0600ba
			public const int hostid_validation_required_error = 2131099834;
			
			// aapt resource value: 0x7f0600b6
			public const int hostname_validation_duplicate_error = 2131099830;
			
			// aapt resource value: 0x7f0600b5
			public const int hostname_validation_required_error = 2131099829;
			
			// aapt resource value: 0x7f060099
			public const int import_cancelled_toast = 2131099801;
			
			// aapt resource value: 0x7f06009e
			public const int import_error_gmail_permission_denied_toast = 2131099806;
			
			// aapt resource value: 0x7f06009c
			public const int import_error_hostname_missing_toast = 2131099804;
			
			// aapt resource value: 0x7f06009d
			public const int import_error_invalid_toast = 2131099805;
			
			// aapt resource value: 0x7f060098
			public const int import_loading = 2131099800;
			
			// aapt resource value: 0x7f06009b
			public const int import_success_ignored_toast = 2131099803;
			
			// aapt resource value: 0x7f06009a
			public const int import_success_toast = 2131099802;
			
			// aapt resource value: 0x7f060039
			public const int library_name = 2131099705;
			
			// aapt resource value: 0x7f0600b9
			public const int macaddress_validation_duplicate_error = 2131099833;
			
			// aapt resource value: 0x7f0600b8
			public const int macaddress_validation_regex_error = 2131099832;
			
			// aapt resource value: 0x7f0600b7
			public const int macaddress_validation_required_error = 2131099831;
			
			// aapt resource value: 0x7f06008d
			public const int nav_about = 2131099789;
			
			// aapt resource value: 0x7f06008b
			public const int nav_device_list = 2131099787;
			
			// aapt resource value: 0x7f06008c
			public const int nav_footer_about = 2131099788;
			
			// aapt resource value: 0x7f0600d2
			public const int not_available = 2131099858;
			
			// aapt resource value: 0x7f060086
			public const int permission_camera_no_permission = 2131099782;
			
			// aapt resource value: 0x7f060085
			public const int permission_camera_rationale_request = 2131099781;
			
			// aapt resource value: 0x7f060092
			public const int permission_storage_export_no_permission_message = 2131099794;
			
			// aapt resource value: 0x7f060091
			public const int permission_storage_export_no_permission_title = 2131099793;
			
			// aapt resource value: 0x7f060090
			public const int permission_storage_export_rationale_request = 2131099792;
			
			// aapt resource value: 0x7f060095
			public const int permission_storage_import_no_permission_message = 2131099797;
			
			// aapt resource value: 0x7f060094
			public const int permission_storage_import_no_permission_title = 2131099796;
			
			// aapt resource value: 0x7f060093
			public const int permission_storage_import_rationale_request = 2131099795;
			
			// aapt resource value: 0x7f0600cf
			public const int save_command = 2131099855;
			
			// aapt resource value: 0x7f060032
			public const int status_bar_notification_info_overflow = 2131099698;
			
			// aapt resource value: 0x7f0600cd
			public const int update_button = 2131099853;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
