using System;

namespace ObveZa.MonoBehaviour.WWW.Json
{
    /// <summary>
    /// Container of URL string endpoints.
    /// </summary>
    public static class URL
    {
        /// <summary>
        /// REST本体のURL。
        /// </summary>
        public const String Main = "http://203.0.113.10:8080/dragonlifeweb/rest";
        /// <summary>
        /// ユーザステータスを更新する。
        /// Update user status name of user.
        /// </summary>
        public const String UpdateUserStatus = "http://203.0.113.10:8080/dragonlifeweb/rest/user/updateUserStatus";
        /// <summary>
        /// バトルランキング用 ユーザスコアを格納する。
        /// battle/insertUserScore
        /// </summary>
        public const String InsertUserScore = "http://203.0.113.10:8080/dragonlifeweb/rest/battle/insertUserScore";
        /// <summary>
        /// バトルランキング用 ユーザランキングを取得する。
        /// battle/loadRankingList
        /// </summary>
        public const String LoadRankingList = "http://203.0.113.10:8080/dragonlifeweb/rest/battle/loadRankingList";
        /// <summary>
        /// ユーザログイン情報を格納する。
        /// history/insertUserLogin
        /// </summary>
        public const String InsertUserLogin = "http://203.0.113.10:8080/dragonlifeweb/rest/history/insertUserLogin";
        /// <summary>
        /// ユーザ行動情報を格納する。
        /// history/insertUserAction
        /// </summary>
        public const String InsertUserAction = "http://203.0.113.10:8080/dragonlifeweb/rest/history/insertUserAction";
        /// <summary>
        /// ユーザ広告表示ステータスを更新する。
        /// user/loadAdStatus
        /// </summary>
        public const String LoadAdStatus = "http://203.0.113.10:8080/dragonlifeweb/rest/user/loadAdStatus";
        /// <summary>
        /// ユーザ広告表示ステータスをIdで検索する。
        /// user/loadAdStatusById
        /// </summary>
        public const String LoadAdStatusById = "http://203.0.113.10:8080/dragonlifeweb/rest/user/loadAdStatusById";
        /// <summary>
        /// ユーザ特典フラグを更新する。
        /// user/loadIncentiveFlgResource
        /// </summary>
        public const String LoadIncentiveFlgResource = "http://203.0.113.10:8080/dragonlifeweb/rest/user/loadIncentiveFlgResource";
        /// <summary>
        /// ユーザのデバイスIdを発行する。
        /// Request for POST generation of user device id.
        /// user/checkUtil
        /// </summary>
        public const String UtilFlags = "http://203.0.113.10:8080/dragonlifeweb/rest/user/checkUtil";
        /// <summary>
        /// ユーザ購入情報を格納する。
        /// history/insertUserPurchase
        /// </summary>
        public const String InsertUserPurchase = "http://203.0.113.10:8080/dragonlifeweb/rest/history/insertUserPurchase";
        /// <summary>
        /// ユーザ所有アイテム情報を格納する。
        /// history/insertUserItems
        /// </summary>
        public const String InsertUserItems = "http://203.0.113.10:8080/dragonlifeweb/rest/history/insertUserItems";
    }
}
