/*
 * Mirrors Android platform drawable resource ids as members of a nested enum inside a static
 * class, pairing each lowercase name with the int value of the android.R.drawable field named in
 * the comment below it. Casting a member to int gives that id, and Enum.ToString gives the bare
 * name. The class holds nothing else, so there is no state and no call order to keep. An int cast
 * to drawable that matches no member is still allowed by the language, but Enum.IsDefined returns
 * false for it.
 */
using System.CodeDom;
using System.Runtime.CompilerServices;

namespace ObveZa.Android
{
    /// <summary>
    /// Container for constant values found in the application's R.java file.
    /// </summary>
    public static class R {
        /// <summary>
        /// Wraps up the drawable ids of the root android.R class.
        /// </summary>
        public enum drawable {

            /// <summary>
            /// Members are listed by name, not by value, so declaration order says nothing about
            /// the ids. For example, button_onoff_indicator_off is 0x0108000e while the next
            /// member, button_onoff_indicator_on, is 0x0108000d, and bottom_bar jumps to 0x0108009a
            /// between 0x01080003 and 0x01080004. Every member has an explicit value, and that
            /// matters when adding one: a member appended after zoom_plate without a value would
            /// take 0x01080097 + 1 = 0x01080098, the same value as screen_background_dark. With two
            /// names on one value, ToString may return either name.
            /// </summary>
            alert_dark_frame = 0x01080000,
            // android.R.drawable.alert_dark_frame

            alert_light_frame = 0x01080001,
            // android.R.drawable.alert_light_frame

            arrow_down_float = 0x01080002,
            // android.R.drawable.arrow_down_float

            arrow_up_float = 0x01080003,
            // android.R.drawable.arrow_up_float

            bottom_bar = 0x0108009a,
            // android.R.drawable.bottom_bar

            btn_default = 0x01080004,
            // android.R.drawable.btn_default

            btn_default_small = 0x01080005,
            // android.R.drawable.btn_default_small

            btn_dialog = 0x01080017,
            // android.R.drawable.btn_dialog

            btn_dropdown = 0x01080006,
            // android.R.drawable.btn_dropdown

            btn_minus = 0x01080007,
            // android.R.drawable.btn_minus

            btn_plus = 0x01080008,
            // android.R.drawable.btn_plus

            btn_radio = 0x01080009,
            // android.R.drawable.btn_radio

            btn_star = 0x0108000a,
            // android.R.drawable.btn_star

            btn_star_big_off = 0x0108000b,
            // android.R.drawable.btn_star_big_off

            btn_star_big_on = 0x0108000c,
            // android.R.drawable.btn_star_big_on

            button_onoff_indicator_off = 0x0108000e,
            // android.R.drawable.button_onoff_indicator_off

            button_onoff_indicator_on = 0x0108000d,
            // android.R.drawable.button_onoff_indicator_on

            checkbox_off_background = 0x0108000f,
            // android.R.drawable.checkbox_off_background

            checkbox_on_background = 0x01080010,
            // android.R.drawable.checkbox_on_background

            dark_header = 0x010800a5,
            // android.R.drawable.dark_header

            dialog_frame = 0x01080011,
            // android.R.drawable.dialog_frame

            dialog_holo_dark_frame = 0x010800b2,
            // android.R.drawable.dialog_holo_dark_frame

            dialog_holo_light_frame = 0x010800b3,
            // android.R.drawable.dialog_holo_light_frame

            divider_horizontal_bright = 0x01080012,
            // android.R.drawable.divider_horizontal_bright

            divider_horizontal_dark = 0x01080014,
            // android.R.drawable.divider_horizontal_dark

            divider_horizontal_dim_dark = 0x01080015,
            // android.R.drawable.divider_horizontal_dim_dark

            divider_horizontal_textfield = 0x01080013,
            // android.R.drawable.divider_horizontal_textfield

            edit_text = 0x01080016,
            // android.R.drawable.edit_text

            editbox_background = 0x01080018,
            // android.R.drawable.editbox_background

            editbox_background_normal = 0x01080019,
            // android.R.drawable.editbox_background_normal

            editbox_dropdown_dark_frame = 0x0108001a,
            // android.R.drawable.editbox_dropdown_dark_frame

            editbox_dropdown_light_frame = 0x0108001b,
            // android.R.drawable.editbox_dropdown_light_frame

            gallery_thumb = 0x0108001c,
            // android.R.drawable.gallery_thumb

            ic_btn_speak_now = 0x010800a4,
            // android.R.drawable.ic_btn_speak_now

            ic_delete = 0x0108001d,
            // android.R.drawable.ic_delete

            ic_dialog_alert = 0x01080027,
            // android.R.drawable.ic_dialog_alert

            ic_dialog_dialer = 0x01080028,
            // android.R.drawable.ic_dialog_dialer

            ic_dialog_email = 0x01080029,
            // android.R.drawable.ic_dialog_email

            ic_dialog_info = 0x0108009b,
            // android.R.drawable.ic_dialog_info

            ic_dialog_map = 0x0108002a,
            // android.R.drawable.ic_dialog_map

            ic_input_add = 0x0108002b,
            // android.R.drawable.ic_input_add

            ic_input_delete = 0x0108002c,
            // android.R.drawable.ic_input_delete

            ic_input_get = 0x0108002d,
            // android.R.drawable.ic_input_get

            ic_lock_idle_alarm = 0x0108002e,
            // android.R.drawable.ic_lock_idle_alarm

            ic_lock_idle_charging = 0x0108001e,
            // android.R.drawable.ic_lock_idle_charging

            ic_lock_idle_lock = 0x0108001f,
            // android.R.drawable.ic_lock_idle_lock

            ic_lock_idle_low_battery = 0x01080020,
            // android.R.drawable.ic_lock_idle_low_battery

            ic_lock_lock = 0x0108002f,
            // android.R.drawable.ic_lock_lock

            ic_lock_power_off = 0x01080030,
            // android.R.drawable.ic_lock_power_off

            ic_lock_silent_mode = 0x01080031,
            // android.R.drawable.ic_lock_silent_mode

            ic_lock_silent_mode_off = 0x01080032,
            // android.R.drawable.ic_lock_silent_mode_off

            ic_media_ff = 0x01080021,
            // android.R.drawable.ic_media_ff

            ic_media_next = 0x01080022,
            // android.R.drawable.ic_media_next

            ic_media_pause = 0x01080023,
            // android.R.drawable.ic_media_pause

            ic_media_play = 0x01080024,
            // android.R.drawable.ic_media_play

            ic_media_previous = 0x01080025,
            // android.R.drawable.ic_media_previous

            ic_media_rew = 0x01080026,
            // android.R.drawable.ic_media_rew

            ic_menu_add = 0x01080033,
            // android.R.drawable.ic_menu_add

            ic_menu_agenda = 0x01080034,
            // android.R.drawable.ic_menu_agenda

            ic_menu_always_landscape_portrait = 0x01080035,
            // android.R.drawable.ic_menu_always_landscape_portrait

            ic_menu_call = 0x01080036,
            // android.R.drawable.ic_menu_call

            ic_menu_camera = 0x01080037,
            // android.R.drawable.ic_menu_camera

            ic_menu_close_clear_cancel = 0x01080038,
            // android.R.drawable.ic_menu_close_clear_cancel

            ic_menu_compass = 0x01080039,
            // android.R.drawable.ic_menu_compass

            ic_menu_crop = 0x0108003a,
            // android.R.drawable.ic_menu_crop

            ic_menu_day = 0x0108003b,
            // android.R.drawable.ic_menu_day

            ic_menu_delete = 0x0108003c,
            // android.R.drawable.ic_menu_delete

            ic_menu_directions = 0x0108003d,
            // android.R.drawable.ic_menu_directions

            ic_menu_edit = 0x0108003e,
            // android.R.drawable.ic_menu_edit

            ic_menu_gallery = 0x0108003f,
            // android.R.drawable.ic_menu_gallery

            ic_menu_help = 0x01080040,
            // android.R.drawable.ic_menu_help

            ic_menu_info_details = 0x01080041,
            // android.R.drawable.ic_menu_info_details

            ic_menu_manage = 0x01080042,
            // android.R.drawable.ic_menu_manage

            ic_menu_mapmode = 0x01080043,
            // android.R.drawable.ic_menu_mapmode

            ic_menu_month = 0x01080044,
            // android.R.drawable.ic_menu_month

            ic_menu_more = 0x01080045,
            // android.R.drawable.ic_menu_more

            ic_menu_my_calendar = 0x01080046,
            // android.R.drawable.ic_menu_my_calendar

            ic_menu_mylocation = 0x01080047,
            // android.R.drawable.ic_menu_mylocation

            ic_menu_myplaces = 0x01080048,
            // android.R.drawable.ic_menu_myplaces

            ic_menu_preferences = 0x01080049,
            // android.R.drawable.ic_menu_preferences

            ic_menu_recent_history = 0x0108004a,
            // android.R.drawable.ic_menu_recent_history

            ic_menu_report_image = 0x0108004b,
            // android.R.drawable.ic_menu_report_image

            ic_menu_revert = 0x0108004c,
            // android.R.drawable.ic_menu_revert

            ic_menu_rotate = 0x0108004d,
            // android.R.drawable.ic_menu_rotate

            ic_menu_save = 0x0108004e,
            // android.R.drawable.ic_menu_save

            ic_menu_search = 0x0108004f,
            // android.R.drawable.ic_menu_search

            ic_menu_send = 0x01080050,
            // android.R.drawable.ic_menu_send

            ic_menu_set_as = 0x01080051,
            // android.R.drawable.ic_menu_set_as

            ic_menu_share = 0x01080052,
            // android.R.drawable.ic_menu_share

            ic_menu_slideshow = 0x01080053,
            // android.R.drawable.ic_menu_slideshow

            ic_menu_sort_alphabetically = 0x0108009c,
            // android.R.drawable.ic_menu_sort_alphabetically

            ic_menu_sort_by_size = 0x0108009d,
            // android.R.drawable.ic_menu_sort_by_size

            ic_menu_today = 0x01080054,
            // android.R.drawable.ic_menu_today

            ic_menu_upload = 0x01080055,
            // android.R.drawable.ic_menu_upload

            ic_menu_upload_you_tube = 0x01080056,
            // android.R.drawable.ic_menu_upload_you_tube

            ic_menu_view = 0x01080057,
            // android.R.drawable.ic_menu_view

            ic_menu_week = 0x01080058,
            // android.R.drawable.ic_menu_week

            ic_menu_zoom = 0x01080059,
            // android.R.drawable.ic_menu_zoom

            ic_notification_clear_all = 0x0108005a,
            // android.R.drawable.ic_notification_clear_all

            ic_notification_overlay = 0x0108005b,
            // android.R.drawable.ic_notification_overlay

            ic_partial_secure = 0x0108005c,
            // android.R.drawable.ic_partial_secure

            ic_popup_disk_full = 0x0108005d,
            // android.R.drawable.ic_popup_disk_full

            ic_popup_reminder = 0x0108005e,
            // android.R.drawable.ic_popup_reminder

            ic_popup_sync = 0x0108005f,
            // android.R.drawable.ic_popup_sync

            ic_search_category_default = 0x01080060,
            // android.R.drawable.ic_search_category_default

            ic_secure = 0x01080061,
            // android.R.drawable.ic_secure

            list_selector_background = 0x01080062,
            // android.R.drawable.list_selector_background

            menu_frame = 0x01080063,
            // android.R.drawable.menu_frame

            menu_full_frame = 0x01080064,
            // android.R.drawable.menu_full_frame

            menuitem_background = 0x01080065,
            // android.R.drawable.menuitem_background

            picture_frame = 0x01080066,
            // android.R.drawable.picture_frame

            presence_audio_away = 0x010800af,
            // android.R.drawable.presence_audio_away

            presence_audio_busy = 0x010800b0,
            // android.R.drawable.presence_audio_busy

            presence_audio_online = 0x010800b1,
            // android.R.drawable.presence_audio_online

            presence_away = 0x01080067,
            // android.R.drawable.presence_away

            presence_busy = 0x01080068,
            // android.R.drawable.presence_busy

            presence_invisible = 0x01080069,
            // android.R.drawable.presence_invisible

            presence_offline = 0x0108006a,
            // android.R.drawable.presence_offline

            presence_online = 0x0108006b,
            // android.R.drawable.presence_online

            presence_video_away = 0x010800ac,
            // android.R.drawable.presence_video_away

            presence_video_busy = 0x010800ad,
            // android.R.drawable.presence_video_busy

            presence_video_online = 0x010800ae,
            // android.R.drawable.presence_video_online

            progress_horizontal = 0x0108006c,
            // android.R.drawable.progress_horizontal

            progress_indeterminate_horizontal = 0x0108006d,
            // android.R.drawable.progress_indeterminate_horizontal

            radiobutton_off_background = 0x0108006e,
            // android.R.drawable.radiobutton_off_background

            radiobutton_on_background = 0x0108006f,
            // android.R.drawable.radiobutton_on_background

            screen_background_dark = 0x01080098,
            // android.R.drawable.screen_background_dark

            screen_background_dark_transparent = 0x010800a9,
            // android.R.drawable.screen_background_dark_transparent

            screen_background_light = 0x01080099,
            // android.R.drawable.screen_background_light

            screen_background_light_transparent = 0x010800aa,
            // android.R.drawable.screen_background_light_transparent

            spinner_background = 0x01080070,
            // android.R.drawable.spinner_background

            spinner_dropdown_background = 0x01080071,
            // android.R.drawable.spinner_dropdown_background

            star_big_off = 0x01080073,
            // android.R.drawable.star_big_off

            star_big_on = 0x01080072,
            // android.R.drawable.star_big_on

            star_off = 0x01080075,
            // android.R.drawable.star_off

            star_on = 0x01080074,
            // android.R.drawable.star_on

            stat_notify_call_mute = 0x01080076,
            // android.R.drawable.stat_notify_call_mute

            stat_notify_chat = 0x01080077,
            // android.R.drawable.stat_notify_chat

            stat_notify_error = 0x01080078,
            // android.R.drawable.stat_notify_error

            stat_notify_missed_call = 0x0108007f,
            // android.R.drawable.stat_notify_missed_call

            stat_notify_more = 0x01080079,
            // android.R.drawable.stat_notify_more

            stat_notify_sdcard = 0x0108007a,
            // android.R.drawable.stat_notify_sdcard

            stat_notify_sdcard_prepare = 0x010800ab,
            // android.R.drawable.stat_notify_sdcard_prepare

            stat_notify_sdcard_usb = 0x0108007b,
            // android.R.drawable.stat_notify_sdcard_usb

            stat_notify_sync = 0x0108007c,
            // android.R.drawable.stat_notify_sync

            stat_notify_sync_noanim = 0x0108007d,
            // android.R.drawable.stat_notify_sync_noanim

            stat_notify_voicemail = 0x0108007e,
            // android.R.drawable.stat_notify_voicemail

            stat_sys_data_bluetooth = 0x01080080,
            // android.R.drawable.stat_sys_data_bluetooth

            stat_sys_download = 0x01080081,
            // android.R.drawable.stat_sys_download

            stat_sys_download_done = 0x01080082,
            // android.R.drawable.stat_sys_download_done

            stat_sys_headset = 0x01080083,
            // android.R.drawable.stat_sys_headset

            stat_sys_phone_call = 0x01080084,
            // android.R.drawable.stat_sys_phone_call

            stat_sys_phone_call_forward = 0x01080085,
            // android.R.drawable.stat_sys_phone_call_forward

            stat_sys_phone_call_on_hold = 0x01080086,
            // android.R.drawable.stat_sys_phone_call_on_hold

            stat_sys_speakerphone = 0x01080087,
            // android.R.drawable.stat_sys_speakerphone

            stat_sys_upload = 0x01080088,
            // android.R.drawable.stat_sys_upload

            stat_sys_upload_done = 0x01080089,
            // android.R.drawable.stat_sys_upload_done

            stat_sys_vp_phone_call = 0x010800a7,
            // android.R.drawable.stat_sys_vp_phone_call

            stat_sys_vp_phone_call_on_hold = 0x010800a8,
            // android.R.drawable.stat_sys_vp_phone_call_on_hold

            stat_sys_warning = 0x0108008a,
            // android.R.drawable.stat_sys_warning

            status_bar_item_app_background = 0x0108008b,
            // android.R.drawable.status_bar_item_app_background

            status_bar_item_background = 0x0108008c,
            // android.R.drawable.status_bar_item_background

            sym_action_call = 0x0108008d,
            // android.R.drawable.sym_action_call

            sym_action_chat = 0x0108008e,
            // android.R.drawable.sym_action_chat

            sym_action_email = 0x0108008f,
            // android.R.drawable.sym_action_email

            sym_call_incoming = 0x01080090,
            // android.R.drawable.sym_call_incoming

            sym_call_missed = 0x01080091,
            // android.R.drawable.sym_call_missed

            sym_call_outgoing = 0x01080092,
            // android.R.drawable.sym_call_outgoing

            sym_contact_card = 0x01080094,
            // android.R.drawable.sym_contact_card

            sym_def_app_icon = 0x01080093,
            // android.R.drawable.sym_def_app_icon

            title_bar = 0x01080095,
            // android.R.drawable.title_bar

            title_bar_tall = 0x010800a6,
            // android.R.drawable.title_bar_tall

            toast_frame = 0x01080096,
            // android.R.drawable.toast_frame

            zoom_plate = 0x01080097,
            // android.R.drawable.zoom_plate
        }
    }
}
