/*
 * Returns every image the program names as a newly built transparent Bitmap from one small
 * factory. No property has a backing field or cache, so there is no shared state and no
 * initialisation order. Each caller owns the object it receives and is responsible for disposing
 * it.
 */
namespace IxriLia.Properties
{
    /// <summary>
    /// The images the program names. The original pictures are not part of the code base, so each
    /// one is a blank (transparent) placeholder of the size its use implies: 16x16 for menu, button
    /// and toolbar images, 10x10 for the status dots, 60x60 for the DOM layout pictures, and a strip
    /// of twelve 60x60 frames for loading_60x60. Like the generated ResourceManager wrapper, every
    /// read returns a new Bitmap.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// A Bitmap built from width and height alone uses 32-bit ARGB with every pixel zero, so
        /// the whole image is transparent. All sizes passed here are positive constants, which the
        /// Bitmap constructor requires.
        /// </summary>
        private static System.Drawing.Bitmap Blank(int width, int height)
        {
            return new System.Drawing.Bitmap(width, height);
        }

        /// <summary>
        /// Each read calls Blank again, so two reads of one property return two distinct objects
        /// that are unequal by reference. Each 16x16 read allocates 16 * 16 * 4 = 1024 bytes of
        /// pixel data.
        /// </summary>
        internal static System.Drawing.Bitmap add_order_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap add_stop_order_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap bar_icon_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap block_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap br_down_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap br_end_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap br_left_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap br_right_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap br_start_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap br_up_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap button_add_16 => Blank(16, 16);
        /// <summary>
        /// The 10x10 dots are built the same way as the 16x16 images, with 10 * 10 * 4 = 400 bytes
        /// of pixels each. Only the size differs.
        /// </summary>
        internal static System.Drawing.Bitmap button_blank_blue_10 => Blank(10, 10);
        internal static System.Drawing.Bitmap button_blank_gray_10 => Blank(10, 10);
        internal static System.Drawing.Bitmap button_blank_green_10 => Blank(10, 10);
        internal static System.Drawing.Bitmap button_blank_red_10 => Blank(10, 10);
        internal static System.Drawing.Bitmap button_close_16 => Blank(16, 16);
        /// <summary>
        /// This 10x10 entry matches its suffix, unlike the 16x16 images around it.
        /// </summary>
        internal static System.Drawing.Bitmap button_delete_10 => Blank(10, 10);
        internal static System.Drawing.Bitmap button_help_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap button_info_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap button_settings_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap button_turn_off_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap button_turn_on_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap buy_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap buy_close_16 => Blank(16, 16);
        /// <summary>
        /// Names without a size suffix, such as these markers, still return 16x16 images.
        /// </summary>
        internal static System.Drawing.Bitmap buy_marker => Blank(16, 16);
        internal static System.Drawing.Bitmap buy_marker_2 => Blank(16, 16);
        internal static System.Drawing.Bitmap buy_market_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap candle_icon_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_cross_gridlevel_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_cross_level_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_curve_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_label_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_label_add_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_level_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_line2_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_line_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_line_add_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_line_cross_2_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_trades_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap chart_volume_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap clipboard_sign => Blank(16, 16);
        internal static System.Drawing.Bitmap clock_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap close_all_red_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap close_gray_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap collapse_all_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap color_swatch_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap copy_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap crosshair => Blank(16, 16);
        internal static System.Drawing.Bitmap d1_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap document2_add => Blank(16, 16);
        internal static System.Drawing.Bitmap document2_delete => Blank(16, 16);
        internal static System.Drawing.Bitmap document_excel_csv => Blank(16, 16);
        internal static System.Drawing.Bitmap dom_icon => Blank(16, 16);
        /// <summary>
        /// The two layout pictures are 60x60, the same size as one frame of the loading strip, and
        /// each read allocates 60 * 60 * 4 = 14400 bytes.
        /// </summary>
        internal static System.Drawing.Bitmap DOM_type_1 => Blank(60, 60);
        internal static System.Drawing.Bitmap DOM_type_2 => Blank(60, 60);
        internal static System.Drawing.Bitmap down_icon_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap down_icon_blue_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap down_icon_stop_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap edit_algo_orders_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap edit_color_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap edit_stop_order_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap empty_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap error_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap expand_all_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap export => Blank(16, 16);
        internal static System.Drawing.Bitmap fa_edit_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap fa_folder_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap fa_folder_plus_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap fa_folder_times_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap folder_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap front_buy => Blank(16, 16);
        internal static System.Drawing.Bitmap front_sell => Blank(16, 16);
        internal static System.Drawing.Bitmap funnel_pencil => Blank(16, 16);
        internal static System.Drawing.Bitmap grid_levels_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap grid_levels_add_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap h1_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap h2_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap h4_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap import => Blank(16, 16);
        internal static System.Drawing.Bitmap info_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap keyboard_key => Blank(16, 16);
        internal static System.Drawing.Bitmap kill_algo_orders_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap kill_all_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap kill_all_orders_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap kill_stop_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap license_key_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap line_icon_16 => Blank(16, 16);
        /// <summary>
        /// Twelve 60-pixel frames side by side give 12 * 60 = 720 by 60 pixels. Frame i starts at x
        /// = 60 * i, so frame 3 covers x 180 to 239. Each read allocates 720 * 60 * 4 = 172800
        /// bytes, the largest image here.
        /// </summary>
        internal static System.Drawing.Bitmap loading_60x60 => Blank(720, 60);
        internal static System.Drawing.Bitmap m10_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap m15_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap m1_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap m30_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap m5_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap my_documents_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap off_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap on_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap pencil_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap picture_save_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap plus_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap preview_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap print_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap refresh_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap reverse_green_red_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap save_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap sell_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap sell_close_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap sell_marker => Blank(16, 16);
        internal static System.Drawing.Bitmap sell_marker_2 => Blank(16, 16);
        internal static System.Drawing.Bitmap sell_market_16 => Blank(16, 16);
        /// <summary>
        /// All eight bookmark entries return the same blank 16x16 image, so the colour exists only
        /// in the property name.
        /// </summary>
        internal static System.Drawing.Bitmap tab_bookmark_blue => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_cyan => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_empty => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_green => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_pink => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_purple => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_red => Blank(16, 16);
        internal static System.Drawing.Bitmap tab_bookmark_yellow => Blank(16, 16);
        internal static System.Drawing.Bitmap take_spread_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap text_bold_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap text_x_generic => Blank(16, 16);
        internal static System.Drawing.Bitmap tick_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap undo_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap up_icon_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap up_icon_blue_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap up_icon_stop_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap warning_16 => Blank(16, 16);
        internal static System.Drawing.Bitmap zoom_all => Blank(16, 16);
        internal static System.Drawing.Bitmap zoom_in => Blank(16, 16);
        /// <summary>
        /// Every property is static and read-only. Adding an image means adding one line that calls
        /// Blank with the size its use needs.
        /// </summary>
        internal static System.Drawing.Bitmap zoom_out => Blank(16, 16);
    }
}
