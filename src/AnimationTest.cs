using UnityEngine;

/// <summary>
/// Adds the five flight-timing events to the scrubber panda's animation clip at run time and
/// handles them as the panda crosses the room.
/// </summary>
public class AnimationTest : MonoBehaviour
{
    public P015Scene mP015Scene;
    [Header("第一次从中间飞到右边 添加事件的时机")]
    public float firstEventTime;
    [Header("第一次从左边飞到右边 添加事件的时机")]
    public float secondEventTime;
    [Header("第一次从右边飞到左边 添加事件的时机")]
    public float thirdEventTime;
    [Header("第二次从左边飞到右边 添加事件的时机")]
    public float forthEventTime;
    [Header("第二次从右边飞到左边 添加事件的时机")]
    public float FirthEventTime;

    private void Start()
    {
        // Needs a GameObject named "PBase" carrying P015Scene, otherwise the handlers have no
        // scene to call.
        mP015Scene = GameObject.Find("PBase").GetComponent<P015Scene>();
        var aniClip = gameObject.GetComponent<Animation>().clip;
        Debug.Log("aniClip ================= " + aniClip);
        // Events fire at the five times set in the inspector. Each one passes the parent object,
        // whose UIPanel depth the scene switches to put the panda in front of or behind the room.
        AnimationEvent aniEvent = new AnimationEvent();
        aniEvent.functionName = "PandaFlyFirst";
        aniEvent.time = firstEventTime;
        aniEvent.objectReferenceParameter = transform.parent.gameObject;
        aniClip.AddEvent(aniEvent);
        aniEvent.functionName = "PandaFlySecond";
        aniEvent.time = secondEventTime;
        aniEvent.objectReferenceParameter = transform.parent.gameObject;
        aniClip.AddEvent(aniEvent);
        aniEvent.functionName = "PandaFlyThird";
        aniEvent.time = thirdEventTime;
        aniEvent.objectReferenceParameter = transform.parent.gameObject;
        aniClip.AddEvent(aniEvent);
        aniEvent.functionName = "PandaFlyForth";
        aniEvent.time = forthEventTime;
        aniEvent.objectReferenceParameter = transform.parent.gameObject;
        aniClip.AddEvent(aniEvent);
        aniEvent.functionName = "PandaFlyFirth";
        aniEvent.time = FirthEventTime;
        aniEvent.objectReferenceParameter = transform.parent.gameObject;
        aniClip.AddEvent(aniEvent);
    }

    /// <summary>
    /// 第一次换右边
    /// </summary>
    public void PandaFlyFirst(GameObject go)
    {
        // The first pass swaps the opening scrubber loop for the second loop. Later handlers stop
        // and restart "scrubber_2".
        Common.StopSoundEffect("P015:scrubber_1");
        Common.PlaySoundEffect("P015:scrubber_2");
        mP015Scene.PandaFlyBack(go);
    }
    /// <summary>
    /// 第二次换左边
    /// </summary>
    public void PandaFlySecond(GameObject go)
    {
        Common.PlaySoundEffect("P005:baby_oohhoo");
        // The floor gets wet on the second pass and the sofa on the fourth, so both
        // water spots exist before the ride ends.
        mP015Scene.FloorWater();
        mP015Scene.PandaFlyFront(go);
    }
    /// <summary>
    /// 第一次换左边
    /// </summary>
    public void PandaFlyThird(GameObject go)
    {
        Common.StopSoundEffect("P015:scrubber_2");
        Common.PlaySoundEffect("P015:scrubber_2");
        mP015Scene.PandaFlyFront(go);
    }
    /// <summary>
    /// 第二次换右边
    /// </summary>
    public void PandaFlyForth(GameObject go)
    {
        mP015Scene.SofaWater();
        Common.PlaySoundEffect("P005:baby_mama");
        mP015Scene.PandaFlyBack(go);
    }
    /// <summary>
    /// 第三次换左边
    /// </summary>
    public void PandaFlyFirth(GameObject go)
    {
        Common.StopSoundEffect("P015:scrubber_2");
        Common.PlaySoundEffect("P015:scrubber_2");
        // The last event ends the ride and starts the return and fear sequence.
        mP015Scene.PandaWithScrubberFlyAfter();
        mP015Scene.PandaFlyFront(go);
    }
}
