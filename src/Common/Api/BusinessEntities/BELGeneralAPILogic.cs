/*
 * Base MonoBehaviour for one business-server call. A subclass builds the JSON body in
 * SendAPIRequest and applies the reply in UpdateLocalDataAndCallDelegateFunction, while this class
 * posts the request, shows and removes a loading indicator, and routes the reply. Setting launch
 * makes the next Update call SendAPIRequest, which ends in the generic SendAPIRequest<T>, and
 * Networker hands the reply to HttpResponse. A reply without an error code goes through
 * UnityApiSucceed, where the system code can trigger popups, a server switch, a restart or a
 * re-send before the subclass sees the data; error codes and HTTP failures end in popups. The
 * static apiIsOver allows one request in flight across all instances, and the static
 * isShowErrorPopUp keeps the network-error popup from stacking.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Game.Common.Api.Model;

using Game.Common.Loading;
using Game.Common.Net;
using Game.Common.Popup;
using Game.Common.Data;
using Game.Common.Language;
using Game.Common.Delegate;
using Game.Common.ConstDef;
using Game.Common.Util;
using Game.Common.GlobalData;
using Game.Common.Scene;

using Game.Util;

using Game.Main.Jacket;
using Game.Manager;

using Game.DownloadPlugin.Download.Manager;

using Game.Api.Model.PlayerSignIn;

using Game.Events.Jacket;

using Game.Tutorial;

namespace Game.Common.Api.BusinessEntities{
	public abstract class BELGeneralAPILogic : MonoBehaviour {	
		/// <summary>
		/// Shared by every instance of every subclass. It is false from the moment a request is
		/// posted until HttpResponse runs, and while it is false any further
		/// SendAPIRequest&lt;T&gt; call returns without sending.
		/// </summary>
		public static bool apiIsOver = true;

		/// <summary>
		/// Set when the network-error popup is shown and cleared by ErrorHandler when that popup is
		/// dismissed, so a second failing call in the meantime adds no extra popup.
		/// </summary>
		public static bool isShowErrorPopUp=false;
		
		public bool showPopupAtLayer = true;
		/// <summary>
		/// longLoading takes priority over shortLoading. HttpResponse reads both flags again to
		/// dispose the same manager that SendAPIRequest&lt;T&gt; created.
		/// </summary>
		public bool shortLoading = true;
		public bool longLoading = false; 
		public bool needLoadingView = true;
		/// <summary>
		/// When false, a failed call destroys this component instead of letting the error popup
		/// send the request again.
		/// </summary>
		public bool needResent = true;
		public bool usesGenericErrorPopup = true;
		public delegate void ErrorPopupCallBackFunc();
		public delegate void FunctionDel(bool succeed,object obj);
		/// <summary>
		/// Set to true to start the call on the next frame. Update clears it before sending, so the
		/// request goes out once per setting.
		/// </summary>
		public bool launch=false;
		/// <summary>
		/// Subclasses invoke this with a success flag and the raw response object.
		/// </summary>
		public FunctionDel functionDel;
		public ErrorPopupCallBackFunc errorCallBack;
		
		/// <summary>
		/// url and json keep the last posted endpoint and body so that ReSendRequest can repeat the
		/// call.
		/// </summary>
		private string json;
		private string url;
		
		
		void Start ()
		{
			
		}
		
		void Update ()
		{
			if (launch) {
				launch = false;
				if (needLoadingView) {
				}
				this.SendAPIRequest ();
				
			}
		}
		
		public abstract void SendAPIRequest ();
		
		public abstract void UpdateLocalDataAndCallDelegateFunction(object obj);
		
		/// <summary>
		/// Posts parameterJson to the business server, with apiUrl formatted into
		/// ServiceConfig.BUSINESS_SERVER_STRING, and expects a reply of type T. The coroutine later
		/// calls HttpResponse with the result.
		/// </summary>
		protected void SendAPIRequest<T>(string apiUrl, string parameterJson) where T:Response
        {
			// While any instance still has a request pending, the call is dropped silently.
			if(apiIsOver == false)
				return;
			
			apiIsOver = false;
			
			// These are stored before posting because ReSendRequest and the 210 branch reuse them.
			url = apiUrl;
			json = parameterJson;
			StartCoroutine (Networker.Post<T>(string.Format(ServiceConfig.BUSINESS_SERVER_STRING, apiUrl), parameterJson, HttpResponse));

			if(longLoading)
			{
				LongLoadingManager.Create ();
			}else if(shortLoading)
			{
                ShortLoadingManager.Create();
			}

		}
		
		/// <summary>
		/// Callback from Networker.Post. It clears apiIsOver before anything else, so a re-send
		/// triggered from the handlers below is not dropped.
		/// </summary>
		protected void HttpResponse(object obj, string status)
        {
            apiIsOver = true;

            // This mirrors the branch in SendAPIRequest<T>. longLoading and shortLoading must
            // therefore stay unchanged while a request is pending, or a different manager would be
            // disposed.
            if(longLoading)
            {
				LongLoadingManager.Dispose ();
			}else if(shortLoading)
			{
				ShortLoadingManager.Dispose ();
			}
            if (status.Equals(Networker.OK))
            {


                // On an OK status the body is read as a Response. A null code sends it to
                // UnityApiSucceed, and any other code goes to UnityApiError as the error message.
                Response response = obj as Response;
                //如果是OK, 
                if (response.code == null)
                {
					UnityApiSucceed(obj);
                }
                else
                {
					UnityApiError(response);
				}
            }else
            {
				// Any non-OK status, where obj carries the failure text rather than a parsed
				// response.
				UnityHttpError(obj);
            }

			// This runs after the handlers, so the callbacks above still see the previous token. A
			// null token is stored as an empty string, and if obj is neither response type the
			// token is left unchanged.
			PlayerSignInResponse playerSignIn = obj as PlayerSignInResponse;
			BELResponse belResponse = obj as BELResponse;
			//更改本地存储的accessToken
			if(belResponse != null)
			{
				PlayerSenceData.accessToken = belResponse.SYSTEM_INFO.access_token == null ? string.Empty : belResponse.SYSTEM_INFO.access_token;
			}else if(playerSignIn != null)
            {
				PlayerSenceData.accessToken = playerSignIn.SYSTEM_INFO.access_token == null ? string.Empty : playerSignIn.SYSTEM_INFO.access_token;
			}
            
        }

		/// <summary>
		/// Handles a reply without an API error. The news display time is updated for every such
		/// reply, and an expired event short-circuits to the my-page handling. Otherwise the system
		/// code picks the branch; SystemCode returns 0 for unknown reply types, which falls into
		/// the final branch.
		/// </summary>
		private void UnityApiSucceed(object obj){
			int code = SystemCode (obj);
			NewsManager.UpdateDisplayeTime (obj);
			//事件过期，所有的返回都 返回 过时时间
			if (IsEventExpire (obj)) {
				EventExpireDetectiveManager.CreateMyPage();
				return;
			}

			// 209 shows a popup whose OK button opens the app store; the reply is not applied and
			// the delegate is not called.
			if (code == 209)
            {
				string content = LanguageJP.APP_UPDATE_TITLE;
				string description = LanguageJP.APP_UPDATE_CONTENT;
				List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(AppManager.GetInstance().OpenAppStore),true,true)};
				PopupDlgController.Popup(content, description, btnsList, false);
			}
            else if (code == 210)
            {
				ServiceConfig.COMMON_SERVER_IP_ADDRESS = "http://" + SystemReview(obj);
				ServiceConfig.BUSINESS_SERVER_STRING = ServiceConfig.COMMON_SERVER_IP_ADDRESS + "{0}";
				Constants.isCode210 = true;
                ReSendRequest(obj);
            }else if(code == 211)
            {
                // 211, 208 and 406 each show a popup whose OK button restarts the game; the reply
                // is not applied.
                string content = LanguageJP.SYNCHRONIZE_TITLE;
                string description = LanguageJP.SYNCHRONIZE_CONTENT;
                List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(RestartApp),true,true)};
                PopupDlgController.Popup(content, description, btnsList, false);
            }else if(code == 205)
            {
                //弹窗提示资源更新，点击OK，重置下载文件，重启app
                string content = LanguageJP.RESOURCE_UPDATE_TITLE;
                // 205 runs Error205 on OK, which removes the resource version files before
                // restarting.
                string description = LanguageJP.RESOURCE_UPDATE_CONTENT;
                List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(Error205),true,true)};
                PopupDlgController.Popup(content, description, btnsList, false);
            }else if(code == 208)
            {
				string content = LanguageJP.MIGRATION_TITLE;
				string description = LanguageJP.MIGRATION_CONTENT;
				List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(RestartApp),true,true)};
                PopupDlgController.Popup(content, description, btnsList, false);
            }else if(code == 511)
            {
                //systemCode 511
                SystemCode511(obj);
            }else if(code == 406)
            {
                //回到title，显示对话框
                string content = LanguageJP.LOGIN_TIMEOUT_TITILE;
                string description = LanguageJP.LOGIN_TIMEOUT_CONTENT;
                List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(RestartApp),true, true)};
                PopupDlgController.Popup(content, description, btnsList, false);
            }else
            {
                // Any other code is a normal reply. Unity defers Destroy to the end of the frame,
                // so the subclass still applies the data and calls its delegate afterwards.
                UnityEngine.Object.Destroy(this);
                //没有特殊情况，客户端本地缓存返回数据，回调设置了的函数
                this.UpdateLocalDataAndCallDelegateFunction(obj);
            }
            
            
		}
		
        /// <summary>
        /// 511 shows the maintenance title and description from API_INFO; both stay empty for other
        /// reply types. OK re-sends the stored request without a response object.
        /// </summary>
        private void SystemCode511(object obj)
        {
            string title = string.Empty;

            string description = string.Empty;
			

			PlayerSignInResponse playerSignIn = obj as PlayerSignInResponse;
			BELResponse belResponse = obj as BELResponse;
			if(playerSignIn != null)
            {
				title = playerSignIn.API_INFO.maintenance_info.title;
				description = playerSignIn.API_INFO.maintenance_info.description;
			}else if(belResponse != null)
            {
				title = belResponse.API_INFO.maintenance_info.title;
				description = belResponse.API_INFO.maintenance_info.description;
			}            

			string content = title;
            string desc = description;
            List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(() => ReSendRequest()),true,true)};
            PopupDlgController.Popup(content, desc, btnsList, false);
        }

        /// <summary>
        /// Called for a non-OK HTTP status. Without needResent the component is marked for
        /// destruction, but the popup below is still shown. The text before the first space is
        /// taken as the status: "503 Service Unavailable" gives "503" and the network-error popup,
        /// while an unlisted value such as "502" goes to OtherError.
        /// </summary>
        private void UnityHttpError(object obj)
        {
            if(!needResent)
            {
                GameObject.Destroy(this);
            }

            string[] errors = obj.ToString().Split(' ');
            string errorCode = errors[0];
            switch (errorCode)
            {
				case "400":
				case "401":
				case "403":
				case "404":
				case "406":
				case "408":
				case "500":
				case "501":
				case "503":
				case "504":
					{
						AccessError();
						break;
					}
				default:
					{
						OtherError(errorCode);
					}break;
            }
            
        }

        /// <summary>
        /// Repeats the last call from the stored url and json, choosing the reply type by url:
        /// "signin" expects PlayerSignInResponse and other urls expect BELResponse. A url
        /// containing "systeminfo" is not posted again; obj is passed straight to the subclass, and
        /// obj is null when this is called without an argument.
        /// </summary>
        private void ReSendRequest(object obj = null)
        {
            if(url.Contains("systeminfo"))
            {
                this.UpdateLocalDataAndCallDelegateFunction(obj);
            }            
            else if(url.Contains("signin"))
            {
				this.SendAPIRequest<PlayerSignInResponse> (url, json);
            }
            else
            {
				this.SendAPIRequest<BELResponse> (url, json);
            }       
        }
        
        /// <summary>
        /// OK handler of the network-error popup. It clears the shared flag so the next failure can
        /// show the popup again, then re-sends only if needResent is set.
        /// </summary>
        private void ErrorHandler()
        {
		    BELGeneralAPILogic.isShowErrorPopUp=false;
			if(needResent)
				ReSendRequest();
        }


		#region Error
		/// <summary>
		/// Deletes both resource version files before restarting, so the restart finds neither of
		/// them.
		/// </summary>
		protected virtual void Error205()
		{
			FileManager.DeleteFile (FileManager.PathFormat ("ResFileVersionInfo.csv"));
			FileManager.DeleteFile (FileManager.PathFormat ("ResFileVersionInfoNew.csv"));
			SceneConstant.gameStartup.Restart ();
		}
        
        protected virtual void RestartApp()
        {
			SceneConstant.gameStartup.Restart();
        }

		/// <summary>
		/// Shown at most once until ErrorHandler clears the shared flag. A second failure in the
		/// meantime gets no popup and no resend.
		/// </summary>
		protected virtual void AccessError(){
			if(!BELGeneralAPILogic.isShowErrorPopUp)
			{
				string content = LanguageJP.NETWORK_ERROR_DLG_TITLE;
				string description = LanguageJP.NETWORK_ERROR_DLG_CONTENT;
                List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN,new DelegateConstant.VoidDelegate(ErrorHandler),true,true)};
                PopupDlgController.Popup(content, description, btnsList,false);

				BELGeneralAPILogic.isShowErrorPopUp=true;
			}
		}
		protected virtual void Error401(){
		}
		
		protected virtual void Error403(){
		}
		
		protected virtual void Error404(){
		}
		protected virtual void Error404PopupCallback(){
		}
		protected virtual void Error406(){
		}
		
		protected virtual void Error408(){
		}
		protected virtual void Error408PopupCallback(){
		}
		
		protected virtual void Error504(){
		}
		protected virtual void Error504PopupCallback(){
		}
		
		private void Maintenance(){
		}
		private void CloseMaintenance(){
		}

		
		/// <summary>
		/// Shows the common error popup with errorMsg formatted into its text. The OK button has no
		/// callback, so nothing is re-sent from here.
		/// </summary>
		protected virtual void OtherError(object errorMsg)
		{
			string content = LanguageJP.COMMON_ERROR_TITLE;
			string description = string.Format(LanguageJP.COMMON_ERROR_CONTENT, errorMsg.ToString());
            List<ConfirmButton> btnsList = new List<ConfirmButton> { new ConfirmButton(ConfirmButtonType.YesBtn, LanguageJP.OK_BTN, null,true,true) };
			PopupDlgController.Popup(content, description, btnsList, false);
			
			if(!needResent)
			{
				GameObject.Destroy(this);
			}
		}
		
		/// <summary>
		/// API-level error: the reply's code becomes the message of the common error popup.
		/// </summary>
		private void UnityApiError(Response response)
		{
			OtherError(response.code);
			if(!needResent)
			{
				GameObject.Destroy(this);
			}	
		}
        #endregion

        #region 业务层
		/// <summary>
		/// Reads SYSTEM_INFO.system_code from a sign-in or business reply, and returns 0 for any
		/// other object.
		/// </summary>
		private int SystemCode(object obj){
			int system_code = 0;

			PlayerSignInResponse playerSignIn = obj as PlayerSignInResponse;
			BELResponse belResponse = obj as BELResponse;
			if(playerSignIn != null)
			{
				system_code = playerSignIn.SYSTEM_INFO.system_code;
			}else if(belResponse != null)
            {
				system_code = belResponse.SYSTEM_INFO.system_code;
            }           

			return system_code;
		}

		/// <summary>
		/// Returns REVIEW_URL2 from the reply's m_parameter, or an empty string when obj is neither
		/// type. The 210 branch uses it as the new host.
		/// </summary>
		private string SystemReview(object obj)
		{
			string review = string.Empty;
			PlayerSignInResponse playerSignIn = obj as PlayerSignInResponse;
			BELResponse belResponse = obj as BELResponse;
			if(playerSignIn != null)
			{
				review = playerSignIn.SYSTEM_INFO.m_parameter.REVIEW_URL2;
			}else if(belResponse != null)
            {
				review = belResponse.SYSTEM_INFO.m_parameter.REVIEW_URL2;
            }         

			return review;
		}

		/// <summary>
		/// 判断是否事件过期 如果过去，直接返回 过期
		/// </summary>
		/// <returns><c>true</c>, if event expire was ised, <c>false</c> otherwise.</returns>
		/// <param name="obj">Object.</param>
		private bool IsEventExpire(object obj){
			
			// Only business replies can report an expired event; an API_INFO.event_status of 1
			// means expired.
			BELResponse belResponse = obj as BELResponse;
			if(belResponse == null){
				return false;
			}

			if (belResponse.API_INFO.event_status == 1) {
				
				return true;
			}

			return false;
		}
		#endregion

    }
}
