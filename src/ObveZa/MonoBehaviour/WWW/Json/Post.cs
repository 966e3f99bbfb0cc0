/*
 * Collects, as string constants, the parameter names used as keys in POST form requests, along
 * with one value, AppVer, that is not a key. Being const, each value is copied into the calling
 * code at compile time, so a changed string takes effect only after those callers are rebuilt.
 */
using System;

namespace ObveZa.MonoBehaviour.WWW.Json
{
    /// <summary>
    /// Container of POST form ID strings.
    /// </summary>
    public static class Post
    {
        /// <summary>
        /// POSTメッセージのパラメータ。
        /// Identifies the param name for device identifier. 
        /// </summary>
        public const String DeviceID = "device_id";
        public const String CountryCode = "country_code";
        public const String UserName = "user_name";
        public const String UserValue01 = "user_value01";
        public const String Period = "period";
        public const String SortType = "sort_type";
        public const String TotalPlaytime = "total_playtime";
        /// <summary>
        /// The identifiers drop the leading zero but the key strings keep it, so UserState1 gives
        /// user_state01 and UserState5 gives user_state05.
        /// </summary>
        public const String UserState1 = "user_state01";
        public const String UserState2 = "user_state02";
        public const String UserState3 = "user_state03";
        public const String UserState4 = "user_state04";
        public const String UserState5 = "user_state05";
        public const String ActionCategory = "action_category";
        public const String ActionState01 = "action_state01";
        public const String ActionState02 = "action_state02";
        public const String ActionState03 = "action_state03";
        public const String DispType = "disp_type";
        public const String AppVerStr = "app_ver";
        /// <summary>
        /// AppVer holds the literal 5 rather than a key name; AppVerStr holds the key string
        /// app_ver.
        /// </summary>
        public const String AppVer = "5";
        public const String ItemCategory = "item_category";
        public const String ItemRank = "item_rank";
        public const String ItemBefore = "item_before";
        public const String ItemAfter = "item_after";
        public const String CompleteStatus = "complete_status";
        public const String PruductId = "pruduct_id";
        public const String CashValue = "cash_value";
        public const String OrderNumber = "order_number";
        public const String Id = "id";
        public const String ItemId = "item_id";
        public const String CoinType = "coin_type";
        public const String CoinUsage = "coin_usage";
        public const String CoinBefore = "coin_before";
        public const String CoinAfter = "coin_after";
    }
}
