/*
 * Coroutine helper that POSTs a JSON body with the client's identifying headers and reports the
 * result through a callback taking a status and the response text. Callers run Post through
 * StartCoroutine. The callback fires once after the request finishes, if it is non-null, with "OK"
 * as the status on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Game.Common.CommonConstants;

namespace Game.Common.Request
{
	public class HttpRequest
	{
		public static string success = "OK";
		public delegate void HttpCallback (string status, string contents);

		public static IEnumerator Post (string url, string postJsonStr, HttpCallback responseHandler)
		{
			Dictionary<string, string> headers = new Dictionary<string, string> ();
			headers.Add ("Content-Type", "application/json; charset=UTF-8");
			// Counts UTF-8 bytes, not characters, so a two-byte character such as "é" adds 2.
			headers.Add ("Content-Length", Encoding.UTF8.GetByteCount (postJsonStr).ToString ());
			// Each optional identity or version header is sent only when its value is non-empty.
			if (!string.IsNullOrEmpty (ConstantsManager.GetInstance ().PLAYER_UUID_VALUE)) {
				headers.Add ("UUID", ConstantsManager.GetInstance ().PLAYER_UUID_VALUE);
			}
			if (!string.IsNullOrEmpty (ConstantsManager.GetInstance ().PLAYER_DEVICE_ID_VALUE)) {
				headers.Add ("Device-ID", ConstantsManager.GetInstance ().PLAYER_DEVICE_ID_VALUE);
			}
			if (!string.IsNullOrEmpty (ConstantsManager.GetInstance ().CLIENT_VERSION)) {
				headers.Add ("Client-Version", ConstantsManager.GetInstance ().CLIENT_VERSION);
			}
			if (!string.IsNullOrEmpty (ConstantsManager.GetInstance ().RESOURCE_VERSION)) {
				headers.Add ("Resource-Version", ConstantsManager.GetInstance ().RESOURCE_VERSION);
			}
			// The platform header is the same fixed value whatever the device.
			headers.Add ("Device-Platform", "android");

			UTF8Encoding UE = new UTF8Encoding ();
			byte[] postData = UE.GetBytes (postJsonStr);
			
			WWW www = new WWW (url, postData, headers);
			yield return www;
			Debug.Log ("www.error: " + www.error);
			Debug.Log ("statusCode(error): " + (www.responseHeaders.ContainsKey ("STATUS") ? www.responseHeaders ["STATUS"] : null));
			if (!string.IsNullOrEmpty (www.error)) {
				string statusCode;
				// On error the status comes from the STATUS header, then the NULL header, then the
				// error text. The response body is still passed to the callback.
				if (www.responseHeaders.ContainsKey ("STATUS"))
					statusCode = www.responseHeaders ["STATUS"];
				else if (www.responseHeaders.ContainsKey ("NULL"))
					statusCode = www.responseHeaders ["NULL"];
				else
					statusCode = www.error;

				if (responseHandler != null)
					responseHandler (statusCode, www.text);
			} else {
				if (responseHandler != null)
					responseHandler (success, www.text);
			}
		}
	}
}
