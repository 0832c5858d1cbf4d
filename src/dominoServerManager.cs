/*
 * Keeps one persistent instance that, at startup and on each resume, either registers a new user
 * or checks the server status, and shows a maintenance canvas with buttons when a request fails.
 * Awake destroys duplicate instances and runs Init only while hasChecked is false. Pausing clears
 * hasChecked and sets Connecting, and resuming calls Init again. Init sends a sign-up when no user
 * id is saved, with isInSignUp keeping at most one sign-up pending; otherwise it sends a status
 * check. Both requests route failures to OnError, which sets the message and picks the visible
 * buttons from show_alert and result_code.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

using Garvevik;

public class dominoServerManager : SingletonMonoBehaviour<dominoServerManager>{

	public static string idInfo;
	public static string versionInfo;

	public Text resultMassage;
	public Canvas maintenanceCanvas;
	public Button Yes;
	public Button No;
	public Button Modoru;
	static bool hasChecked = false;
	public static bool isInSignUp = false;
	public static bool Connecting= false;
	void Awake()
	{
		
		// Instance may be an earlier copy kept alive by DontDestroyOnLoad, so a copy created by
		// reloading a scene destroys itself before touching shared state.
		if (this != SingletonMonoBehaviour<dominoServerManager>.Instance) {
			Destroy(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);
		if (!hasChecked) {
			Connecting= true;
			Init();
		}
	}

	void OnApplicationPause(bool pause){

		if (pause) {
			hasChecked = false;
			Connecting= true;
		}else {
			Init();
		}
	}

	void Init(){
		if (string.IsNullOrEmpty(Garvevik.SaveDataManager.user_id))
		{
			if (!isInSignUp) {
				isInSignUp = true;
			 	ServerAPI.SignUp( OnSignUp, OnError);
			}
		}
		else
		{
			ServerAPI.StatusCheck( OnStatusCheck, OnError);
		}
		// These flags are set as soon as the request is sent, not when its callback arrives.
		hasChecked = true;
		Connecting= false;
	}

	public void OnSignUp(IDictionary jsonList)
	{
		isInSignUp = false;
		Garvevik.Debug.Log("OnSignUp ...");
		// Both "0" and "1" count as sign-up success. Saving the returned user_id makes later Init
		// calls take the status-check path instead.
		if (jsonList != null && ( jsonList["result_code"].ToString().Equals("0") ||jsonList["result_code"].ToString().Equals("1") ))
		{
			Garvevik.SaveDataManager.user_id = jsonList["user_id"].ToString();
			maintenanceCanvas.gameObject.SetActive(false);
		}
		else
		{
			Garvevik.Debug.LogError("error");
		}
	}

	public void OnStatusCheck(IDictionary jsonList)
	{
		Garvevik.Debug.Log("OnStatusCheck ...");
		if (jsonList != null && jsonList["result_code"].ToString().Equals("0"))
		{
			Garvevik.Debug.Log("uid=" + Garvevik.SaveDataManager.user_id);
			maintenanceCanvas.gameObject.SetActive(false);
		}
		else
		{
			Garvevik.Debug.LogError("error");
		}
	}

	public void PushReviewButton()
	{
		ServerAPI.GetReviewURL(OnGetReviewURL, OnError_StatusCheck);

	}

	public void OnGetReviewURL(IDictionary jsonList)
	{
		if (jsonList != null && jsonList["result_code"].ToString().Equals("0"))
		{
			string str_url = jsonList["url"].ToString();
			Application.OpenURL(str_url);
		}
		else
		{
		}
	}

	public void CopyRightDisplay()
	{	
		string str_url = ServerManager.GetCopyRightURL();
		Application.OpenURL(str_url);

	}
	public void KiyakuDisplay()
	{	
		string str_url = ServerManager.GetKiyakuURL();
		Application.OpenURL(str_url);

	}


	public void OnComplete(IDictionary json)
	{
		Native.ShowDialog("Sucess JSON", MiniJSON.Json.Serialize(json), null);
	}


	public void OnError_StatusCheck(GarvevikWWWERROR err)
	{
		Garvevik.Debug.Log(err.message);

	}
	public	void OnError(GarvevikWWWERROR err){
		isInSignUp = false;
		maintenanceCanvas.gameObject.SetActive(true);
		// Any error message containing "java" is replaced with a fixed connection-failure text,
		// and other messages are shown as they are.
		if(err.message.IndexOf("java")>=0){
			
			resultMassage.text="インターネットに接続できませんでした。";

		}
		else {

			resultMassage.text=err.message;

		}
			
		if(err.show_alert){
			// Codes 800, 801 and 802 show Yes and No, and Yes opens the error's url. Listeners are
			// removed first so repeated errors do not stack handlers. Any other alert code leaves
			// all three buttons hidden.
			if(err.result_code=="800"||err.result_code=="801"||err.result_code=="802"){
				Yes.gameObject.SetActive(true);
				No.gameObject.SetActive(true);
				Modoru.gameObject.SetActive(false);
				Yes.onClick.RemoveAllListeners();
				No.onClick.RemoveAllListeners();
				Yes.onClick.AddListener ( () => {YesOnClick(err.url); } );
				No.onClick.AddListener(() => {NoOnClick(); });
			
			}else{
				Yes.gameObject.SetActive(false);
				No.gameObject.SetActive(false);
				Modoru.gameObject.SetActive(false);

			}
		}else{
			// Without an alert, only Modoru is shown, and it closes the canvas.
			Modoru.gameObject.SetActive(true);
			Yes.gameObject.SetActive(false);
			No.gameObject.SetActive(false);
			Modoru.onClick.RemoveAllListeners();
			Modoru.onClick.AddListener(() => {ModoruOnClick(); });

		}
	}
	void YesOnClick(string url)
	{
		Application.OpenURL(url);
	}
	void NoOnClick()
	{
		Yes.gameObject.SetActive(false);
		No.gameObject.SetActive(false);
		maintenanceCanvas.gameObject.SetActive(false);
	}
	void ModoruOnClick()
	{
		Yes.gameObject.SetActive(false);
		No.gameObject.SetActive(false);
		maintenanceCanvas.gameObject.SetActive(false);


	}




}
