/*
 * DialogContainer pairs a DialogType with the GameObjects making up that dialog.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogContainer
{
	public DialogType type;
	public GameObject[] dialogItems;
}
