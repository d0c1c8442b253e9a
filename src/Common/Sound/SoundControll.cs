/*
 * Plays sounds described in a master table and keeps track of which ones are playing, so later
 * requests can skip, restart or stop them by name and layer. SoundParser fills the SoundDto
 * singleton from MasterData. CreateSound looks a name up there, applies the entry's single mode to
 * start the sound, then applies its multi mode to stop other layers. Each started sound is a
 * SoundControllLocal that owns its own GameObject and AudioSource, keyed in playingList, while
 * loaded clips are cached by file name. Static BGM and SE flags zero or restore the volumes of
 * registered sounds, and SoundPlayer separately instantiates voice and loop prefabs outside this
 * tracking.
 */
namespace Game.Common.Sound
{
	using Game.Common.Scene;
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System;
	using Game.Common.ConstDef;
	using Game.Common.GlobalData;
	using Game.Common.MasterEntities;
	using Game.Common.Assetbundle;
	using Game.Common.Delegate;

	/// <summary>
	/// It is a MonoBehaviour so it can use Invoke for completion callbacks; obtain it through
	/// getInstance, which attaches it to SceneConstant.coroutine.
	/// </summary>
	public class SoundControll : MonoBehaviour
	{
		/// <summary>
		/// Only getInstance sets this; Awake does not assign it, so a component added any other way
		/// is not this instance.
		/// </summary>
		public static SoundControll instance;

		/// <summary>
		/// Clips are cached by file name from SoundData.SoundName, not by sound name, and a failed
		/// load stays stored as null until CheckCash drops it.
		/// </summary>
		private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip> ();
		/// <summary>
		/// Keys are sound names, with a suffix in MULTIPLE mode. A non-looping entry stays after
		/// its GameObject is destroyed, leaving audioSource equal to null, so every reader checks
		/// that.
		/// </summary>
		private Dictionary<string, SoundControllLocal> playingList = new Dictionary<string, SoundControllLocal> ();

		/// <summary>
		/// One handler is shared by all calls: each CreateSound for a known name replaces it, and a
		/// call without one clears a pending handler, so its scheduled completion then does
		/// nothing.
		/// </summary>
		private DelegateConstant.VoidDelegate soundCompleteHandler;

		/// <summary>
		/// Awake reads these from PlayerPrefs; this class never writes those keys.
		/// </summary>
		private int isBgmOn = 1;
		private int isEfmOn = 1;

		void Awake ()
		{
			isBgmOn = PlayerPrefs.GetInt ("isBgmOn", 1);
			isEfmOn = PlayerPrefs.GetInt ("isEfmOn", 1);

			// The switches toggle, so this turns a flag off only while it is still true;
			// playingList is empty at this point, so only the static flag changes.
			if (0 == isBgmOn) {
				BackgoundMusicSwitch ();
			}
			if (0 == isEfmOn) {
				SoundEffectSwitch ();
			}
		}

		//サウンドコントローラ、 BGM ON OFF
		public static bool BACKGROUNDMUSIC_ON = true;
		//サウンドコントローラ、 SE ON OFF
		public static bool SOUNDEFFECT_ON = true;

		public static SoundControll getInstance ()
		{
			if (instance == null) {
				// AddComponent runs Awake at once when that object is active, so the stored on/off
				// settings apply before the first sound plays.
				instance = SceneConstant.coroutine.AddComponent<SoundControll> ();
			}
			return instance;
		}

		//サウンドを鳴らす
		//name:名前
		//assetBundleName:アッセットバンドル名
		//completeHandler:終了時コールバック
		public void CreateSound (string name, string assetBundleName = "sound", DelegateConstant.VoidDelegate completeHandler = null)
		{
			// A name missing from SoundDto is ignored, and the shared handler is then left
			// unchanged.
			if (string.IsNullOrEmpty (name) || !SoundDto.GetInstance ().SoundList.ContainsKey (name)) {
				return;
			}
			soundCompleteHandler = completeHandler;
			SoundData currentSoundData = SoundDto.GetInstance ().SoundList [name];
			int playModeSingleName = currentSoundData.PlayModeSingle;
			int myLayer = currentSoundData.MyLayer;
			int playModeMultiName = currentSoundData.PlayModeMulti;
			int[] targetLayerName = currentSoundData.TargetLayer;

			// A mode value that is not listed plays nothing, but the multi mode below still runs.
			switch ((PlayVariationSingle)playModeSingleName) {
			case PlayVariationSingle.ONE:
				CreateSoundOne (name, currentSoundData, assetBundleName);
				break;
			case PlayVariationSingle.MULTIPLE:
				CreateSoundMulti (name, currentSoundData, assetBundleName);
				break;
			case PlayVariationSingle.QUIT_AND_START:
				CreateSoundQuitStart (name, currentSoundData, assetBundleName);
				break;
			case PlayVariationSingle.QUITALL_AND_START:
				CreateSoundQuitStartAllinLayer (name, myLayer, currentSoundData, assetBundleName);
				break;
			case PlayVariationSingle.QUITALL_AND_START_AND_NO_REPEAT:
				CreateSoundQuitStartAllinLayerAndNoRepeat (name, myLayer, currentSoundData, assetBundleName);
				break;
			default:
				break;
			}

			// This runs after the new sound is registered, and every branch skips myLayer, so the
			// new sound survives.
			switch ((PlayVariationMulti)playModeMultiName) {
			case PlayVariationMulti.NONE:
				break;
			case PlayVariationMulti.QUIT_ALL:
				QuitAllinOtherLayers (myLayer);
				break;
			case PlayVariationMulti.QUIT_SELECTED:
				QuitSelectedinOtherLayers (myLayer, targetLayerName);
				break;
			case PlayVariationMulti.DECREASE_ALL:
				DecreaseAllinOtherLayers (myLayer);
				break;
			case PlayVariationMulti.DECREASE_SELECTED:
				DecreaseSelectedinOtherLayers (myLayer, targetLayerName);
				break;
			default:
				break;
			}
		}

		//名前がかぶらず鳴っていないものをならす
		//name:名称
		//
		//ロングタップ、高速連打などに対応
		public void CreateSoundOne (string name, SoundData soundData, string assetBundleName)
		{
			// Skips when this exact key is registered, so a long press or fast repeated taps don't
			// stack copies. A one-shot that has ended, its sound object destroyed, is dropped first.
			if (playingList.ContainsKey (name) && playingList [name].audioSource == null) {
				playingList.Remove (name);
			}
			if (!playingList.ContainsKey (name)) {
				PlaySoundRegist (name, soundData, assetBundleName);
			}
		}

		//同じ名前が存在してもならす
		//連続してタップされるのに対応
		//name:名称
		//
		//それ以外、プチ高速連打などに対応
		public void CreateSoundMulti (string name, SoundData soundData, string assetBundleName)
		{
			// Suffixes are appended, not replaced: if "se" is taken it tries "se1", then "se12",
			// then "se123", until the key is free for Dictionary.Add.
			int i = 1;
			while (playingList.ContainsKey(name)) {
				name += Convert.ToString (i);
				i ++;
			}
			PlaySoundRegist(name, soundData, assetBundleName);
		}

		public void CreateSoundQuitStart (string name, SoundData soundData, string assetBundleName)
		{
			// A sound of the same name stops first. The new one is registered, so the layer
			// switches, SetVolume and the delete methods reach it.
			if (playingList.ContainsKey (name)) {
				DeleteFromPlayinglist (name);
			}
			PlaySoundRegist (name, soundData, assetBundleName);
		}

		//どれかが鳴っていなかったら、すべてストップして再生
		//タイトルBGM用
		//name:名称
		//myLayer:レイヤー
		//
		//同じサウンドのときは止めずに立て直し
		public void CreateSoundQuitStartAllinLayerAndNoRepeat (string name, int mylayer, SoundData soundData, string assetBundleName)
		{
			// A sound of the same name still playing in this layer makes the method return before
			// anything stops, so a repeated title BGM carries on; an ended one-shot is replaced.
			// Keys are collected first because removing from the dictionary while enumerating it
			// throws.
			List<string> deleteList = new List<string> ();
			foreach (KeyValuePair<string, SoundControllLocal> pair in playingList) {
				if (pair.Value.myLayer == mylayer) {
					if (pair.Key == name && pair.Value.audioSource != null) {
						return;
					}
					deleteList.Add (pair.Key);
				}
			}
			DeleteListFromPlayinglist (deleteList);
			PlaySoundRegist (name, soundData, assetBundleName);
		}

		//指定したサウンドタイプの音量を変更する
		//soundType:SoundType
		//volume:変更する音量
		// BGM 1
		// SE 2
		// voice 3
		public void SetVolume (SoundType soundType, float volume)
		{	
			// Only registered sounds with a live source change. Sounds started later take their
			// volume from PlayerPrefs, and a later BGM or SE switch sets 0 or DefaultVolume
			// instead. The enum value must equal the layer numbers used in the master data.
			foreach (KeyValuePair<string, SoundControllLocal> pair in playingList) {
				if (pair.Value.myLayer == (int)soundType && pair.Value.audioSource != null) {
					pair.Value.audioSource.volume = volume;
				}
			}
		}

		//すべてのサウンドをストップして再生
		//name:名称
		//myLayer:レイヤー
		//
		//ゲームスタートなど
		public void CreateSoundQuitStartAllinLayer (string name, int mylayer, SoundData soundData, string assetBundleName)
		{
			// Every entry in the layer stops, including one of the same name, unlike the NoRepeat
			// variant.
			List<string> deleteList = new List<string> ();
			foreach (KeyValuePair<string, SoundControllLocal> pair in playingList) {
				if (pair.Value.myLayer == mylayer) {
					deleteList.Add (pair.Key);
				}
			}
			DeleteListFromPlayinglist (deleteList);
			PlaySoundRegist (name, soundData, assetBundleName);
		}

		//自分以外のレイヤーをすべてストップする
		//mylayer:自分のレイヤー
		public void QuitAllinOtherLayers (int mylayer)
		{
			// Ended one-shots in other layers are collected too, which drops their entries from
			// playingList.
			List<string> deleteList = new List<string> ();
			foreach (KeyValuePair<string, SoundControllLocal> pair in playingList) {
				if (pair.Value.myLayer != mylayer) {
					deleteList.Add (pair.Key);
				}
			}
			DeleteListFromPlayinglist (deleteList);
		}

		//自分以外の指定したレイヤーをストップする
		//mylayer:自分のレイヤー
		//targetLayer:指定レイヤーの配列
		public void QuitSelectedinOtherLayers (int mylayer, int[] targetLayer)
		{
			List<string> deleteList = new List<string> ();
			foreach (KeyValuePair<string, SoundControllLocal> pair in playingList) {
				if (pair.Value.myLayer != mylayer) {
					// targetLayer must be non-null once any sound of another layer is registered;
					// the first match queues the key, and break keeps it from being queued twice.
					for (int i = 0; i < targetLayer.Length; i ++) {
						if (pair.Value.myLayer == targetLayer [i]) {
							deleteList.Add (pair.Key);
							break;
						}
					}
				}
			}
			DeleteListFromPlayinglist (deleteList);
		}

		//自分以外のレイヤーすべてを減らす
		//mylayer:自分のレイヤー
		public void DecreaseAllinOtherLayers (int mylayer)
		{
		}

		//自分以外の指定したレイヤーを減らす
		//mylayer:自分のレイヤー
		//targetLayer:指定レイヤーの配列
		public void DecreaseSelectedinOtherLayers (int mylayer, int[] targetLayer)
		{
		}

		/// <summary>
		/// A null clip plays nothing, registers nothing and schedules no completion. The completion
		/// fires one clip length after the latest sound given a handler, also for looping clips.
		/// Dictionary.Add throws on a duplicate key, so callers must free or uniquify the key first.
		/// </summary>
		private void PlaySoundRegist (string name, SoundData soundData, string assetBundleName, bool needAddToPlayingList = true)
		{
			AudioClip audioclip = GetAudioClip (soundData, assetBundleName);
			if (audioclip == null) {
				return;
			}
			
			SoundControllLocal controller = new SoundControllLocal (audioclip, soundData);
			// BGM-layer sounds follow BACKGROUNDMUSIC_ON; every other layer, voice included,
			// follows SOUNDEFFECT_ON.
			if (soundData.MyLayer == (int)SoundType.BGM ? !BACKGROUNDMUSIC_ON : !SOUNDEFFECT_ON) {
				controller.DisableSoundVolume ();
			}
			if (soundCompleteHandler != null) {
				CancelInvoke ("CompleteHandler");
				Invoke ("CompleteHandler", audioclip.length);
			}
			if (needAddToPlayingList) {
				playingList.Add (name, controller);
			}
		}

		/// <summary>
		/// Invoke calls this by its string name, so renaming it stops completion callbacks without
		/// any compile error.
		/// </summary>
		private void CompleteHandler ()
		{
			if (soundCompleteHandler != null) {
				soundCompleteHandler ();
			}
			soundCompleteHandler = null;
		}

		private AudioClip GetAudioClip (SoundData soundData, string assetBundleName)
		{
			string[] soundNames = soundData.SoundName;
			// Random.Range with ints excludes the maximum, so the index runs from 0 to Length-1;
			// entries from SoundParser hold one name, giving index 0. An empty SoundName array
			// throws here.
			string soundName = soundNames [UnityEngine.Random.Range (0, soundNames.Length)];
			AudioClip myAudioClip = CheckCash (soundName);
			
			//キャッシュになければ読み込み
			if (myAudioClip == null) {
				myAudioClip = LoadSound (soundName, assetBundleName);
			}
			return myAudioClip;
		}

		private AudioClip CheckCash (string name)
		{
			AudioClip audioClip = null;
			// A cached null, from a failed load or from an unloaded clip that Unity compares equal
			// to null, is removed and reported as a miss, so the next LoadSound tries again.
			if (audioClips.ContainsKey (name) && audioClips [name] == null) {
				//ファイルがないとnull
				audioClips.Remove (name);

			} else if (audioClips.ContainsKey (name)) {
				audioClip = audioClips [name];
			}
			return audioClip;
		}

		private AudioClip LoadSound (string name, string assetBundleName)
		{
			if (!audioClips.ContainsKey (name)) {
				AudioClip audioClip;
				// A non-empty bundle name loads through AssetBundleAudioClipFetcher; an empty or
				// null one loads from Resources under Game/Common/Sound.
				if (!string.IsNullOrEmpty (assetBundleName)) {
					audioClip = AssetBundleAudioClipFetcher.GetInstance ().GetAudioClip (name, assetBundleName);
				} else {
					audioClip = Resources.Load ("Game/Common/Sound/" + name) as AudioClip;
				}
				// The result is added even when it is null, so the miss is remembered until
				// CheckCash clears it on the next request.
				audioClips.Add (name, audioClip);
				return audioClip;
			} else {
				return audioClips [name];
			}
		}

		//再生中リストから削除
		public void DeleteFromPlayList (string name)
		{
			if (playingList == null || !playingList.ContainsKey (name)) {
				return;
			}

		}

		private void DeleteListFromPlayinglist (List<string> strAry)
		{
			if (strAry.Count == 0) {
				return;
			}
			foreach (string str in strAry) {
				DeleteFromPlayinglist (str);
			}
		}

		//コントローラからサウンドをストップしてリストから削除
		public void DeleteFromPlayinglist (string name)
		{
			// This throws KeyNotFoundException for an unregistered name, so callers check
			// ContainsKey or pass keys taken from playingList.
			playingList [name].DestroySound ();
			playingList.Remove (name);
		}

		//すべてのサウンドをストップしてリストから削除
		public void DeleteAllSounds ()
		{
			// Entries leave the playing list through these delete methods, or when CreateSoundOne
			// finds its one-shot ended, not when a one-shot ends on its own.
			foreach (SoundControllLocal localSoundController in playingList.Values) {
				localSoundController.DestroySound ();
			}
			playingList.Clear ();
		}

		/// <summary>
		/// Each call flips BACKGROUNDMUSIC_ON. Off sets playing BGM-layer sounds to 0. On restores
		/// SoundData.DefaultVolume, not the stored BGM_VOLUME. Sounds started while it is off start
		/// at 0.
		/// </summary>
		public void BackgoundMusicSwitch ()
		{
			if (BACKGROUNDMUSIC_ON) {
				foreach (SoundControllLocal localSoundController in playingList.Values) {
					// Ended one-shots keep their entry with a destroyed source, and the null check
					// skips them.
					if (localSoundController.myLayer == (int)SoundType.BGM && localSoundController.audioSource != null) {
						localSoundController.DisableSoundVolume ();
					}
				}
				BACKGROUNDMUSIC_ON = false;
			} else {
				foreach (SoundControllLocal localSoundController in playingList.Values) {
					if (localSoundController.myLayer == (int)SoundType.BGM && localSoundController.audioSource != null) {
						localSoundController.RestoreSoundVolume ();
					}
				}
				BACKGROUNDMUSIC_ON = true;
			}
		}

		/// <summary>
		/// This mirrors the BGM switch for every layer other than BGM, voice included: off zeroes
		/// volumes and flips SOUNDEFFECT_ON, and on restores each sound's DefaultVolume.
		/// </summary>
		public void SoundEffectSwitch ()
		{
			if (SOUNDEFFECT_ON) {
				foreach (SoundControllLocal localSoundController in playingList.Values) {
					if (localSoundController.myLayer != (int)SoundType.BGM && localSoundController.audioSource != null) {
						localSoundController.DisableSoundVolume ();
					}
				}
				SOUNDEFFECT_ON = false;
			} else {
				foreach (SoundControllLocal localSoundController in playingList.Values) {
					if (localSoundController.myLayer != (int)SoundType.BGM && localSoundController.audioSource != null) {
						localSoundController.RestoreSoundVolume ();
					}
				}
				SOUNDEFFECT_ON = true;
			}
		}
	}

	/// <summary>
	/// The constructor starts playback, so building one is what plays a sound.
	/// </summary>
	public class SoundControllLocal
	{
		public AudioSource audioSource;
		private GameObject soundObj;
		public int myLayer; //音量設定用
		public float defaultVolume;

		public SoundControllLocal (AudioClip acclip, SoundData sd)
		{
			// Each sound gets its own GameObject, so stopping it means destroying that object.
			soundObj = new GameObject (acclip.name + "_sound");
			audioSource = soundObj.AddComponent<AudioSource> ();
			
			audioSource.clip = acclip;
			// Only Loop == 1 loops; any other value plays once.
			audioSource.loop = sd.Loop == 1 ? true : false;

			// Layers 30, 20 and 10 read their stored volume, e.g. SE_VOLUME 80 gives 0.8; other
			// layers keep the AudioSource default volume of 1.
			switch (sd.MyLayer) {
			case 30:
				audioSource.volume = PlayerPrefs.GetInt ("BGM_VOLUME", Constants.DEFAULT_BGM_VOLUME) / (float)Constants.BGM_DENOMINATOR;
				break;
			case 20:
				audioSource.volume = PlayerPrefs.GetInt ("SE_VOLUME", Constants.DEFAULT_SE_VOLUME) / 100f;
				break;
			case 10:
				audioSource.volume = PlayerPrefs.GetInt ("VOICE_VOLUME", Constants.DEFAULT_VOICE_VOLUME) / 100f;
				break;
			default:
				break;
			}

			// Playback starts here, before PlaySoundRegist zeroes the volume when the matching
			// flag is off.
			audioSource.Play ();
			
			myLayer = sd.MyLayer;
			defaultVolume = sd.DefaultVolume;
			//再生終了したらすぐ削除
			// loop = 1 だったら削除しない
			if (!audioSource.loop) {
				// The object is destroyed one clip length after the start; looping sounds live
				// until DestroySound.
				MonoBehaviour.Destroy (soundObj, audioSource.clip.length);
			}
		}

		//サウンドオフ
		public void DisableSoundVolume ()
		{
			audioSource.volume = 0f;
		}

		//サウンド戻し
		public void RestoreSoundVolume ()
		{
			audioSource.volume = defaultVolume;
		}


		public void DestroySound ()
		{			
			// Looping sounds stop only here; the caller removes the list entry.
			GameObject.DestroyObject (soundObj);
		}

	}

	/// <summary>
	/// This lazy singleton holds the sound table keyed by name.
	/// </summary>
	public class SoundDto
	{

		private static SoundDto soundDtoInstance;

		private SoundDto ()
		{
		}

		public static SoundDto GetInstance ()
		{
			if (soundDtoInstance == null) {
				soundDtoInstance = new SoundDto ();
				// This calls GetInstance again after the field is set, so that call returns at
				// once with the new object instead of recursing.
				GetInstance ().SoundList = new Dictionary<string, SoundData> ();
			}
			return soundDtoInstance;
		}

		public static void DestroyInstance ()
		{
			// The next GetInstance builds a fresh, empty SoundList, so Parse has to run again.
			soundDtoInstance = null;
		}

		//ファクトリで使うコンテンツのプロパティ
		public Dictionary<string, SoundData> SoundList {
			get;
			set;
		}
	}

	//サウンドクラス
	//再生に使う
	public class SoundData
	{
		public int ID;
		public string Name;
		public string[] SoundName;
		/// <summary>
		/// CreateSound casts these to PlayVariationSingle and PlayVariationMulti.
		/// </summary>
		public int PlayModeSingle;
		public int PlayModeMulti;
		public float DefaultVolume;
		public int MyLayer;
		public int[] TargetLayer;
		public int VolumeReductionRate;
		public int Loop;

		public SoundData (int id, String name, string[] soundName, int playModeSingle, int playModeMulti, float defaultVolume, int myLayer, int[] targetLayer, int volumeReductionRate, int loop)
		{
			this.ID = id;
			this.Name = name;
			this.SoundName = soundName;
			this.PlayModeSingle = playModeSingle;
			this.PlayModeMulti = playModeMulti;
			this.DefaultVolume = defaultVolume;
			this.MyLayer = myLayer;
			this.TargetLayer = targetLayer;
			this.VolumeReductionRate = volumeReductionRate;
			this.Loop = loop;
		}
	}

	//サウンドマスターパーサ
	//マスターからサウンドを生成
	public class SoundParser
	{
		public SoundParser ()
		{
		}

		public static void Parse ()
		{
			// Each master row yields one-element SoundName and TargetLayer arrays. Names become
			// keys via Dictionary.Add, so a repeated name, or a second Parse without
			// DestroyInstance, throws.
			foreach (DictionaryEntry pair in MasterData.soundHb) {
				MSound ms = pair.Value as MSound;
				SoundDto.GetInstance ().SoundList.Add (ms.Name, new SoundData (ms.id, ms.Name, new string[]{ ms.SoundName },
					ms.PlayModeSingle, ms.PlayModeMulti, ms.DefaultVolume, ms.Layer, new int[]{ ms.TargetLayer }, ms.VolumeReductionRate, ms.Loop));
			}
		}
	}

	//カットイン用サウンド
	public class SoundPlayer
	{
		private static SoundPlayer SOUNDPLAYER;

		/// <summary>
		/// loopGo holds the background loop and lastGo the latest voice; each Play destroys the
		/// previous voice, so only one plays at a time.
		/// </summary>
		GameObject loopGo, lastGo;
		//ボイス増えるたびに修正
		string[] titleArray = new string[]
		{
			"cv01_title",
			"cv02_title",
			"cv04_title",
			"cv08_title"
		};

		public SoundPlayer ()
		{
		}

		//シングルトン
		public static SoundPlayer GetInstance ()
		{
			if (SOUNDPLAYER == null) {
				SOUNDPLAYER = new SoundPlayer ();
			}
			return SOUNDPLAYER;
		}

		public void Play ()
		{
			// The title voice is picked at random from titleArray.
			GameObject cuttinGo = GetSound (titleArray [UnityEngine.Random.Range (0, titleArray.Length)]);
			cuttinGo.GetComponent <AudioSource> ().volume = PlayerPrefs.GetInt ("VOICE_VOLUME", Constants.DEFAULT_VOICE_VOLUME) / 100f;
			UnityEngine.Object.Destroy (lastGo);
			lastGo = cuttinGo;
		}

		public void Play (string soundName)
		{
			GameObject cuttinGo = GetSound (soundName);
			cuttinGo.GetComponent <AudioSource> ().volume = PlayerPrefs.GetInt ("VOICE_VOLUME", Constants.DEFAULT_VOICE_VOLUME) / 100f;
			UnityEngine.Object.Destroy (lastGo);
			lastGo = cuttinGo;
		}

		public void PlayBg ()
		{
			// This blocks a second loop. After ClearSound destroys it, Unity's equality makes
			// loopGo compare equal to null, so it can start again.
			if (loopGo != null) {
				return;
			}
			loopGo = GetSound ("love");
			loopGo.GetComponent <AudioSource> ().volume = PlayerPrefs.GetInt ("BGM_VOLUME", Constants.DEFAULT_BGM_VOLUME) / (float)Constants.BGM_DENOMINATOR;
		}

		private GameObject GetSound (string name)
		{
			// Resources.Load returns null for a missing prefab, and Instantiate then throws.
			return UnityEngine.Object.Instantiate (Resources.Load ("Game/Common/Prefab/" + name + "_sound"))as GameObject;
		}

		public void ClearSound ()
		{
			// The fields are not reset; they compare equal to null once the objects are destroyed.
			UnityEngine.Object.Destroy (loopGo);
			UnityEngine.Object.Destroy (lastGo);
		}
	}
}
