using Game.Api.Model;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.Sound;
using Game.Common.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Util;
using Game.Common.Api.Model;
using DG.Tweening;

namespace Game.Main.StoryPage
{
	/// <summary>
	/// 終了ページを実装します。
	/// </summary>
	public class EndPage : MonoBehaviour
	{
        /// <summary>
        /// 入力するイベントのデリゲート。
        /// </summary>
        ///
        /// <param name="gachaCollectionMeterial">ガチャ素材提出クラス</param>
		public delegate void ClickCallBackDelegate(BELGachaCollectionMeterial gachaCollectionMeterial);

        /// <summary>
        /// 外部クラスから操作する時のCanvas属性
        /// </summary>
        public CanvasGroup canvasGroup;

        /// <summary>
        /// 外部クラスから操作する時のカラー属性
        /// </summary>
        public UnityEngine.UI.Image lightImage;

        /// <summary>
        /// ガチャ素材提出クラス
        /// </summary>
        private BELGachaCollectionMeterial gachaCollectionMeterial;

        /// <summary>
        /// 終了する時の呼出しイベント属性
        /// </summary>
        public ClickCallBackDelegate clickCallBack = null;

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        private void Start()
        {
            // プレハブを生成します。
            GameObjectFactory.Create(this.gameObject.transform);

            // 点滅アニメーションによる透明を制御します。
            this.lightImage.DOColor(new Color(this.lightImage.color.r, this.lightImage.color.g, this.lightImage.color.b, 1f), 0.8f).OnComplete(this.DestroyMethed).SetDelay(0.1f);
        }

        /// <summary>
        /// ガチャ素材提出クラスを指定します。
        /// </summary>
        ///
        /// <param name="gachaCollectionMeterial">ガチャ素材提出クラス</param>
        public void SetData(BELGachaCollectionMeterial gachaCollectionMeterial)
        {
            // Stored only so OnDestroy can pass it to clickCallBack; if SetData is never called,
            // null is passed instead.
            this.gachaCollectionMeterial = gachaCollectionMeterial;
        }

        /// <summary>
        /// このインスタンスを破棄するメソッドを呼び出します。
        /// </summary>
        private void DestroyMethed()
        {
            // Called from the tween's OnComplete, so the object is destroyed only after the fade
            // reaches full opacity.
            StartCoroutine(this.DestroyGameObject());
        }

        /// <summary>
        /// このインスタンスを0.6秒後に破棄します。
        /// </summary>
        ///
        /// <return>なし</return>
        private IEnumerator DestroyGameObject()
        {
            // Holds the finished image longer than ContinuePage does, so the page lasts about 0.1
            // + 0.8 + 0.6 = 1.5 seconds.
            yield return new WaitForSeconds(0.6f);

            Destroy(this.gameObject);
        }

        /// <summary>
        /// 破棄される時に終了イベントを呼び出します。
        /// </summary>
        private void OnDestroy() {
            
            // This runs on every destruction, including a scene unload, so the callback is not a
            // guarantee that the animation finished.
            if (this.clickCallBack != null) {
                this.clickCallBack(this.gachaCollectionMeterial);
            }
        }
    
    }
}
