/*
 * Fills an album dialog from one of three album info models, chosen by the runtime type of the
 * object passed in. CG entries show a title and load their image from the album bundle, and they
 * show a voice icon when a voice resource is named. Scenario entries load an image when one is
 * named; otherwise they replace the title and image with a text block. Music entries show a title
 * and image, and any other object leaves the dialog unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Scroll;
using Game.Common.Assetbundle;

namespace Game.Main.Album
{
	/// <summary>
	/// アルバムIMGのダイアログ
	/// </summary>
	public class AlbumDlg : MonoBehaviour
	{
		//タイトル
		public Text title;
		//ボイスのIMG
		public GameObject voiceImg;
		//ボイスのボタン
		public Button speaker;
		//メインのIMG
		public Image image;
		//もしIMGが無い時のコンテンツのText
		public Text content;

		private string voiceName;
		/// <summary>
		/// 渡されたデータにより、UIを表示する
		/// </summary>
		/// <param name="obj"></param>
		public void SetData(object obj)
		{
			bool v;
			if (obj is Common.Api.Model.BELAlbumCgInfo)
			{
				Common.Api.Model.BELAlbumCgInfo cgInfo = obj as Common.Api.Model.BELAlbumCgInfo;
				title.text = cgInfo.title;
				// An empty or null voice name hides the voice icon.
				v = string.IsNullOrEmpty(cgInfo.voice_resource_name) ? false : true;
				voiceImg.SetActive(v);
				voiceName = cgInfo.voice_resource_name;
				// Only CG entries wire the speaker button, so it does nothing for scenario or
				// music entries.
				speaker.onClick.AddListener(Speaker);
				// Each load adds its own AssetBundleSpriteSetter to this object, which places the
				// sprite from the album bundle into image.
				gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(
				        AssetBundleName.album.ToString(), cgInfo.image_resource_name, image);
			}
			else if (obj is Common.Api.Model.BELAlbumScenarioInfo)
			{
				Common.Api.Model.BELAlbumScenarioInfo scenarioInfo = obj as Common.Api.Model.BELAlbumScenarioInfo;
				title.text = scenarioInfo.title;
				v = false;
				voiceImg.SetActive(v);
				if (!string.IsNullOrEmpty(scenarioInfo.image_resource_name))
				{
					gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(
					        AssetBundleName.album.ToString(), scenarioInfo.image_resource_name, image);
				}
				else
				{
					// Without an image, the title moves into content, followed on a new line by a
					// fixed message.
					title.gameObject.SetActive(false);
					content.gameObject.SetActive(true);
					image.gameObject.SetActive(false);
					content.text =  scenarioInfo.title + "\n" + Common.Language.LanguageJP.ALBUM_DLG_CONTENT;
				}
			}
			else if (obj is Common.Api.Model.BELAlbumMusicInfo)
			{
				Common.Api.Model.BELAlbumMusicInfo albumMusic = obj as Common.Api.Model.BELAlbumMusicInfo;
				title.text = albumMusic.title;
				v = false;
				voiceImg.SetActive(v);
				gameObject.AddComponent<AssetBundleSpriteSetter>().CreateSprite(
				        AssetBundleName.album.ToString(), albumMusic.image_resource_name, image);
			}
		}

		private void Speaker()
		{
			// Plays the voice name saved by the CG branch from the sound bundle.
			Common.Sound.SoundControll.getInstance().CreateSound(voiceName, "sound");
		}

	}
}
