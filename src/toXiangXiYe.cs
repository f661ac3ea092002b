/*
 * Opens a news detail page from a click in the list. OnPointerClick records the clicked object. If
 * its name contains "Name", the object is an item and its own name is parsed. Otherwise it is
 * treated as a child of an item, and its parent's name is parsed. Either way "<category>_<id>" is
 * sent by SendMessage to the object holding the items, and then _tools is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class toXiangXiYe : MonoBehaviour, IPointerClickHandler
{

    private string enterName = string.Empty;
    private Vector2 vdown = Vector2.zero;
    private Vector2 vup = Vector2.zero;
    private float upTime;
    private float waitTime;
    private bool startTime;
    private bool up = true;
    private GameObject _gameObject;
    public Canvas _tools;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SendFromChild()
    {
        string fenlei = _gameObject.gameObject.transform.parent.name.Split('_')[1];
        string bianhao = _gameObject.gameObject.transform.parent.name.Split('_')[2];
        string all = fenlei + "_" + bianhao;
        // The clicked child sits two levels below the list holder, so the message goes to
        // parent.parent, while SendFromItem goes up one level.
        _gameObject.transform.parent.parent.SendMessage("newdescript", all);
    }
    private  void SendFromItem()
    {
        string	fenlei = enterName.Split('_')[1];
		string bianhao = enterName.Split('_')[2];
		string all = fenlei + "_" + bianhao;
        _gameObject.transform.parent.SendMessage("newdescript", all);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter != null)
        {
            enterName = eventData.pointerEnter.name;
            _gameObject = eventData.pointerEnter;
            if (enterName.Contains("Name"))
            {
                SendFromItem();

            }
            else
            {SendFromChild();
            }
            _tools.enabled = false;
            
        }
    }
}
