using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Runs a timed step on the fixed update. step gets progress from 0 to about 1, and overCall fires
/// once when progress passes 1.
/// </summary>
public class WJAction : MonoBehaviour
{

    public float time = 0;
    public float duration = 1;
    public float delayTime = 0;
    /// <summary>
    /// Name that stopActionByName matches, so one of several actions on an object can be stopped.
    /// </summary>
    public string actionName;
    private bool run = false;
    public bool Run
    {
        get { return run;}
        // Setting Run to false unregisters and destroys this component, so it cannot be restarted
        // afterwards.
        set { 
            run = value;
            if (!run)
            {  

                CancelInvoke("action");
                PrefabSingleton<Scheduler>.Instance.Remove(this);
                Destroy(this);
            }
        }
    }

    float calcDelay = 0; 
    public bool pause = false;



    void Start()
    {
        // The action registers only once Start runs, so during its first frame it is not listed in
        // the Scheduler.
        PrefabSingleton<Scheduler>.Instance.Add(this);
    }

    void FixedUpdate()
    {

        if (Run && !pause)
        {
            // The delay is counted in fixed-step seconds before any progress is made.
            if (calcDelay >= delayTime)
            {
                if (time <= 1)
                {
                    if (step != null)
                        step(time);
                }
                else
                {
                    if (overCall != null)
                        overCall(); 
                    time = 0;
                    Run = false; 
                }
                // Progress grows by the fixed step divided by duration. For example, a 0.02 s step
                // and a duration of 2 give 0.01 per step, about 100 calls.
                time += Time.fixedDeltaTime / duration;
            }
            else
            {
                calcDelay += Time.fixedDeltaTime;
            }


        }       
    }

    public event ED_Void_F step;
    public event ED_Void overCall;
    

    public static void stopActionByName(GameObject target,string actionName)
    {
        var actions = target.GetComponents<WJAction>();
        foreach (var action in actions)
        {
            if (action.actionName == actionName)
            {
                action.Run = false;
            }
        }
    }

    /// <summary>
    /// 停止全部动作
    /// </summary>
    /// <param name="target"></param>
    public static void stopAllAction(GameObject target)
    {
        var actions = target.GetComponents<WJAction>();
        foreach (var action in actions)
        {
            action.Run = false;
        }
    }

    /// <summary>
    /// 暂停全部动作
    /// </summary>
    /// <param name="target"></param>
    public static void pauseAllAction(GameObject target)
    {
        var actions = target.GetComponents<WJAction>();
        foreach (var action in actions)
        {
            action.pause = true;
        }
    }

    /// <summary>
    /// 恢复暂停的全部动作
    /// </summary>
    /// <param name="target"></param>
    public static void resumeAllAction(GameObject target)
    {
        var actions =  target.GetComponents<WJAction>();
        foreach (var action in actions)
        {
            action.pause = false; 
        }
    }

    public static WJAction runAction(GameObject gameObject, ED_Void_F call, float duration)
    {
        WJAction action = gameObject.AddComponent<WJAction>();
        // Run is set before duration, but nothing moves until the next FixedUpdate, so the order
        // is harmless.
        action.Run = true;
        action.duration = duration;

        action.step += call;

        return action;
    }

    public static WJAction runAction(GameObject gameObject, ED_Void_F call, float duration,float delay)
    {
        WJAction action = gameObject.AddComponent<WJAction>();
        action.Run = true;
        action.duration = duration;
        action.delayTime = delay; 
        action.step += call;

        return action;
    }

}
