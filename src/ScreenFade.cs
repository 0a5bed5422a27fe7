using UnityEngine;

public class ScreenFade : MonoBehaviour {
    public delegate void OnCompleteDelegate(ScreenFade fade);
    public delegate void OnPlayDelegate(ScreenFade fade);

    private Color m_fadeColor;
    private Texture2D m_texture;
    private float m_rotationZ;
    private float m_fadeTime;
    private float m_waitTime;

    private OnPlayDelegate m_onPlay;
    private OnCompleteDelegate m_onComplete;
    private bool m_callbackPending;
    private bool m_fadeOutDone;

    void Start() {
        DoFadeInit();
    }

    private void DoFadeInit() {
        GameObject fadeObject = transform.Find("_ScreenFade").gameObject;
        var fadeObjectTransform = fadeObject.transform;
        if (m_texture != null) {
            fadeObject.GetComponent<Renderer>().material.mainTexture = m_texture;

            // Only quarter turns swap the texture's axes; any other angle keeps the unswapped
            // sizes.
            var swapSize = m_rotationZ == 90 || m_rotationZ == -90 || m_rotationZ == 270 || m_rotationZ == -270;

            var aspect = (float)m_texture.width / (float)m_texture.height;
            var unitX = (float)Screen.width / (float)m_texture.width;
            var unitY = (float)Screen.height / (float)m_texture.height;

            var width = (float)Screen.width;
            var height = (float)Screen.height;
            if (swapSize) {
                unitX = (float)Screen.width / (float)m_texture.height;
                unitY = (float)Screen.height / (float)m_texture.width;

                width = Screen.height;
                height = Screen.width;
            }

            float scaledHeight;
            float scaledWidth;
            // crop
            if (unitX > unitY) {
                scaledHeight = width;
                scaledWidth = scaledHeight / aspect;
            } else // pad
            {
                scaledWidth = height;
                scaledHeight = scaledWidth * aspect;
            }

            // diffX and diffY are half the overflow on each side, so the corners below may fall
            // outside the screen and the quad stays centred.
            var diffX = (scaledHeight - Screen.width) / 2f;
            var diffY = (scaledWidth - Screen.height) / 2f;

            var topLeft = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0 - diffX, 0 - diffY, 0)));
            var bottomRight = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width + diffX, Screen.height + diffY, 0)));

            var xx = bottomRight.x - topLeft.x;
            var yy = bottomRight.y - topLeft.y;

            fadeObjectTransform.localScale = new Vector3(xx, yy, 1);
            fadeObjectTransform.localRotation = Quaternion.Euler(0, 0, m_rotationZ);
        } else {
            fadeObject.GetComponent<Renderer>().material.mainTexture = null;
            // Without a texture a plain colour is shown, and a fixed scale of 20 is used to cover
            // the view.
            fadeObjectTransform.localScale = new Vector3(20, 20, 1);
        }

        DoFade();
    }

    private void DoFade() {
        var fadeObject = transform.Find("_ScreenFade").gameObject;
        var fadeColor = m_fadeColor;

        // A positive time splits into two halves, fade in then fade out; with 2 seconds each half
        // lasts 1 second.
        if (m_fadeTime > 0) {
            m_fadeOutDone = false;
            fadeColor.a = 0;
            fadeObject.GetComponent<Renderer>().material.color = fadeColor;
            var tweener = DG.Tweening.DOTween.ToAlpha(() => {
                return fadeObject.GetComponent<Renderer>().material.color;
            }, x => {
                fadeObject.GetComponent<Renderer>().material.color = x;
            }, 1f, m_fadeTime / 2);
            // Tweens run on independent update so they keep going while timeScale is zero.
            tweener.SetUpdate(true);
            tweener.OnPlay(() => {
                OnFadePlay();
            });
            tweener.OnComplete(() => {
                // The complete callback fires at full cover, before the fade-out, so scene changes
                // happen behind the overlay.
                OnFadeComplete();

                var innerTweener = DG.Tweening.DOTween.ToAlpha(() => {
                    return fadeObject.GetComponent<Renderer>().material.color;
                }, x => {
                    fadeObject.GetComponent<Renderer>().material.color = x;
                }, 0f, m_fadeTime / 2);
                innerTweener.SetUpdate(true);
                innerTweener.OnComplete(() => {
                    // The object destroys itself only after a timed fade; with zero or negative
                    // time it stays until Release is called.
                    m_fadeOutDone = true;
                    if (!m_callbackPending) {
                        Release();
                    }
                });
            });
        } else {
            // Zero or negative time shows the colour at full alpha at once and only waits
            // m_waitTime before the callback.
            fadeObject.GetComponent<Renderer>().material.color = fadeColor;
            StartCoroutine("DelayInvokeCallback");
        }
    }

    private void OnFadePlay() {
        if (m_onPlay != null) {
            m_onPlay(this);
        }
    }

    private void OnFadeComplete() {
        string strCurPage = GameObject.Find("PBase").GetComponent<PBaseScene>().QueryCurrentPage();
        // Sound effects are left playing on these three pages; on every other page they are
        // stopped at full cover.
        if (strCurPage != "P009" && strCurPage != "P018" && strCurPage != "P020") {
            WJSound2D.StopAllEffect();
        }
        if (m_onComplete != null) {
            if (m_waitTime > 0) {
                // A positive wait delays the callback while the overlay stays opaque, since the
                // fade-out tween has already started only after this returns.
                m_callbackPending = true;
                StartCoroutine("DelayInvokeCallback");
            } else {
                m_onComplete(this);
            }
        }
    }

    System.Collections.IEnumerator DelayInvokeCallback() {
        yield return new WaitForSeconds(m_waitTime);

        var pending = m_callbackPending;
        m_callbackPending = false;
        if (m_onComplete != null) {
            m_onComplete(this);
        }
        if (pending && m_fadeOutDone) {
            Release();
        }
    }

    static private ScreenFade CreateScreenFadeObject(float cameraDepth) {
        GameObject source = GameObject.Instantiate(Resources.Load("UI/Prefab/_CameraScreenFade")) as GameObject;
        source.GetComponent<Camera>().depth = cameraDepth;
        return source.GetComponent<ScreenFade>();
    }

    public void Release() {
        Destroy(gameObject);
    }

    static public ScreenFade ShowScreenFade(Color color, float time, OnCompleteDelegate onComplete, OnPlayDelegate onPlay = null, float cameraDepth = 100) {
        return ShowScreenFade(color, (Texture2D)null, 0f, time, 0, onComplete, onPlay, cameraDepth);
    }

    /// <summary>
    /// Fields are set before Start runs on the next frame, which then reads them in DoFadeInit.
    /// </summary>
    static public ScreenFade ShowScreenFade(Color color, Texture2D texture, float rotationZ, float time, float waitTime, OnCompleteDelegate onComplete, OnPlayDelegate onPlay, float cameraDepth = 100) {
        ScreenFade screenFade = CreateScreenFadeObject(cameraDepth);
        screenFade.m_fadeColor = color;
        screenFade.m_texture = texture;
        screenFade.m_rotationZ = rotationZ;
        screenFade.m_fadeTime = time;
        screenFade.m_waitTime = waitTime;
        screenFade.m_onPlay = onPlay;
        screenFade.m_onComplete = onComplete;
        return screenFade;
    }

    /// <summary>
    /// A time of -1 keeps the earlier fade time; any other value replaces it.
    /// </summary>
    public void ShowScreenFade(OnCompleteDelegate onComplete = null, float time = -1) {
        m_onComplete = onComplete;

        if (time != -1) {
            m_fadeTime = time;
        }

        DoFade();
    }
}
