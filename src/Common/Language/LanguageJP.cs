/*
 * Holds the game's Japanese interface text as public static string fields, grouped under section
 * banners for common dialogs, presents and shop, menu, scenario, gacha, name and password entry,
 * item use, ranking, server messages, events and web view titles. The class has no logic of its
 * own. A value that contains {0}, {1} or {2} is a composite format template, and whoever displays
 * it supplies the arguments. Many values also carry rich-text tags such as <color> and <size> and
 * \n line breaks, so the final look depends on a text component that interprets those tags. The
 * fields are static and writable, so they act as process-wide shared state.
 */
using System;

namespace Game.Common.Language
{
    /// <summary>
    /// Every member is a static field, so an instance of this class carries nothing and reads go
    /// through the type name. The fields are plain static fields rather than const. Their values
    /// are therefore read at run time and are not copied into other assemblies at compile time, and
    /// an assignment anywhere replaces the text for every later reader.
    /// </summary>
    public class LanguageJP
    {
//-----------------------Common-------------------------------

	    public static string VERSION_TEXT = "Version {0}";
	    public static string OK_BTN = "OK";
	    /// <summary>
	    /// The displayed label means select rather than yes, and the NO_BTN label means cancel, so
	    /// the field names describe the button's role and not its wording.
	    /// </summary>
	    public static string YES_BTN = "選択";
	    public static string NO_BTN = "キャンセル";
        public static string CLOSE_BTN = "閉じる";

        public static string ITEM_BTN = "使用する";
        public static string SPREAD = "拡張アイテムを使用";
        public static string ARRANGE = "アルバムを整理する";
        public static string ITEM_BUY = "拡張アイテムを購入";
        public static string SAVE = "保存する";
        public static string SAVE_FAILURE = "保存失敗しました。";
        public static string CONFIRM = "確認";

        public static string SHOP = "ジョップへ";
        public static string VIEW = "見る";
        public static string READ = "読む";
        public static string LISITEN = "聴く";

        public static string JACKET_BUY = "購入する";
        public static string BUY_CONFIRM = "ジャケカスタムへ";
        public static string SAVE_COMPLETE = "保存しました。";
        public static string GOTOSHOP = "ショップへ";

        public static string ITEM_OWNTEXT = "所持数";

        public static string RESUME = "再開する";
        public static string OPTION = "オプション";
        public static string HISTORY = "シナリオ履歴";
        public static string BACK = "終了知れアルバム一覧へ";

        public static string MY_PAGE = "MY ページへ";
        public static string EVENT_MY_PAGE = "イベントトップへ";
        public static string PROFILE = "キャラクタープロフィール";

        public static string JACKET_CONFIRM_DLG_TITLE = "ジャケットをアルバムに保存";
        public static string BUY_DLG_TITLE = "購入確認";
        public static string DELETE_CONFIRM_DLG_TITLE = "ジャッケット削除";
        public static string PURCHASE_CONFIRM_DLG_TITLE = "アイテム使用確認";
        public static string ALBUM_DETAIL_CONFIRM_DLG_TITLE = "黒崎さとし";
        public static string BUY_COMPLETE_TITLE = "購入完了";
        public static string ALBUM_DLG_CONTENT = "このシナリオを読みますか？";
        public static string JACKET_SAVE_COMPLETE_TITLE = "ジャケットをアルバムに保存";
        /// <summary>
        /// Takes two arguments. {0} is drawn in white and a slash plus {1} in dark grey, so 3 and
        /// 10 render as a white 3 followed by a grey /10. The _MAX field below differs only in
        /// drawing {0} in yellow, so the caller chooses the colour by choosing the field.
        /// </summary>
        public static string ALBUM_DETAIL_JACKET_PAGE_SPANNUM_LIMIT = "<color=#FFFFFF>{0}</color><color=#323232>/{1}</color>";
        public static string ALBUM_DETAIL_JACKET_PAGE_SPANNUM_MAX = "<color=#FFFF00>{0}</color><color=#323232>/{1}</color>";

        public static string JACKET_CONFIRM_DLG_DESC = "ジャケットの保存枠がいっぱいです.\n アルバム内を整理するか\n保存枠の拡張をおこなってください。";
        /// <summary>
        /// Argument order matters: {0} comes before the particle と and {1} after it, so swapping
        /// the two arguments swaps the names in the sentence.
        /// </summary>
        public static string CHARACTER_SELECTED_DESC = "{0}と{1}を選択中\nこちらでよろしいですか？";
        public static string DELETE_CONFIRM_DLG = "こちらのジャケを削除してもよろしいですか？";
        public static string DELETE_CONFIRM_COMPLETE_DLG = "削除完了しました";
        public static string PURCHASE_CONFIRM_DLG = "保存枠をショップで購入しますか？";
        /// <summary>
        /// The size and color tags are nested and each one is closed. An edit that drops a closing
        /// tag can leak the size or colour into the rest of the text. The two EVENT_ texts below
        /// use the same markup and differ only in what the pink line says the item is needed for.
        /// </summary>
        public static string BUY_COMPLETE_DLG_DESC = "<size=28>購入完了しました</size>\n<size=24><color=#f549fc>チェックポイントを通過するには\nアイテム着用が必要です</color></size>";
        /// <summary>
        /// Unlike EVENT_END_CONFIRM_DLG, this version adds a blank line and a smaller note saying a
        /// scenario ticket will be used.
        /// </summary>
        public static string END_CONFIRM_DLG = "エンディングへ進みます\nよろしいですか？\n\n<size=24>シナリオチケットを使用します</size>";
        public static string EVENT_END_CONFIRM_DLG = "エンディングへ進みます\nよろしいですか？";
        public static string EVENT_BUY_COMPLETE_DLG_DESC = "<size=28>購入完了しました</size>\n<size=24><color=#f549fc>エンディングを読むには\nアイテム着用が必要です</color></size>";
        public static string EVENT_BUY_JACKET_CHECKPOINT = "<size=28>購入完了しました</size>\n<size=24><color=#f549fc>シークレットを読むには\nアイテム着用が必要です</color></size>";
        public static string CHARACTER_SAVE_TITLE = "変更保存完了";
        public static string CHARACTER_SAVE_CONTENT = "変更した内容を保存しますか？";
        public static string CHARACTER_SAVE_CONFIRM = "保存して終了";
        public static string CHARACTER_SAVE_CANCLE = "保存しないで終了";
        public static string JACKET_SELL_TITLE = "ジャケット詳細";
        public static string JACKET_SELL_COMPLETE_TITLE = "ジャケット売却完了"; 
        /// <summary>
        /// Example: 100 and 250 give "100⇒" followed by 250 in green. Only the second value is
        /// coloured.
        /// </summary>
        public static string JACKET_SELL_COMPLETE = "{0}⇒<color=#0ac700>{1}</color>";
        /// <summary>
        /// The unit エル follows {0} inside the pink size-28 span, so the caller passes a bare
        /// number: 300 becomes a pink "300エル" before the question.
        /// </summary>
        public static string JACKET_SELL_CONFIRM = "<size=28><color=#f42efc>{0}エル</color></size>で売却しますよろしいですか？";
        /// <summary>
        /// Example: 18 and 20 render as a yellow 18 followed by a white /20.
        /// </summary>
        public static string JACKET_PACKAGE_SPACE = "<color='#fffc00'>{0}</color><color='#ffffff'>/{1}</color>";
        /// <summary>
        /// Only {0} is wrapped in red, and "/{1}" takes the surrounding text colour.
        /// PRESENT_PACKAGEFULL_FULL_VALUE has the same shape with a differently written colour
        /// value.
        /// </summary>
        public static string ITEM_CHANGE = "<color='#ff0000'>{0}</color>/{1}";
        /// <summary>
        /// Ends in a full-width colon with no placeholder, so the usage figure must be appended
        /// after it. The same holds for PRESENT_PACKAGEFULL_DESTEXT and
        /// PRESENT_PACKAGEFULL_ALBUMSPACE_DESTEXT.
        /// </summary>
        public static string SAVE_STATUS = "ジャケット保存枠の使用状況：";
//---------------Common------------------------


//--------------Present-----------------------
        

        // present
        public static string LOGIN_BONUS = "ログインボーナス";
        public static string SHOP_AGE_CHECK_TITLE = "年齢確認";
        public static string SHOP_AGE_CHECK_CONTENT = "保護者の同意を得たうえで\nご購入をお願いいたします。";
        public static string SHOP_AGE_POPUP_DESC = "あなたの年齢（ねんれい）によって買える金額（きんがく）が決まっています。\n必ず正しい年齢を選択してください。";
        
        /// <summary>
        /// The three age labels pair in order with the three _DESC lines below. The yen caps in
        /// those lines are literal text, not placeholders, and nothing in this class enforces them,
        /// so changing a cap means editing the string itself.
        /// </summary>
        public static string SHOP_AGE16_LIMIT = "16歳未満";
        public static string SHOP_AGE16_19_LIMITE = "16歳～19歳";
        public static string SHOP_AGE20_GREATER = "20歳以上";

        public static string SHOP_AGE16_LIMITE_DESC = "(1ヶ月　5,000円まで)";
        public static string SHOP_AGE16_19_LIMITE_DESC = "(1ヶ月　20,000円まで)";
        public static string SHOP_AGE20_GREATE_DESC = "(無制限)";

        public static string SHOP_COIN_OVER_TITLE = "限度額超過";
        public static string SHOP_COIN_OVER_CONTENT = "1ヶ月の上限金額を超えるため、\n購入することはできません";
        
        /// <summary>
        /// {0} sits on the first line and the word for "exclusive" on the next, because of the \n
        /// between them.
        /// </summary>
        public static string SHOP_PERSONBUY_PRIVATETEXT = "{0}\n専用";
        public static string SHOP_MONEY_MONEY = "エル";
        public static string SHOP_MONEY_COIN = "コイン";
        /// <summary>
        /// Unlike JACKET_SELL_CONFIRM, no currency word follows {0}, so the argument must already
        /// include it. For example, 500 joined with SHOP_MONEY_COIN gives a pink "500コイン".
        /// </summary>
        public static string SHOP_TRYON_BUYCONFIRM_MESSAGE = "<color='#f42efc'>{0}</color>で購入します。よろしいですか？";
        /// <summary>
        /// Wraps the value in red at size 26 and adds no sign, so any minus must be part of the
        /// argument.
        /// </summary>
        public static string SHOP_TRYON_MIMUS_POINT = "<size=26><color=#ff0000>{0}</color></size>";

        public static string SHOP_ITEMBUY_BUYFINISH_MAINTEXT = "購入が完了しました。";
        public static string SHOP_SHOPPERSON_BUYANDTRYON_BTNTEXT = "試着／購入";
        public static string SHOP_ITEMBUY_ERROR_MAINTEXT = "購入は出来ませんでした。";

        /////////////////////////////////////////////////////////////////////////////////
        //Present Page
        public static string PRESENT_MAIN_GETALLPRESENTBTNTEXT = "一括受取";
        public static string PRESENT_MAIN_NOTRECEIVETEXT = "受取可能なアイテムはありません";
        //Present item
        public static string PRESENT_ITEM_GETPRESENTTIMETEXT = "獲得日時";
        public static string PRESENT_ITEM_PRESENTLIMITTIMETEXT = "期限";
        public static string PRESENT_ITEM_GETONEPRESENTBTNTEXT = "受取";
        //共通
        public static string PRESENT_ITEM_NOTENDTIME = "期限なし";

        //素材ボックスがいっぱいの時
        public static string PRESENT_PACKAGEFULL_TITLETEXT = "上限オーバー";
        public static string PRESENT_PACKAGEFULL_MAINTEXT = "受取りできません";
        /// <summary>
        /// Each field ending in _JACKETBUY pairs by name with the field that lacks the suffix,
        /// giving alternative wording for the same slot.
        /// </summary>
        public static string PRESENT_PACKAGEFULL_MAINTEXT_JACKETBUY = "素材ボックスをオーバーしています";
        /// <summary>
        /// PRESENT_GETPARTPRESENT_DESCRIPTIONTEXT holds this exact text as a separate field, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public static string PRESENT_PACKAGEFULL_DESCRIPTIONTEXT = "素材ボックスをオーバーしているため\n素材を受取ることができません";
        public static string PRESENT_PACKAGEFULL_DESCRIPTIONTEXT_JACKETBUY = "拡張アイテムを使用しますか？";
        public static string PRESENT_PACKAGEFULL_DESTEXT = "素材ボックス状況：";
        public static string PRESENT_PACKAGEFULL_EXPANDBTNTEXT = "拡張アイテム使用";
        public static string PRESENT_PACKAGEFULL_BUYPACKAGESPACE = "拡張アイテム購入";
        public static string PRESENT_PACKAGEFULL_SETBTNTEXT = "素材を整理";

        public static string PRESENT_PACKAGEFULL_LOGINBONUSDLG_BOTTOMTEXT = "アイコンをタップすると詳細を確認することができます";
        public static string PRESENT_PACKAGEFULL_FULL_VALUE = "<color=#ff0000>{0}</color>/{1}";

        //Presentボーナス詳細
        public static string PRESENT_LOGINBONUS_ITEMDETAIL_TITLE = "ログインボーナス{0}日目";

        //アルバムのスペックがいっぱいの時
        public static string PRESENT_PACKAGEFULL_ALBUMSPACE_MAINTEXT = "ジャケットの保存枠がいっぱいです。\nアルバム内を整理するか、\n保存枠を拡張してください。";
        public static string PRESENT_PACKAGEFULL_ALBUMSPACE_DESTEXT = "ジャケット保存枠状況：";
        public static string PRESENT_PACKAGEFULL_ALBUMSPACE_SETBUTTON = "アルバムを整理";

        //受取成功
        public static string PRESENT_GETSUCCESSDLG_TITLETEXT = "受取完了";
        public static string PRESENT_GETSUCCESSDLG_MAINTEXT = "受取完了しました";
        public static string PRESENT_GETSUCCESSDLG_DESCRIPTION = "ジャケットを編集しますか？";

        public static string PRESENT_GETSUCCESSDLG_JACKETMAKINGBTNTEXT = "ジャケメイクへ";
        public static string PRESENT_GETSUCCESSDLG_CLOSEBTNTEXT = "閉じる";

        //一部受取成功
        public static string PRESENT_GETPARTPRESENT_TITLETEXT = "一部受取完了";
        public static string PRESENT_GETPARTPRESENT_MAINTEXT = "一部のアイテムを受取りました";
        public static string PRESENT_GETPARTPRESENT_DESCRIPTIONTEXT = "素材ボックスをオーバーしているため\n素材を受取ることができません";

        //受け取ったアイテムを削除する
        public static string PRESENT_DELPRESENTCONFIRM_TITLETEXT = "アイテムを削除";
        /// <summary>
        /// Begins with the object particle を and has no placeholder. The item name must be joined
        /// in front of it, not formatted in: X plus this text reads "Xを削除してよろしいですか？".
        /// </summary>
        public static string PRESENT_DELPRESENTCONFIRM_DESCRIPTION = "を削除してよろしいですか？";
        public static string PRESENT_DELPRESENTCONFIRM_CONFIRMDELBTNTEXT = "削除する";

        //---------------Present------------------------
//--------------------Menu-------------------------
        public static string MENU_BUTTONTEXT_CHANGESCENARIO = "シナリオ\n切替";
        public static string MENU_BUTTONTEXT_OPTION = "オプション";
        public static string MENU_BUTTONTEXT_INFORM = "お知らせ";
        public static string MENU_BUTTONTEXT_INPUTDATA = "データ\n引き継ぎ";
        public static string MENU_BUTTONTEXT_FAQ = "よくある\n質問";
        public static string MENU_BUTTONTEXT_FEEDBACK = "お問合わせ";
        public static string MENU_BUTTONTEXT_PURCHASEHISTORY = "購入履歴";
        public static string MENU_BUTTONTEXT_AGECONFIRM = "年齢確認";
        public static string MENU_BUTTONTEXT_TERMSOFUSE = "利用規約等";
        public static string MENU_BUTTONTEXT_BEFORELOGIN = "シリアル\nコード";
        public static string MENU_BUTTONTEXT_CREDITS = "クレジット";

        //オプター
        public static string MENU_OPTION_VOICE_TEXT = "音量設定";
        public static string MENU_OPTION_PUSH_TEXT = "プッシュ通知";

        //利用規約等/3つボタン
        public static string MENU_TERMOFSERVICE_USERULEBTN_TEXT = "利用規約";

        public static string MENU_TERMOFSERVICE_SPECIALBUSINESSBTN_TEXT = "特定商取引に基づく表記";
        public static string MENU_TERMOFSERVICE_ECONOMICLAWBTN_TEXT = "資金決済法に基づく表記";
        public static string MENU_TERMOFSERVICE_PRIVACY_TEXT = "プライバシーポリシー";
        
        //購入履歴
        public static string MENU_PURCHASEHITEM_ITEMBUYTIMETEXT = "決済日時：";
        public static string MENU_PURCHASEHITEM_NULLTEXT = "購入履歴はまだありません";

        //お引越し
        public static string MENU_CHANGE_DEVICE_OLD_BTN = "旧端末からのデータ引き続ぎ";
        public static string MENU_CHANGE_DEVICE_CONFIRM_BTN = "ID確認/パスワード登録";
        public static string MENU_CHANGE_DEVICE_CONFIRM_TITLE = "データ引き継ぎ";
        public static string MENU_CHANGE_DEVICE_OLD_POP_ACCOUNT = "あなたのID";
        public static string MENU_CHANGE_DEVICE_POP_ACCOUNT = "ID";
        /// <summary>
        /// MENU_CHANGE_DEVICE_POP_CONTENT31 repeats this text as its own field, so the two can
        /// drift apart if only one is edited.
        /// </summary>
        public static string MENU_CHANGE_DEVICE_POP_CONTENT1 = "※データ引き継ぎには、上記IDとパスワードが必要です";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT2 = string.Empty;
        public static string MENU_CHANGE_DEVICE_POP_CONTENT3 = "パスワードを登録すると、機種変更などの際にユーザーデータを引き継ぐことができます";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT4 = "パスワード";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT5 = "データの引き継ぎには、IDと旧端末で設定したパスワードが必要です";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT11 = "パスワードは登録済です\n変更しますか？";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT21 = "旧端末のプレイデータを引き継ぎしたい方は【ID】と【旧端末で登録したパスワード】を入力してください";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT22 = "※IDは、旧端末の[MENU]＞[その他]＞[データ引き継ぎ]＞[ID確認/パスワード登録]のページ内で確認できます";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT23 = "ID";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT25 = "データの引継ぎを行うと\n現在プレイ中のデータは失われます";
        public static string MENU_CHANGE_DEVICE_POP_CONTENT31 = "※データ引き継ぎには、上記IDとパスワードが必要です";
        /// <summary>
        /// The 6 to 12 character rule appears here and again in PASSWORD_COUNTUSE_MAINTEXT, so a
        /// change to the stated range needs both strings edited.
        /// </summary>
        public static string MENU_CHANGE_DEVICE_POP_CONTENT32 = "(半角英数字6-12文字)";

        public static string MENU_CHANGE_DEVICE_POP_BTN11 = "変更する";
        public static string MENU_CHANGE_DEVICE_POP_BTN21 = "引き継ぎ";
        public static string MENU_CHANGE_DEVICE_POP_BTN31 = "登録する";

        public static string MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_TITLE = "引き継ぎ完了";
        public static string MENU_CHANGE_DEVICE_MIGRATE_FAILURE_TITLE = "引き継ぎ失敗";
        public static string MENU_CHANGE_DEVICE_MIGRATE_SUCCESS_CONTENT = "データ引き継ぎが完了しました。\n「OK」をタップしてゲームを再開してくだいさい。";
        public static string MENU_CHANGE_DEVICE_MIGRATE_FAILURE_CONTENT = "データの引継ぎに失敗しました。入力内容をお確かめください。";
        public static string MENU_CHANGE_DEVICE_MIGRATE_INPUTERROE_CONTENT = "IDあるいはパスワードが間違っています。再度入力してください。";

        public static string MENU_CHANGE_DEVICE_FIRSTLOGIN_TITLE = "登録完了";
        public static string MENU_CHANGE_DEVICE_FIRSTLOGIN_MAINTEXT = "パスワードの登録が完了しました";
        public static string MENU_CHANGE_DEVICE_NOTFIRSTLOGIN_TITLE = "変更完了";
        public static string MENU_CHANGE_DEVICE_NOTFIRSTLOGIN_MAINTEXT = "パスワードの変更が完了しました";

        //シナリオ切り替え
        public static string MENU_SCENARIOSWITCH_ITEM_FEELVALUETEXT = "好感度：";
        public static string MENU_SCENARIOSWITCH_ITEM_FANVALUETEXT = "ファン数：";
        public static string MENU_SCENARIOSWITCH_ITEM_CHANGEBTNTEXT = "切り替える";
        public static string MENU_SCENARIOSWITCH_ITEM_RESETBTNTEXT = "リセット";

        /// <summary>
        /// Three arguments. {0} and {1} are joined by ・ and followed by 編, and {2} sits inside 第…話.
        /// For example, A, B and 3 give "A・B編", then "第3話" on the next line, all in pink.
        /// </summary>
        public static string MENU_SCENARIOSWITCH_STARTNEWCONFIRMTEXT = "現在\n<color='#f42efc'>{0}・{1}編\n第{2}話\n</color>を進行中です。\n新シナリオを初めてもよろしいですか？";
        public static string MENU_SCENARIOSWITHC_CURRENTSCENARIOTEXT = "{0}・{1}編\n第{2}話";
        /// <summary>
        /// Replaces 第{2}話 with a bare {2}, so the caller passes a complete label for the third part
        /// instead of a chapter number.
        /// </summary>
        public static string MENU_SCENARIOSWITHC_CURRENTSCENARIOTEXT_ENDING = "{0}・{1}編\n{2}";
        public static string MENU_SCENARIOSWITCH_STARTNEWCONFIRM_STARTBTNTEXT = "始める";
        public static string MENU_SCENARIOSWITCH_ADDSCENARIO_ADDBUTTONTEXT = "＋シナリオ保存枠追加";
        public static string MENU_SCENARIOSWITCH_ADDSCENARIO_CHOOSECHARATEXT = "新しくはじめる";
        public static string MENU_SCENARIOSWITCH_ADDSCENARIO_TIPMESSAGE = "シナリオを追加するには、アイテム\n「魔法のしおり」が必要です";
        public static string MENU_SCENARIOSWITCH_RESETSCENARIOCONFIRM_TITLE = "リセット確認";
        /// <summary>
        /// The line breaks are written out by hand, so rewording usually means re-placing every \n
        /// to keep the layout.
        /// </summary>
        public static string MENU_SCENARIOSWITCH_RESETSCENARIOCONFIRM_MAINTEXT = "リセットすると\nこの枠に保存されている情報が失われ、\n同じ組み合わせの【第１話】\nから再スタートとなります。\n(所持アイテム・コイン・エル・\nアルバム内容は保存されます)\n<color='#006179'>本当にリセットしますか？</color>";
        public static string MENU_SCENARIOSWITCH_RESETSCENARIOCONFIRM_CONFIRMBTNTEXT = "リセットする";
        public static string MENU_SCENARIOSWITCH_ADDSCENARIO_ITEMLACKTEXT = "アイテムを所持していません";
        public static string MENU_SCENARIOSWITCH_ADDSCENARIO_USEITEMVALUETEXT = "シナリオ切替枠";
        public static string MENU_SCENARIOSWITCH_ADDSCENARIO_USEITEMCONFIRMTEXT = "アイテムを使用し、最初から始めますか？";
        public static string MENU_SCENARIOSWITCH_RESET_REWARD_ITEM_TITLE = "ストーリーボーナスGet!";
        public static string MENU_SCENARIOSWITCH_RESET_REWARD_ITEM_NAME = "魔法のしおり";
        public static string MENU_SCENARIOSWITCH_RESET_REWARD_ITEM_DESCRIPT = "シナリオ保存枠を１つ追加";

        //購入履歴
        public static string MENU_PURCHASEHISTORY_ITEMPAYMONEY = "{0}円";
        public static string MENU_PURCHASEHISTORY_ITEMCOIN = "コイン x{0}";

        //シリアルコード
        public static string MENU_BEFORELOGIN_CHECKNUM_FAIL_TITLE = "認証失敗";
        public static string MENU_BEFORELOGIN_CHECKNUM_FAIL_REPEAT_RECEIVED = "入力したシリアルコードが\n正しくありません"; 
        public static string MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_FAIL = "入力したシリアルコードが\n正しくありません\n<color=#FF0000>もう一度入力してください</color>";
        public static string MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_TIMEOUT = "特典の受取り期間は終了しました";
        public static string MENU_BEFORELOGIN_CHECKNUM_FAIL_MAINTEXT_RECEIVED = "入力したシリアルコードが\nすでに使用されました\nご確認ください";
        public static string MENU_BEFORELOGIN_CHECKNUM_SUCCESS_TITLE = "認証完了";
        public static string MENU_BEFORELOGIN_CHECKNUM_SUCCESS_MAINTEXT = "シリアルコードが認証されました\n<color=#FF0000>特典はプレゼントボックスから\n受け取ることができます</color>";
        
//-----------------Menu---------------------

//--------------------Scenario--------------
        public static string STORY_TICKET_RECOVER_TIP = "チケットが不足しています。チケットは毎日4：00に5枚まで回復します";
        public static string STORY_TICKET_CHECK_MAINTEXT = "第{0}話";
        /// <summary>
        /// {0} is drawn in red just before the word エンディング, so the caller supplies only the
        /// ending's name.
        /// </summary>
        public static string STORY_FINALCHECKPOINT_MESSAGE = "現在のステータスで読めるのは…\n<color=#FF0000>{0}</color>エンディングだ！";
        public static string STORY_FINALCHECKPOINT_FANSTEXTVALUE = "必要ファン数：{0}・{1}ともに";
        public static string STORY_FINALCHECKPOINT_ENDINGSTR_TITLE = "{0}エンディングへ！";
        public static string STORY_FINALCHECKPOINT_ENDINGSTR_TITLE_SPECIAL = "Specialエンディング条件";

        //素材着用メッセージ
        public static string STORYPAGE_JACKETCHECK_JACKETBUY_CONFIRMTEXT = "{0}<color=#006179>で購入します\nよろしいですか？</color>";
        public static string STORYPAGE_JACKETCHECK_ACHIEVE_MESSAGETEXT_USEJACKET = "このキー素材でCheckに\n進んで良いか？";
        public static string STORYPAGE_JACKETCHECK_ACHIEVE_MESSAGETEXT_NOTUSEJACKET = "今回必要なジャケ素材を\n着用するとストーリーが\n進むぞ";

        //secretdetail
        public static string STORYPAGE_SECRETTHUMB_DETAIL_TITLE = "{0}シークレット";
        public static string STORYPAGE_SECRETDETAIL_FANFAVORSECRET = "<color='#0ac700'>{0}</color>";
        public static string STORYPAGE_SECRETDETAIL_OPENSECRET = "解放する";
        public static string STORYPAGE_SECRETDETAIL_VIEWSECRET = "読む";
//---------------------scenario------------------
        
        public static string TICKETCHECK_PRECESS = "[{0}/10]";
        public static string TICKETCHECK_ENDING_PRECESS = "[{0}/{1}]";

//------------------Gasha-------------
        public static string GACHA_GACHABUTTON_TIPS = "x{0}でガチャをまわす!";
        public static string GACHA_GACHATEXT_TIPS = "全{0}編のシナリオ付き！";
        /// <summary>
        /// {0} names what is consumed, so the argument should carry its own count or unit.
        /// </summary>
        public static string GACHA_GACHACONFIRM_TICKETFULL_MAINTEXT = "{0}を消費して\nガチャをまわしますか？";
        public static string GACHA_GACHACONFIRM_TICKETLACK_MAINTEXT = "ガチャメダルが不足しています\n<color='#996DA9'>ショップで購入しますか？</color>";
        public static string GACHA_GACHAGET_BONUS_TITLE = "シナリオ付ジャケ素材獲得！";
//------------------------------------------
        
//----------------------SNS-----------------
        public static string NG_WORD_ERROR_TITLE = "プレイヤー名使用不可";
        public static string NG_WORD_ERROR_CONTENT = "入力されたプレイヤー名は、\n使用できません。\nプレイヤー名を変更して下さい";

//----------NameEtner--------
        public static string NAMEENTRY_NAME_OVERLENGTH_TITLE = "プレイヤー名使用不可";

        /// <summary>
        /// The five-character limit is stated only in this text.
        /// </summary>
        public static string NAMEENTRY_NAME_OVERLENGTH_CONTENT = "名前は5文字以内で設定してください";

//------passwordentry------
        public static string PASSWORD_COUNTUSE_TITLE = "パスワード使用不可";

        public static string PASSWORD_COUNTUSE_MAINTEXT = "パスワードは半角英数字6-12文字で設定してください。";
        
//----------ItemUse-------------
        public static string ITEM_USE_CONFIRMTEXT = "このアイテムを使用しますか？";
        /// <summary>
        /// Each value-change line shows the before value, four spaces, then ⇒ and the after value.
        /// For example, 5 and 10 give "LP    5⇒10".
        /// </summary>
        public static string ITEM_USE_VALUECHANGETEXT_TICKETRECOVERY = "シナリオチケット    {0}⇒{1}";
        public static string ITEM_USE_VALUECHANGETEXT_APRECOVERY = "LP    {0}⇒{1}";
        public static string ITEM_USE_VALUECHANGETEXT_JACKETSNAP = "コーデ保存枠    {0}⇒{1}";
        public static string ITEM_USE_VALUECHANGETEXT_JACKETMATERIAL = "素材ボックス    {0}⇒{1}";
        public static string ITEM_USE_VALUECHANGETEXT_CHARACTERGROUPADD = "ユニット切り替え枠    {0}⇒{1}";
        /// <summary>
        /// The order shifts here: {0} is a name, {1} the before value and {2} the after value.
        /// </summary>
        public static string ITEM_USE_VALUECHANGETEXT_FAVORPOINTUP = "{0}の好感度    {1}⇒{2}";
        /// <summary>
        /// The percent sign is literal text drawn at size 14, so the caller passes a bare number:
        /// 20 shows as 20 followed by a small %.
        /// </summary>
        public static string ITEM_USE_FAVORUP = "{0}<size=14>%</size>";
        /// <summary>
        /// The red and white versions differ only in colour, so the caller picks the colour by
        /// choosing the field.
        /// </summary>
        public static string ITEM_USE_APRECOVERY_CHOICENUM_RED = "<color='#FF0000'>{0}</color>";
        public static string ITEM_USE_APRECOVERY_CHOICENUM_WHITE = "<color='#FFFFFF'>{0}</color>";

        //アイテム使用成功
        public static string ITEM_USE_USERSUCCEED_COMMON_TITLE = "アイテム使用完了";
        /// <summary>
        /// {0} stands on its own line, and the "used" phrase follows after the \n.
        /// </summary>
        public static string ITEM_USE_USERSUCCEED_COMMON_MAINTEXT = "{0}\nを使用しました";

        //RANK
        public static string ITEM_OWNITEM_NOITEM = "所持アイテムがありません";

        public static string RANKING_RANKINGLIST_FANSNUMTEXT = "ファン数";
        public static string RANKING_VOTERESULT_VOTENUMTEXT = "投票数";
        public static string RANKING_VOTERANKING_TIMESPACE = "{0}~{1}まで";
        /// <summary>
        /// {0} is the amount of エル earned and {1} the per-day count. Both sit inside pink spans, on
        /// separate lines.
        /// </summary>
        public static string RANKING_VOTERANKING_DOVOTE_SUCCEED = "<color='#F42EFC'>{0}エル</color>を獲得しました\n<color='#F42EFC'>エルがもらえるのは1日{1}回までです</color>";
        public static string RANKING_VOTERANKING_ENTRY_SUCCEED = "投票期間：{0}~{1}";
        /// <summary>
        /// No placeholder. The whole word is wrapped in a size-45 tag.
        /// </summary>
        public static string RANKING_NOTRANKING = "<size=45>圏外</size>";

//====================COMMON HTTP MSG=========================

        public static string RESOURCE_UPDATE_TITLE = "コンテンツ更新";
        /// <summary>
        /// TERMINATION_TITLE and TERMINATION_CONTENT hold the same texts as this pair under
        /// different names, so they can be changed separately.
        /// </summary>
        public static string RESOURCE_UPDATE_CONTENT = "コンテンツの更新があるため、タイトル画面に戻ります。";

        public static string APP_UPDATE_TITLE = "アプリバージョンアップ";
        public static string APP_UPDATE_CONTENT = "新しいバージョンのアプリが\n見つかりました。\nバージョンアップを行ってください。";
        public static string APP_UPDATE_BTN = "ストアへ";

        public static string NETWORK_ERROR_DLG_TITLE = "通信エラー";
        public static string NETWORK_ERROR_DLG_CONTENT = "データの通信に失敗しました。通信環境をお確かめのうえ、再度お試しください。";

        public static string TERMINATION_TITLE = "コンテンツ更新";
        public static string TERMINATION_CONTENT = "コンテンツの更新があるため、タイトル画面に戻ります。";

        public static string COMMON_ERROR_TITLE = "エラー";
        /// <summary>
        /// The code appears inside full-width parentheses, so 12 gives "（エラーコード12）".
        /// </summary>
        public static string COMMON_ERROR_CONTENT = "エラーが発生しました。（エラーコード{0}）";

        public static string CONTENTS_DOWNLOAD_TIME_OUT_TITLE = "通信エラー";
        public static string CONTENTS_DOWNLOAD_TIME_OUT_CONTENT = "通信環境の良いところで通信を行っってください。通信状況により時間がかかる場合がございます。";

        /// <summary>
        /// EVENT_VS_POINT_TEXT uses the same size-20 template as a separate field.
        /// </summary>
        public static string CHARACTER_NAME_SPACE = "<size=20>{0}</size>";


        public static string MIGRATION_TITLE = "エラー";
        public static string MIGRATION_CONTENT = "他の端末でのログインを確認したため、タイトル画面に戻ります。";

        public static string SYNCHRONIZE_TITLE = "データ同期";
        public static string SYNCHRONIZE_CONTENT = "データ同期のためタイトル画面に戻ります。";

        public static string LOGIN_TIMEOUT_TITILE = "日付変更";
        public static string LOGIN_TIMEOUT_CONTENT = "日付が変わりました。\nタイトルに戻ります。";

        public static string JACKET_CHANGE_TITLE = "使用変更確認";
        public static string JACKET_CHANGE_CONTENT = "{0}が使用中ですが解除しても宜しいですか？";
        public static string JACKET_CHANGE_CANCLE_BTN = "キャンセル";

        public static string EVENT_EXPIRE_TITLE = "EVENT";
        public static string EVENT_EXPIRE_CONTENT = "詳細は近日発表！";

        public static string EVENT_CHECK_EXPIRE_TITLE = "エラー";
        public static string EVENT_CHECK_EXPIRE_CONTENT = "イベント終了しました。\nマイページに戻ってください。";

        // event 
        public static string EVENT_VS_POINT_TEXT = "<size=20>{0}</size>";
        public static string EVENT_RANKING_TITLE = "{0}ランキング";

        public static string TICKETCHAECK_EVENT_PRECESS = "[{0}/{1}]";

        public static string EVENT_FINAL_WAER_TITILE = "素材着用";
        public static string EVENT_FINAL_WAER_CONTENT = "エンディングを読むには\nジャケ素材の着用が必要です";
        public static string EVENT_FINAL_WAER_YES_BTN = "イベントジャケメイクへ";
        public static string EVENT_FINAL_WAER_NO_BTN = "キャンセル";
        
        /// <summary>
        /// {0} appears once and names the value that restarts from zero.
        /// </summary>
        public static string EVENT_CHARACTER_SELECTE_NOTICE = "一度クリアしたキャラの再プレイも可能ですが、{0}はゼロからスタートします。ご注意ください。";

        /// <summary>
        /// Three arguments. {0} is the selected name, {1} the value that returns to 0 (it is
        /// followed by a line break), and {2} the cumulative value that carries over. The first
        /// part is at size 30, and the notes are red at size 25, with size nested inside color.
        /// </summary>
        public static string EVENT_CLEANED_SELECTED_CONTENT = "<size=30>{0}を選択します。\nこちらでよろしいですか？</size>\n<color=#FF0000><size=25>※新しくストーリーをやり直す場合、{1}\nは0に戻ります\n※ランキングに影響する累計{2}は引き\n継がれます\n※クリアするまでキャラの変更は出来ません</size></color>";
        public static string EVENT_CHECK_POINT_WARNING = "{0}が足りません";

        public static string EVENT_LIVE_RESULT_FEVER_TIME = "LIVE後の獲得{0}・\nエルがアップ！！";
        /// <summary>
        /// The plus sign is literal, so 150 gives "Bonus +150", and a negative argument such as -5
        /// would show "Bonus +-5".
        /// </summary>
        public static string EVENT_LIVE_RESULT_UP_POINT_TEXT = "Bonus +{0}";

        public static string EVENT_CHAPTERBONUS_ITEM_TITLE = "イベントクリア報酬Get！";
        public static string EVENT_CHAPTERBONUS_ITEM_BOTTOMTEXT = "付属シナリオはアルバムで閲覧できます";

        /// <summary>
        /// Several web view titles repeat menu labels word for word, for example the terms and
        /// legal notice titles. They are separate fields, so keeping the wording consistent means
        /// editing both.
        /// </summary>
        public static string WEBVIEW_TITLE_NOTICE = "お知らせ";
        public static string WEBVIEW_TITLE_NEWS = "NEWS";
        public static string WEBVIEW_TITLE_USER_POLICY = "利用規約";
        public static string WEBVIEW_TITLE_LAW = "特定商取引に基づく表記";
        public static string WEBVIEW_TITLE_FUNDS_LAW = "資金決済法に基づく表記";
        public static string WEBVIEW_TITLE_PRIVACY_POLICY = "プライバシーポリシー";
        public static string WEBVIEW_TITLE_CONTACT = "お問い合わせ";
        public static string WEBVIEW_TITLE_CREDIT = "クレジット";
        public static string WEBVIEW_TITLE_FAQ = "よくある質問";
        public static string WEBVIEW_TITLE_SWITCHING = "シナリオ切り替えとは";
        public static string WEBVIEW_TITLE_GACHA_STORY = "ガチャシナリオとは";
        public static string WEBVIEW_TITLE_GACHA = "ガチャ詳細";
        public static string WEBVIEW_TITLE_EVENT = "イベント";
        public static string WEBVIEW_TITLE_EVENT_UNIT = "イベントの進め方";
        public static string WEBVIEW_TITLE_EVENT_REWARD = "景品確認";
        public static string WEBVIEW_TITLE_RANKING_VOTE_DES = "投票方法について";
        public static string WEBVIEW_TITLE_RANKING_REWARD = "ランキング報酬";
    }

}
