/*
 * Snaps a horizontal ScrollRect to whole pages. Start attaches or reuses a float tween on the
 * horizontal scrollbar's value. It also stores one evenly spaced scrollbar position for each child
 * of the first child, so 5 pages give 0, 0.25, 0.5, 0.75 and 1. OnValueChanged keeps yema updated
 * while the view moves. OnEndDrag and SetFenYe then tween from the current value to the stored
 * position of a page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class MainMove : MonoBehaviour, IEndDragHandler, IDragHandler {
	private float m_fScroll; //获取页数百分比
    private int yema; //表示现在落在那个位置
	private float biao; //表示移动时间
	private bool m_bIaScrolling; //页面3-2部分主要用在设置下上的那个按钮
	private bool m_bIaScrolling1; //用于标识界面停下来
	private float BeginDragX;
	private ArrayList fenyeweizhi=new ArrayList();
	private dfTweenFloat _tweenV;
	private float dragDeltaX;
	// Use this for initialization
	void Start () 
	{
		fenyeweizhi.Clear();
		GetComponent<ScrollRect>().horizontalScrollbar.value=0;
		GetComponent<ScrollRect>().onValueChanged.AddListener(OnValueChanged);
		if (GetComponent<ScrollRect>().GetComponent<dfTweenFloat>() == null)
		{
			_tweenV = GetComponent<ScrollRect>().gameObject.AddComponent<dfTweenFloat>();
		}
		else
		{
			_tweenV = GetComponent<ScrollRect>().GetComponent<dfTweenFloat>();
		}
		dfComponentMemberInfo info = new dfComponentMemberInfo();
		 info.Component = GetComponent<ScrollRect>().horizontalScrollbar;
		info.MemberName = "value";
		_tweenV.Target = info;
		_tweenV.AnimationCurve = AnimationCurve.Linear(0, 0, 0.135f, 1);
		_tweenV.LoopType = dfTweenLoopType.Once;
		/////////////////计算每个分页的位置///////////////
		float pianyi=(1f/Mathf.Max(transform.GetChild(0).transform.childCount-1, 1));
		for(int i=0;i<transform.GetChild(0).transform.childCount;i++)
		{
			fenyeweizhi.Add(pianyi*i);
		}
	}

		public void OnDrag(PointerEventData eventData)
    {
		// Only the latest drag delta is kept; its sign decides the page choice in OnValueChanged.
		dragDeltaX=eventData.delta.x;
    }
    public void OnEndDrag(PointerEventData eventData)
	{
		// A tween that is already playing is not restarted, so a second release during a snap is
		// ignored.
		if(!_tweenV.IsPlaying)
		{
			_tweenV.StartValue=GetComponent<ScrollRect>().horizontalScrollbar.value; 
			_tweenV.EndValue=(float)fenyeweizhi[yema]; 
			_tweenV.Play();
		}

	}
	public void SetFenYe(int yema)
	{
		if(!_tweenV.IsPlaying)
		{
			_tweenV.StartValue = GetComponent<ScrollRect>().horizontalScrollbar.value;
			_tweenV.EndValue = (float)fenyeweizhi[yema];
			_tweenV.Play();
		}
	}

	/// <summary>
	/// used to track changes and dragging so we know if we 
	///  are in the first page, the second, or the last page
	/// </summary>
	/// <param name="check"></param>
	/// <returns></returns>
	private void OnValueChanged(Vector2 check)
	{
		m_fScroll = check.x;
		float pageWidth=(1f/(transform.GetChild(0).transform.childCount-1));
		// num is the position measured in pages, so 0.6 with 5 pages gives 2.4.
		float num = check.x / pageWidth;
        float num1 = 0;
        // A positive delta keeps the rounded value, and any other delta adds one page. The int
        // cast then truncates, so a num1 of 2.4 gives page 2 when dragging right and 3 when
        // dragging left.
        if (dragDeltaX > 0)
        {
            num1 = num.RoundToNearest(0.1f);
            
        }
        else {
            num1 = num.RoundToNearest(0.1f);
            num1 = num1 + 1;
        }
		// The clamp keeps yema a valid index into fenyeweizhi.
		yema=Mathf.Clamp((int)num1, 0, fenyeweizhi.Count - 1);
    }
	void Update()
	{
		// The tween is disabled only on the frame a press begins, which stops a running snap under
		// a new touch; it is enabled on every other frame.
		if(Input.GetMouseButtonDown(0))
		{
			_tweenV.enabled=false;
		}
		else
		{
			_tweenV.enabled=true;
		}
	}
}
