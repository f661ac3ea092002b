/*
 * Returns from the detail view: re-enables main, shows BG and Alltest, hides discript.
 */
using UnityEngine;
using UnityEngine.UI;

public class descriptback : MonoBehaviour {
	public GameObject BG;
	public GameObject Alltest;
	public GameObject discript;
	public Canvas main; 
	public void back()
	{
		main.enabled = true;
		BG.SetActive(true);
		Alltest.SetActive(true);
		discript.SetActive(false);
	}
}
