/*
 * Stores notice entries and a has-notices flag; the static instance points at whichever object
 * woke last.
 */
using UnityEngine;

public class NoticeData
{
	public string id;
	public string noticeHeader;
	public string noticeContent;
}

/// <summary>
/// 保存服务器下发的公告
/// </summary>
public class NoticeController : MonoBehaviour
{
	public static NoticeController instance;

	public bool hasNoticeInfo;

	public NoticeData[] noticeDatas;

	void Awake()
	{
		instance = this;
	}
}
