/*
 * Shows a greeting from one of four characters, picked at random each time Start runs, with the
 * line chosen by the local hour. The message table holds one row per character and six columns,
 * one for each four-hour band. Some entries embed the player's last name, which is read when the
 * field is initialized rather than in Start. The chosen line is written to the text and then
 * passed to hyphenationJpn.
 */
using Game.Common.Data;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Main.MyPage
{
    public class CharacterMessage : MonoBehaviour
    {
        //キャラごと
        public GameObject taiga;
        public GameObject touma;
        public GameObject kanato;
        public GameObject yu;
        public Text text;

        public HyphenationJpn hyphenationJpn;

        //キャラメッセージ
        private String[,] characterWord = new string[,]{
                { "お前が眠る場所は、俺の胸の中…だろ？","お前の寝顔って、無防備で子供みたいだな",PlayerDataGetter.GetPlayer().last_name + "。あんま１人で無理すんなよ？","昼飯はハンバーガーで。…俺の好物なんだ","仕事終わったら外で待ってろ。デートするぞ","先風呂入れよ。…なんなら一緒に入るか？"},
                { "眠れないのか？俺がそばにいるから安心しろ","朝はコーヒーより緑茶が好きだ","今日の仕事は何だ？お前がいると心強い","あと少しで終わりだ。一緒にがんばろう","今夜予定はあるか？連れて行きたい所がある",PlayerDataGetter.GetPlayer().last_name + "と一緒にいると疲れを忘れる"},
                { "枕が合わない？…じゃあ俺が腕枕してやる","お前が淹れたコーヒーは飲む。ミルク多めな",PlayerDataGetter.GetPlayer().last_name + "が傍にいると、より頑張れるんだ","パンケーキ食いに行くぞ。疲れたら甘い物だ","いつも聞いてる音楽？…メロコア。","お前とのこの時間を…大切に過ごしたい"},
                { "もう寝るの？夜はまだまだこれから…だよ？","おはよう。今日は俺が朝ごはん作ってあげる","午前の仕事ってダルいよね…サボっていい？","昼食？俺は" + PlayerDataGetter.GetPlayer().last_name + "ちゃんが食べたいな","お疲れ様。これからは2人きりの時間だよ","疲れた…" + PlayerDataGetter.GetPlayer().last_name + "ちゃん膝枕してくれる？"}

        };
        void Start()
        {
            //キャラをランダムで設定する
            int i = UnityEngine.Random.Range(0 ,4);
            
            // Random.Range with integer bounds excludes the upper bound, so i runs from 0 to 3 and
            // also selects the message row. Only the chosen character object is activated; the
            // others keep their prefab state.
            switch (i)
            {
                case 0:
                    taiga.gameObject.SetActive(true);
                    break;
                case 1:
                    touma.SetActive(true);
                    break;
                case 2:
                    kanato.SetActive(true);
                    break;
                case 3:
                    yu.SetActive(true);
                    break;

            }

            //時間帯でセリフを設定

            if (System.DateTime.Now.Hour <  4)
            {
                // Hours 0–3 use column 0, 4–7 use column 1, and so on up to 20–23 in column 5. For
                // example, at 14:30 Hour is 14, so column 3 is shown.
                text.text = characterWord[i, 0].ToString();
            }
            else if (System.DateTime.Now.Hour >= 4 && System.DateTime.Now.Hour < 8)
            {
                text.text = characterWord[i, 1].ToString();
            }
            else if (System.DateTime.Now.Hour >= 8 && System.DateTime.Now.Hour < 12)
            {
                text.text = characterWord[i, 2].ToString();
            }
            else if (System.DateTime.Now.Hour >= 12 && System.DateTime.Now.Hour < 16)
            {
                text.text = characterWord[i, 3].ToString();
            }
            else if (System.DateTime.Now.Hour >= 16 && System.DateTime.Now.Hour < 20)
            {
                text.text = characterWord[i, 4].ToString();
            }
            else if (System.DateTime.Now.Hour >= 20)
            {
                text.text = characterWord[i, 5].ToString();
            }

            // Called after the text is assigned, so it receives the final chosen line.
            hyphenationJpn.GetText(text.text);
        }
    }
}
