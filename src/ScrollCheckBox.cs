using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class ScrollCheckBox : DirtyObject
{
    public string ScrollItemKey = string.Empty;
    public UIButton SelectedButton;
    public UIButton UnSelectedButton;
    public GameObject TargetPage;
    protected bool mIsSelected = false;
    public bool IsChoosed = false;
    public event EventScrollCheckBox OnClick;
    public delegate void EventScrollCheckBox(ScrollCheckBox sender);
    public bool IsSelected
    {
        get
        {
            return mIsSelected;
        }
        set
        {
            // The guard stops recursion, since clearing siblings sets their IsSelected as well.
            if (mIsSelected != value)
            {
                mIsSelected = value;
                if (mIsSelected)
                {
                    // Selection is exclusive among all ScrollCheckBox components under the same
                    // parent.
                    ScrollCheckBox[] checkBoxs = QueryCheckBoxsInParent();
                    if (checkBoxs != null)
                    {
                        for (int i = 0; i < checkBoxs.Length; ++i)
                        {
                            if (checkBoxs[i] != this)
                            {
                                checkBoxs[i].IsSelected = false;
                            }
                        }
                    }
                }

                Dirty();
            }
        }
    }

    void Start()
    {
        SelectedButton.onClick.Add(new EventDelegate(this, "OnClickSelecteBtn"));
        UnSelectedButton.onClick.Add(new EventDelegate(this, "OnClickUnSelecteBtn"));
    }

    protected ScrollCheckBox[] QueryCheckBoxsInParent()
    {
        return transform.parent.gameObject.GetComponentsInChildren<ScrollCheckBox>();
    }

    protected void OnClickSelecteBtn()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    protected void OnClickUnSelecteBtn()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }

        // Clicking the unselected button raises OnClick first, so handlers still see the old
        // selection state.
        IsSelected = true;
    }

    protected override void OnDoRefresh()
    {
        base.OnDoRefresh();

        SelectedButton.gameObject.SetActive(mIsSelected);
        UnSelectedButton.gameObject.SetActive(!mIsSelected);

        if (TargetPage)
        {
            var panel = TargetPage.GetComponent<UIPanel>();
            if (panel)
            {
                // Any running fade on this panel is killed without completing, so a pending
                // deactivate from a fade-out cannot hide a panel now selected.
                DOTween.Kill(panel, false);
                if (mIsSelected)
                {
                    panel.gameObject.SetActive(true);
                    if (panel.alpha != 1)
                    {
                        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1, 0.3f).SetId(panel);
                    }
                }
                else
                {
                    // Hiding waits for the 0.3 second fade before deactivating the panel.
                    if (panel.alpha != 0)
                    {
                        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0, 0.3f).SetId(panel).OnComplete(() =>
                        {
                            panel.gameObject.SetActive(false);
                        });
                    }
                }
            }
            else
            {
                // Pages without a UIPanel switch at once with no fade.
                TargetPage.gameObject.SetActive(mIsSelected);
            }
        }
    }
}
