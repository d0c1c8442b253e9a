/*
 * Runs the long loading screen. Start hooks two scene controller events and shows one tip with its
 * character image, taken from master data or from four built-in entries. Update cycles three dots
 * once per second. The screen ends when the controller raises its destroy event or when FadeOut
 * finishes its half-second fade. OnDestroy removes both handlers that Start added.
 */
using DG.Tweening;
using Game.Common.Data;
using Game.Common.Factory;
using Game.Common.GlobalData;
using Game.Common.Loading;
using Game.Common.MasterEntities;
using Game.Common.Scene;
using Game.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Common.Loading
{
	public class LongLoadingUI : MonoBehaviour
	{
		private const float DURATION = 0.5f;
		private const string LoadingText = "Now Loading...";
		private const string PercentText = "%";
		public GameObject dot1;
		public GameObject dot2;
		public GameObject dot3;
		public Text message;
		public Image image;
		public CanvasGroup canvasGroup;
		private GameObject bg;
		private float delta;
		private int i;
		private List<MLoadingDescription> talkList = new List<MLoadingDescription>();
		private void Start()
		{
			GameObjectFactory.Create(base.transform);
			SceneConstant.sceneController.sendLoadingProgress += new Delegate.DelegateConstant.IntDelegate(this.LoadingProgressHandler);
			SceneConstant.sceneController.sendDestroyLoadingUI += new Delegate.DelegateConstant.VoidDelegate(this.DestroyLoadingUIHandler);
			this.PrepareData();
		}
		private void PrepareData()
		{
			MLoadingDescription mLoadingDescription = new MLoadingDescription();
			// Clearing first keeps a repeated call from adding the four built-in entries a second
			// time.
			this.talkList.Clear();
			mLoadingDescription.id = 1;
			mLoadingDescription.description = "ランキングは獲得した「ファン数」で決まる。トップを目指すからには、より多くのファンを獲得することだ。";
			mLoadingDescription.image_resource_name = "longloading_taiga";
			mLoadingDescription.m_character_id = 1;
			MLoadingDescription mLoadingDescription2 = new MLoadingDescription();
			mLoadingDescription2.id = 2;
			mLoadingDescription2.description = "本編は全12話で構成されている。本編を読み終わると、エンディングを読むことができるぞ。";
			mLoadingDescription2.image_resource_name = "longloading_toma";
			mLoadingDescription2.m_character_id = 2;
			MLoadingDescription mLoadingDescription3 = new MLoadingDescription();
			mLoadingDescription3.id = 3;
			mLoadingDescription3.description = "5回連続でライブを成功させると、もらえるファン数やエルがアップするフィーバータイムになるぜ。";
			mLoadingDescription3.image_resource_name = "longloading_kanato";
			mLoadingDescription3.m_character_id = 4;
			MLoadingDescription mLoadingDescription4 = new MLoadingDescription();
			mLoadingDescription4.id = 4;
			mLoadingDescription4.description = "「好感度」によって、見られるエンディングが変わるよ。一番良いエンディングを見てほしいな…♪";
			mLoadingDescription4.image_resource_name = "longloading_yu";
			mLoadingDescription4.m_character_id = 8;
			this.talkList.Add(mLoadingDescription);
			this.talkList.Add(mLoadingDescription2);
			this.talkList.Add(mLoadingDescription3);
			this.talkList.Add(mLoadingDescription4);
			// The built-in entries are used only when master data holds no loading descriptions;
			// see RandomTalk.
			MLoadingDescription mLoadingDescription5 = this.RandomTalk();
			this.image.sprite = PrefabImage.Get("Game/Loading/Image/" + mLoadingDescription5.image_resource_name);
			this.message.text = mLoadingDescription5.description;
		}
		/// <summary>
		/// One full cycle takes four seconds. After 1, 2 and 3 seconds, i becomes 1, 2 and 3 and
		/// shows dot1, dot2 and dot3. After the fourth second, i reaches 4, no dot is shown, and
		/// all three are hidden with i reset to 0.
		/// </summary>
		private void Update()
		{
			this.delta += Time.deltaTime;
			if (this.delta >= 1f)
			{
				this.i++;
				if (this.i == 1)
				{
					this.dot1.SetActive(true);
				}
				else if (this.i == 2)
				{
					this.dot2.SetActive(true);
				}
				else if (this.i == 3)
				{
					this.dot3.SetActive(true);
				}
				// delta is set to zero rather than reduced by one, so any time past the full
				// second is dropped.
				this.delta = 0f;
				if (this.i > 3)
				{
					this.i = 0;
					this.DisableDots();
				}
			}
		}
		private void DestroyLoadingUIHandler()
		{
			// Unity's overloaded equality reports a destroyed object as null. Both the controller
			// event and FadeOut's completion callback arrive here.
			if (base.gameObject != null)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		private void LoadingProgressHandler(int i)
		{
		}
		private void DisableDots()
		{
			this.dot1.SetActive(false);
			this.dot2.SetActive(false);
			this.dot3.SetActive(false);
		}
		private void OnDestroy()
		{
			// Removing both handlers stops the scene controller from calling into this destroyed
			// component. Each -= must name the same method as the matching += in Start.
			SceneConstant.sceneController.sendLoadingProgress -= new Delegate.DelegateConstant.IntDelegate(this.LoadingProgressHandler);
			SceneConstant.sceneController.sendDestroyLoadingUI -= new Delegate.DelegateConstant.VoidDelegate(this.DestroyLoadingUIHandler);
		}
		/// <summary>
		/// System.Random.Next(n) returns 0 to n - 1, so with the four built-in entries the index is
		/// 0 to 3. A nonempty master list is always used instead of them.
		/// </summary>
		private MLoadingDescription RandomTalk()
		{
			List<MLoadingDescription> loadingDescription = MasterData.GetLoadingDescription();
			int index;
			MLoadingDescription mLoadingDescription;
			if (loadingDescription.Count == 0)
			{
				index = new System.Random().Next(this.talkList.Count);
				mLoadingDescription = this.talkList[index];
			}
			else
			{
				index = new System.Random().Next(loadingDescription.Count);
				mLoadingDescription = loadingDescription[index];
			}
			return mLoadingDescription;
		}
		public void FadeOut()
		{
			// Fades the group's alpha to 0 over 0.5 seconds, then destroys the object through
			// DestroyLoadingUIHandler.
			this.canvasGroup.DOFade(0f, 0.5f).OnComplete(new TweenCallback(this.DestroyLoadingUIHandler));
		}
	}
}
