/*
 * Holds the tutorial's displayed message texts and the short page codes that name each tutorial
 * step. The messages are static strings that are not readonly, so they can be reassigned at run
 * time. The page codes are compile-time constants grouped by feature: MyPage (M), scenario (S),
 * jacket edit (J), live (L), gacha (G) and secret (SE).
 */
using UnityEngine;
using Game.Startup;

namespace Game.Tutorial
{
    /// <summary>
    /// チュートリアル定数ユーティリティ
    /// </summary>
    public class TutorialConst
    {
        /// <summary>
        /// Messages 001 to 016 walk through the scenario side: where to read scenarios, the
        /// daily-recovering scenario tickets, answering by drag and drop, refilling tickets, jacket
        /// missions, gacha, and what follows after clearing a scenario.
        /// </summary>
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_001 = "選んだアイドルとの本編ストーリーは、「シナリオを読む」\nから閲覧できます。こちらのアイコンをタップしてください。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_002 = "シナリオを閲覧するには、「シナリオチケット｣が必要です。チケットは毎日5枚まで自動回復します。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_003 = "「続きを読む」をタップすると閲覧を開始します。";
        /// <summary>
        /// The embedded \n breaks the line at that point when the text is shown.
        /// </summary>
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_004 = "キャラクターの問いかけに対する回答を選択してください。\n選んだ回答を下のテキストボックスにドラッグ＆ドロップすると回答できます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_005 = "チケットが足りなくなった場合は、補充用のシナリオチケットを使うことで回復できます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_006 = "補充のチケットはショップで購入可能ですが、初回はお試し用で５枚プレゼントしておきましたので、ぜひご活用ください♪";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_007 = "補充用チケットの所持数はこちらで確認できます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_008 = "「チケットを補充する」をタップして、さっそく補充してみましょう。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_009 = "「ジャケミッション」をクリアするためには、指定のジャケ素材を装備する必要があります。中でも、キャラクター専用の素材を装備すると、カレと特別なストーリーを閲覧できるのでオススメです♪";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_010 = "ガチャページへようこそ！こちらではジャケの素材をゲットすることができる「ガチャ」を回すことができます！\nジャケポイントの高いレアな素材や、おまけのシナリオがついてくる超レアな素材が盛り沢山♪";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_011 = "ガチャを回すための「ガチャメダル」は、ショップで購入できるほか、ログインボーナスなどでも手に入ります！";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_012 = "ガチャには「ガチャシナリオ」が付属しており、ガチャを回すたびに閲覧する事ができます。\nガチャごとにストーリーが異なるので、ぜひお楽しみください♪";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_013 = "シナリオクリアおめでとうございます！\n本編を読み終わっても、後日譚やサブシナリオ、イベントなど、まだまだお話は続きます！";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_014 = "「シークレットシナリオ」では、攻略キャラとの秘密のエピソードを読むことができます♪";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_015 = "それでは、引き続き当ゲームをお楽しみください♪";
        /// <summary>
        /// Meant for players on a second or later playthrough; it explains that each character's
        /// story develops the same way whichever pairing was chosen.
        /// </summary>
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_016 = "【２周目以降のユーザー様へ】\n各キャラクターのシナリオ展開は、組み合わせに関わらず共通です。例えば、「大雅・斗真」と「大雅・悠」という２つの組み合わせのうち、大雅の関わるストーリーはエンディングを含め同様の展開となります。";

        /// <summary>
        /// Messages 017 to 031 cover the jacket-edit and live tutorial: equipping a material,
        /// switching tabs, saving, fighting a live battle, earning fans, spending LP and using the
        /// earned currency.
        /// </summary>
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_017 = "まずは「ジャケメイク」をやってみましょう。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_018 = "このページでは、プロデュースしているアイドルの“顔”となる、ジャケット画像をカスタマイズすることができます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_019 = "まずは、この素材をタップしてアイドルに装備させてみてください。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_020 = "これでキャラクターへの装備が完了しました。ジャケを装備すると、装備したキャラクターのジャケポイントが上昇します。\nジャケポイントが高いほど、ライブで有利に戦うことができます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_021 = "タブを切り換えれば、もう１人のキャラの衣装や、背景・ロゴなどの素材もカスタマイズすることができます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_022 = "「保存」をタップしてこのジャケットを保存してください。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_023 = "保存ができたら、MYページから\n「LIVE」ページに行ってみましょう。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_024 = "LIVEページでは、カスタマイズした「ジャケ」をもとに、他のアイドルとジャケポイントを競う「ライブバトル」をすることができます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_025 = "では早速ライブをしてみましょう。\nリストから対戦相手を選んでください。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_026 = "ライブバトルに勝利しました。\nおめでとうございます！";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_027 = "勝利した相手のジャケポイントが高いほど、獲得できる「ファン数」が増加します。\nより強いプレイヤーに勝てるよう、ジャケを強化していきましょう！";
        /// <summary>
        /// 027_2 continues 027, explaining that earned fans are split among characters in favour of
        /// those with higher jacket points.
        /// </summary>
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_027_2 = "獲得した「ファン数」は、キャラクターごとに振り分けられます。\nジャケポイントが高いキャラクターに、多くの「ファン数」が振り分けられます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_028 = "ライブをすると「LP]を消費します。\nLPは１分で１回復しますが、回復アイテムですぐに回復することもできます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_029 = "「ファン数」はシナリオを読み進めるために必要になりますので、定期的にライブをして沢山のファンを獲得しましょう！";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_030 = "獲得した「エル」は、ジャケット素材の購入に使用することができます。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_031 = "これで「ジャケ」と「ライブ」の説明は終わりです。引き続きゲームをお楽しみください♪";
        /// <summary>
        /// 032 to 034 repeat the three sentences of 020 as separate strings, without its line
        /// break.
        /// </summary>
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_032 = "これでキャラクターへの装備が完了しました。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_033 = "ジャケを装備すると、装備したキャラクターのジャケポイントが上昇します。";
        public static string TUTORIAL_SHOWTEXT_PAGEOFTUTORIAL_034 = "ジャケポイントが高いほど、ライブで有利に戦うことができます。";

        /// <summary>
        /// Step codes are strings, not an enum, so any comparison must use exactly these spellings.
        /// Because they are const, their values are copied into every assembly that uses them at
        /// compile time.
        /// </summary>
        public const string pageOfMypage001 = "M001"; //マイページにてシナリオを選択
        public const string pageOfMypage002 = "M002"; //マイページにてライブを選択

        public const string pageOfScenario001 = "S001"; //シナリオページ
        public const string pageOfScenario002 = "S002"; //シナリオページ チュートリアル枠
        public const string pageOfScenario003 = "S003"; //シナリオページ チュートリアルチケットページ
        public const string pageOfScenario004 = "S004"; //シナリオページ チュートリアルチケット補充ページ
        public const string pageOfScenario005 = "S005"; //シナリオページ チュートリアルおまけシナリオに関する新規説明
        public const string pageOfScenario006 = "S006";
        public const string pageOfScenario007 = "S007";
        public const string pageOfScenario008 = "S008";
        public const string pageOfScenario009 = "S009";
        public const string pageOfScenario010 = "S010";
        public const string pageOfScenario011 = "S011";

        public const string pageOfJacketEdit001 = "J001";//JacketEdit Page
        public const string pageOfJacketEdit002 = "J002";
        public const string pageOfJacketEdit003 = "J003";
        public const string pageOfJacketEdit004 = "J004";
        public const string pageOfJacketEdit005 = "J005";
        public const string pageOfJacketEdit006 = "J006";
        public const string pageOfJacketEdit007 = "J007";
        public const string pageOfJacketEdit008 = "J008";
        public const string pageOfJacketEdit009 = "J009"; //保存ボタンが分かるようにマスク
        public const string pageOfJacketEdit010 = "J010";

        /// <summary>
        /// Live steps start at L000, unlike the other groups. L005_2 sits between L005 and L006
        /// without shifting the later codes.
        /// </summary>
        public const string pageOfLive000 = "L000";
        public const string pageOfLive001 = "L001";
        public const string pageOfLive002 = "L002";
        public const string pageOfLive003 = "L003";
        public const string pageOfLive004 = "L004";
        public const string pageOfLive005 = "L005";
        public const string pageOfLive005_2 = "L005_2"; //killerTeachのみ
        public const string pageOfLive006 = "L006";
        public const string pageOfLive007 = "L007";
        public const string pageOfLive008 = "L008"; //killerTeachのみ
        public const string pageOfLive009 = "L009";
        public const string pageOfLive010 = "L010"; //killerTeachのみ
        public const string pageOfLive011 = "L011";

        public const string pageOfGacha001 = "G001";
        public const string pageOfGacha002 = "G002";
        public const string pageOfGacha003 = "G003";

        /// <summary>
        /// The SE prefix keeps these codes distinct from the scenario codes, since S001 to S004
        /// already exist.
        /// </summary>
        public const string pageOfSecret001 = "SE001";
        public const string pageOfSecret002 = "SE002";
        public const string pageOfSecret003 = "SE003";
        public const string pageOfSecret004 = "SE004";

    }
}
