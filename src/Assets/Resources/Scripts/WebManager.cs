/*
 * Sends requests to the game server one at a time, in the order they were queued. A caller queues
 * a WebItem, and the single SendItems coroutine posts it along with the stored username and
 * password. It waits up to GameData.timeOut seconds, sorts the reply into a CallBackType, keeps
 * the raw text in content, and then calls the item's callback. Items queued while a send is
 * running join the same loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public enum WebCallBackType
{
	Normal,         // 服务器有返回结果
	CanNotReceive,  // 服务器应答但没有结果
	QuitData        // 没有应答（无网络、出错或超时）
}

public class WebItem
{
	public string A;
	public JArray P;
	public Action<WebItem> CallBack;
	public WebCallBackType CallBackType;
	public string content;

	/// <summary>
	/// Both Normal and CanNotReceive count as success, so a reply that has no result still
	/// succeeds.
	/// </summary>
	public bool Success
	{
		get { return CallBackType != WebCallBackType.QuitData; }
	}
}

/// <summary>
/// 向服务器发送请求的队列，一次一个，按顺序发送
/// </summary>
public class WebManager : MonoBehaviour
{
	private static WebManager ins;

	private Queue<WebItem> items = new Queue<WebItem>();

	private bool isSending;

	public static WebManager Ins
	{
		get
		{
			// The manager is created on first use, on an object kept across scene loads so that
			// queued requests outlive the scene that made them.
			if (ins == null)
			{
				GameObject go = new GameObject("WebManager");
				DontDestroyOnLoad(go);
				ins = go.AddComponent<WebManager>();
			}
			return ins;
		}
	}

	public void AddItem(WebItem item)
	{
		items.Enqueue(item);
		// The isSending flag keeps a second coroutine from draining the same queue.
		if (!isSending)
		{
			StartCoroutine(SendItems());
		}
	}

	IEnumerator SendItems()
	{
		isSending = true;
		while (items.Count > 0)
		{
			WebItem item = items.Dequeue();
			WWWForm form = new WWWForm();
			form.AddField("A", item.A);
			form.AddField("P", item.P == null ? "[]" : item.P.ToString(Formatting.None));
			form.AddField("username", UserAllInfo.allInfo.username);
			form.AddField("pwd", UserAllInfo.allInfo.pwd);
			WWW www = new WWW(InterfaceForServer.url, form);
			// The wait uses unscaled time, so the timeout still runs while Time.timeScale is 0.
			float startTime = Time.unscaledTime;
			do
			{
				yield return null;
			}
			while (!www.isDone && Time.unscaledTime - startTime < GameData.timeOut);
			item.content = www.text;
			if (!www.isDone || !string.IsNullOrEmpty(www.error))
			{
				item.CallBackType = WebCallBackType.QuitData;
			}
			else
			{
				try
				{
					JToken result = JObject.Parse(www.text)["result"];
					// A reply whose "result" key is missing or null is CanNotReceive.
					item.CallBackType = result == null || result.Type == JTokenType.Null ? WebCallBackType.CanNotReceive : WebCallBackType.Normal;
				}
				catch (JsonReaderException)
				{
					// 应答不是JSON（如出错页面），当作没有应答
					item.CallBackType = WebCallBackType.QuitData;
				}
			}
			www.Dispose();
			if (item.CallBack != null)
			{
				item.CallBack(item);
			}
		}
		isSending = false;
	}
}
