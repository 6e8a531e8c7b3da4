/*
 * Builds one AniButtonItemView per animation name in the constructor, stacks the items vertically
 * under this view's UI object and labels each by the kind of name. The mask collider is switched
 * off afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AniButtonListView : BaseUI
{
    /// <summary>
    /// 1-based position of the next button; sets both its y coordinate and its GameObject name.
    /// </summary>
    private int index = 1;
    private int xStart = 320;   //起始按钮x坐标（固定）
    private int yStart = 600;   //起始按钮y坐标（固定）
    private int yOffset = -80;  //y坐标增量（固定）

    private int aniIndex = 1;//通过循环为动画列表编号
    private int actionIndex = 1;//通过循环为动作列表编号
    private int poseIndex = 1;//通过循环为Pose列表编号
    private int otherIndex = 1;//通过循环为更多列表编号

    public List<string> aniNameList;

    public AniButtonListView(string assert, List<string> _aniNameList)
        : base(assert)
    {
       this.aniNameList = _aniNameList;
        this.InitButtonList();
		UIMaskCollider.SetActive(false);
    }

    protected override void Init()
    {
        base.Init();


    }

    protected override void InitEvent()
    {
        base.InitEvent();
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
    }

    /// <summary>
    /// 初始化所有按钮列表
    /// </summary>
    private void InitButtonList()
    {
        // A null list leaves the view with no buttons.
        if (aniNameList!= null)
        {
            foreach (string ani in aniNameList)
            {
                AniButtonItemView aniButtonItem = new AniButtonItemView(URLConst.ANI_BUTTON_ITEM_VIEW, ani);
                
                // Example: the third button (index 3) gets y = 600 + (-80) * 2 = 440, so buttons
                // run downward 80 units apart from (320, 600).
                aniButtonItem.UiObject.transform.localPosition = new Vector3(xStart, yStart + yOffset * (index - 1), 0);
                aniButtonItem.UiObject.name = "dongzuo" + index;

                // Matching ignores case and checks in this order, so a name containing both "ani"
                // and "pose" is labelled 舞步, and names matching none fall into 更多. Each kind
                // counts on its own, e.g. a_ani, b_pose, c_ani give 舞步1, Pose1, 舞步2.
                if (ani.ToLower().Contains("ani"))
                {
                    aniButtonItem.UiObject.gameObject.GetComponentInChildren<UILabel>().text = "舞步" + (aniIndex++);
                }
                else if (ani.ToLower().Contains("action"))
                {
                    aniButtonItem.UiObject.gameObject.GetComponentInChildren<UILabel>().text = "动作" + (actionIndex++);
                }
                else if (ani.ToLower().Contains("pose"))
                {
                    aniButtonItem.UiObject.gameObject.GetComponentInChildren<UILabel>().text = "Pose" + (poseIndex++);
                }
                else
                {
                    aniButtonItem.UiObject.gameObject.GetComponentInChildren<UILabel>().text = "更多" + (otherIndex++);
                }
                aniButtonItem.UiObject.transform.parent = this.UiObject.transform;
                aniButtonItem.Show();

                index++;
            }
        }
    }
}
