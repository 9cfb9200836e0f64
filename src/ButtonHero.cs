/*
 * Hero button that, when clicked, sends its idHero to UpdateSelected on objSend through
 * SendMessage.
 */
using UnityEngine;

public class ButtonHero : MonoBehaviour
{
	[HideInInspector]
	public int idHero;

	[HideInInspector]
	public GameObject objSend;

	public void ButHeroClick(){
		objSend.SendMessage ("UpdateSelected", idHero);
	}
}
