/*
 * Opens another member's profile when a list entry is tapped or held for half a second.
 * OnPointerDown records the pressed object, position and time. Update fires the hold once 0.5
 * seconds pass, while OnPointerUp fires on a release that barely moved. OpenProfile scans the
 * pressed object's siblings and binds the profile item to each "ChengYuan"-tagged id. It then
 * starts Loading, which sets up the three Test charts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BeiRenXinXi : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    
    public GameObject Item;
    public GameObject thisBG;
    public Canvas tools;
    public GameObject LieBiao1;
    public Test LieBiao1Test;
    public GameObject LieBiao2;
    public Test LieBiao2Test;
    public GameObject LieBiao3;
    public Test LieBiao3Test;
    public Button fanhui;
    /// <summary>
    /// Gates OpenProfile, which does nothing unless this is true when the coroutine starts.
    /// </summary>
    bool up;
    float upTime;
    Vector2 vdown = Vector2.zero;
    Vector2 vup = Vector2.zero;
    float waitTime;
    /// <summary>
    /// True from a press until the hold fires or the pointer is released, so a hold and a tap can
    /// never both open the profile.
    /// </summary>
    bool startTime;
    GameObject _gameObject;
    bool firstLoading = true;
    void Start()
    {
        fanhui.interactable = true;
    }
     
    void Update()
    {
        if (startTime)
        {
            upTime = Time.time;
            if (upTime - waitTime > 0.5f)
            {
                startTime = false;
                StartCoroutine(OpenProfile());
                // StartCoroutine runs OpenProfile up to its first yield at once, so it has already
                // read up as true before this line clears it.
                up = false;
            }

        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        up = true;
        if (eventData.pointerEnter != null)
        {
            _gameObject = eventData.pointerEnter;
            vdown = eventData.position;
        }
        waitTime = Time.time;
        startTime = true;
    }

    IEnumerator OpenProfile()
    {
        if (up)
        {
            for (int i = 0; i < _gameObject.transform.parent.transform.childCount; i++)
            {
                string name = _gameObject.transform.parent.transform.GetChild(i).name;
                // A child named "ChengYuan_42" splits into the tag "ChengYuan" and the id "42".
                string biaoshi = name.Split('_')[0];
                string id = name.Split('_')[1];
                if (biaoshi == "ChengYuan")
                {
                    // Every match overwrites this key, so with several matches the last id is the
                    // one stored.
                    PlayerPrefs.SetString("Otherid", id);
                    Item.SetActive(true);
                    Item.GetComponent<GeRenShuJu>().BingData(id,1);
                    tools.enabled = false;
                    yield return new WaitForSeconds(0.5f);
                    StartCoroutine(Loading(id));
                    yield return new WaitForSeconds(0.5f);
                }
            }
            _gameObject = null;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        up = false;
        vup = eventData.position;
        Vector2 result = vdown - vup;
        // A release with almost no movement since the press, before the hold has opened the profile,
        // counts as a tap and opens it.
        if (startTime && Mathf.Abs(result.y) < 0.3f && Mathf.Abs(result.x) < 0.3f)
        {
            up = true;
            StartCoroutine(OpenProfile());
        }
        startTime = false;
    }
    IEnumerator Loading(string id)
    {
        //cType:  0 步数 ， 1 里程 ，2 当月步数
        LieBiao1Test.OtherType = 2;
        LieBiao1Test.cType = 0;
        LieBiao1Test.enabled = true;

        LieBiao2Test.OtherType = 2;
        LieBiao2Test.cType = 1;
        LieBiao2Test.enabled = true;

        LieBiao3Test.OtherType = 2;
        LieBiao3Test.cType = 2;
        LieBiao3Test.enabled = true;
        // Enabling an already enabled Test does not run its Start again, so from the second load
        // on Start is sent as a message to refresh all three charts.
        if (!firstLoading)
        {
            if (LieBiao1Test.enabled)
            {
                LieBiao1Test.SendMessage("Start");
                LieBiao2Test.SendMessage("Start");
                LieBiao3Test.SendMessage("Start");
            }
        }
        yield return new WaitForSeconds(0.5f);
        firstLoading = false;
        // The back button is made usable only after the half-second wait.
        fanhui.interactable = true;
    }
}
