/*
 * Gathers callback signatures shared across the game as delegate types nested in one MonoBehaviour
 * class, referred to as DelegateConstant.Name. The class itself has no fields or behaviour.
 */
using UnityEngine;
using Game.Common.Api.Model;
using Game.Api.Model.PlayerSignIn;


namespace Game.Common.Delegate
{
    public class DelegateConstant : MonoBehaviour
    {

        #region BoolDelegate

        public delegate void BoolDelegate(bool b);

        #endregion

        #region AudioClipDelegate

        public delegate void AudioClipDelegate(AudioClip audioClip);

        #endregion

        #region GameObjectDelegate

        public delegate void GameObjectDelegate(GameObject go);

        #endregion

        #region VoidDelegate

        public delegate void VoidDelegate();

        #endregion

        #region AssetBundleDelegate

        public delegate void AssetBundleDelegate(AssetBundle assetBundle);

        #endregion

		#region IntDelegate

		public delegate void IntDelegate(int i);

		#endregion

		#region FloatDelegate

		public delegate void FloatDelegate(int f);

		#endregion

		#region StringDelegate

		public delegate void StringDelegate(string s);
		#endregion

        #region LiveInfo
        /// <summary>
        /// Callback taking a GameObject together with a guest player record. EventLiveInfo below
        /// has the same shape, with an event guest in place of the guest player.
        /// </summary>
        public delegate void LiveInfo(GameObject go, GuestPlayer guest);
        #endregion

        #region EventLiveInfo
        public delegate void EventLiveInfo(GameObject go, EventGuestPlayer eventGuest);
        #endregion


        #region ScenarioChoiceDelegate
        public delegate void ScenarioChoiceDelegate (ScenarioChoice scenarioChoice);
        #endregion
    }
}
