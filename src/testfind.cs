/*
 * Reads category and id from this object's name, such as "Name_3_17", and sends "3_17" to the
 * parent's newdescript.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class testfind : MonoBehaviour  {
	int j;
    void Start()
    {
     
    }
    public void ShowDetial()
    {
		Debug.Log(gameObject.name);
		string fenlei = gameObject.name.Split('_')[1];
		string bianhao = gameObject.name.Split('_')[2];
		string all = fenlei + "_" + bianhao;
		gameObject.transform.parent.SendMessage("newdescript", all);
    
    }

    enum cols{title,created_at,description,author};
}
