/*
 * MonoBehaviour that, on Start, initializes the KPI manager with an Env and then registers. Its
 * request method builds a response body holding two hash strings, serializes it with LitJson, and
 * hands it to the manager's response handler together with the success status.
 */
using UnityEngine;
using Game.Common.KPI;
using System.Collections.Generic;
using Game.Common.Request;
using LitJson;
using Game.Common.Model;

public class KPIExample : MonoBehaviour {



	// Use this for initialization
	void Start () {

		Env env =new Env();
		KPIManager.GetInstance(null).Init (env);
		KPIManager.GetInstance(null).register ();
	}
	
	void request()
	{
		KPIResponse body=new KPIResponse ();
		List<string> hashList=new List<string>();
		body.hash=hashList;
		body.hash.Add("fb43506f803f4d7a96f32284a967b18af75ac57a");
		body.hash.Add("42695226b1ec78cb58e5efefe413b1285db38dc5");

		string result = HttpRequest.success;
		//得到数据
		string responseString = JsonMapper.ToJson(body);
		
		KPIManager.GetInstance(null).HttpResponseHandler(result, responseString);
	}
}
