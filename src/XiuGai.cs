/*
 * Swaps a visible text object for the input field when the text is showing and the input is
 * hidden.
 */
using UnityEngine;

public class XiuGai : MonoBehaviour {

    public GameObject input;
    void Start()
    {
      
    }

    public void ClickXiuGai(GameObject text)
    {
        if (text.activeSelf && !input.activeSelf)
        {
            input.SetActive(true);
            text.SetActive(false);
        }
    }
}
