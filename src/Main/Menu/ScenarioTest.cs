using Game.Common;
using Game.Common.Delegate;

namespace Game.Main.Menu {
        /// <summary>
        /// シナリオスクリプト再生テスト
        /// </summary>
        public class ScenarioTest : UnityEngine.MonoBehaviour
        {
            /// <summary>
            /// 戻るボタン
            /// </summary>
            public UnityEngine.UI.Button backBtn;

            /// <summary>
            /// 再生ボタン
            /// </summary>
            public UnityEngine.UI.Button playBtn;

            /// <summary>
            /// 入力値の種類
            /// </summary>
            public UnityEngine.UI.InputField type;

            /// <summary>
            /// 入力値のファイルパス
            /// </summary>
            public UnityEngine.UI.InputField path;

            /// <summary>
            /// 入力値のファイル名
            /// </summary>
            public UnityEngine.UI.InputField name;

            /// <summary>
            /// 開始
            /// </summary>
            void Start()
            {
                //戻るボタンのイベント追加
                backBtn.onClick.AddListener(BackBtnClickHandler);

                //再生ボタンのイベント追加
                playBtn.onClick.AddListener(PlayBtnClickHandler);
            }

            /// <summary>
            /// 戻るボタンクリック
            /// </summary>
            void BackBtnClickHandler()
            {
                //戻る
                Common.View.ViewController.GetInstance().Back();
            }

            /// <summary>
            /// 再生ボタンクリック
            /// </summary>
            void PlayBtnClickHandler()
            {
                //全ての入力値がある場合
                if (type.text.Trim().Length > 0 &&
                    path.text.Trim().Length > 0 &&
                    name.text.Trim().Length > 0)
                {
                    //シナリオスクリプト再生
                    Scenario.ScenarioController.GetInstance().PlaySingle(int.Parse(type.text.Trim()),
                        path.text.Trim(), name.text.Trim(), Scenario.ScenarioEntrance.None, null);
                }
            }
        }
}
