/*
 * Level button that sends its level number to PlayGame on objSend through SendMessage.
 */
using UnityEngine;

public class ButtonLevel : MonoBehaviour
{
	[HideInInspector]
	public int level;

	[HideInInspector]
	public GameObject objSend;

	public void ButLevelClick(){
		objSend.SendMessage ("PlayGame", level);
	}
}
