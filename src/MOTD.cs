/*
 * Starts one web request for link at Start, and each frame puts either a loading notice or the
 * downloaded body into this object's Text.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MOTD : MonoBehaviour {

	public string link="https://docs.google.com/document/u/0/export?format=txt&id=" +
	"YOUR_DOCUMENT_ID&" +
	"token=YOUR_ACCESS_TOKEN&includes_info_params=true";
	public WWW web;

	public virtual void Start (){
		web = new WWW(link);
	}
	public virtual void Update (){

		// isDone is true after a failed request as well as a successful one.
		if (web.isDone) {
			Text thisText = (Text)GetComponent(typeof(Text));
			thisText.text = web.text;
		}else {
			Text thisText = (Text)GetComponent(typeof(Text));
			thisText.text = ("Loading... If this never completes, MOTD may be unreachable currently!");
		}
	}

	public virtual void Main (){
	}
}
