/*
 * Slides a panel vertically so that a tapped input field is shown while the touch keyboard is
 * open. Start attaches or reuses a Vector3 tween on MoveFather's localPosition and records the
 * start position with x and z zeroed. Clicking testText moves the panel and opens the keyboard
 * with the field's text and settings. Any other click tweens the panel back to the start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchMove : MonoBehaviour, IPointerClickHandler
{  
	public Text testText; //你想点击看效果的text(Form_LoginBg_Name)
	public GameObject MoveFather;//整个面板要移动的物体
	public GameObject MoveTaget;//输入框
    private Vector3 InitYuanShi;//界面出生位置
	private dfTweenVector3 _tweenV; //缓动脚本
	private TouchScreenKeyboard keyboard ; //系统键盘

    private void Start()
    {
        if (MoveFather.GetComponent<dfTweenVector3>() == null)
		{
			_tweenV = MoveFather.AddComponent<dfTweenVector3>();
		}
		else
		{
			_tweenV = MoveFather.GetComponent<dfTweenVector3>();
		}
		dfComponentMemberInfo info = new dfComponentMemberInfo();
	
		info.Component = MoveFather.GetComponent<RectTransform>();
		info.MemberName = "localPosition";
		_tweenV.Target = info;
		_tweenV.AnimationCurve = AnimationCurve.Linear(0,0,0.05f,1);
		InitYuanShi = MoveFather.GetComponent<RectTransform>().localPosition;
		InitYuanShi=new Vector3(0,InitYuanShi.y,0);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The click counts only when the object under the pointer is testText itself, and that
        // object must carry a Text component.
        if (eventData.pointerEnter.GetComponent<Text>() != null && eventData.pointerEnter == testText.gameObject)
        {
			GameObject fk=testText.transform.parent.gameObject;//test_LoginBg_InputName
			InputField shuru=fk.GetComponent<InputField>();
			Move(fk.transform.localPosition);
			keyboard=TouchScreenKeyboard.Open(shuru.text,shuru.keyboardType,false,shuru.multiLine);
        }
		else//点击的不是Text物体（也不是想要的那个）
		{
			ReSetMove();
		}

    }

    public void Move(Vector3 localPosition)
    {
		_tweenV.StartValue = InitYuanShi;
		// The offset aligns the field with MoveTaget: a target y of 200 and a field y of -100 give
		// an end y of 300. The tween always starts from the recorded start position.
		Vector3 aim=MoveTaget.GetComponent<RectTransform>().localPosition- localPosition;
		
		aim=new Vector3(0,aim.y,0);
		_tweenV.EndValue = aim;
		_tweenV.Play();
    }
	public void ReSetMove()
	{
		// Starts from the panel's current y so the return is smooth even when a move was
		// interrupted.
		Vector3 p = MoveFather.GetComponent<RectTransform>().localPosition;
		p=new Vector3(0,p.y,0);
		_tweenV.StartValue = p;
		_tweenV.EndValue = InitYuanShi;
		_tweenV.Play();
	}
}
