/*
 * Shows frames per second on a UI Text, refreshed about every half second of real time.
 */
using UnityEngine;
using UnityEngine.UI ;

namespace Game.Common.Debugging
{
    public class FPS : MonoBehaviour
    {
        // 表示するテキスト
        public Text textField;
        // FPS測定に使うパラメータ群
        private float updateInterval = 0.5f;
        private float lastInterval;
        private int frameCount = 0;

        void Update()
        {
            ++frameCount;
     
            // 前回の測定からの経過時間が設定した値を超えたら
            if (Time.realtimeSinceStartup > lastInterval + updateInterval)
            {
                string text = string.Empty;

                // フレーム数を採取した時間で割ってFPSを出す
                text = string.Format("FPS:{0}", (frameCount / (Time.realtimeSinceStartup - lastInterval)));

                // フィールドリセット
                frameCount = 0;
                lastInterval = Time.realtimeSinceStartup;

                textField.text = text;
            }
        }
    }
}
