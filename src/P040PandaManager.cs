using UnityEngine;
using DG.Tweening;

public class P040PandaManager : PBasePandaManager
{
    GameObject mEyeClose;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        BlinkClose();
    }
    
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    
    protected void Initialize()
    {
        mEyeClose = WJUtils.FindGameObjectByName(gameObject, "EyesClose");
    }

    protected void BlinkClose()
    {
        // Each blink waits 5 to 8 whole seconds, since the int overload of Random.Range excludes
        // the upper bound 9.
        int time = Random.Range(5, 9);
        mEyeClose.SetActive(true);
        mEyeClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        // Fade in over 0.2s, then fade out over 0.2s and call BlinkClose again, so blinking
        // repeats until the tweens are killed.
        DOTween.ToAlpha(() => mEyeClose.GetComponent<UITexture>().color, x => mEyeClose.GetComponent<UITexture>().color = x, 1, 0.2f).SetDelay(time).SetId(this)
            .OnComplete(() =>
        {
            DOTween.ToAlpha(() => mEyeClose.GetComponent<UITexture>().color, x => mEyeClose.GetComponent<UITexture>().color = x, 0, 0.2f)
                .SetId(this).OnComplete(BlinkClose);
        });
    }
}
