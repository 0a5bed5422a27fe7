using UnityEngine;


/// <summary>
/// Calls step every fixed update once the delay has passed, or only once when exeOnce is set.
/// </summary>
public class Schedule : MonoBehaviour
{
    public float time = 0;//current time  
    public float interval = 0;  

    public bool exeOnce = false;
    public float delayTime = 0;
    /// <summary>
    /// Name that stopScheduleByName matches, so one of several schedules on an object can be
    /// stopped.
    /// </summary>
    public string scheduleName;
    float subTime = 0;
    private bool run = false;
    public bool Run
    {
        get
        {
            return run;
        }
        set
        {
            run = value;
            if (!run)
            {
                PrefabSingleton<Scheduler>.Instance.Remove(this);
                Destroy(this);   
            }
        }
    }

    private bool start = false;


    void Start()
    {
        // Start overwrites interval with the fixed step, so any interval set earlier is lost and
        // step fires on every fixed update.
        interval = Time.fixedDeltaTime;
        PrefabSingleton<Scheduler>.Instance.Add(this);
    }

    //recommend for update
    void FixedUpdate()
    {
        if (Run && !pause)
        {    
            if (time >= delayTime)
            {   
                if (interval - subTime <= 0)
                {
                    subTime = 0;
                    if (step != null)
                        step(time);  
                    if (exeOnce)
                    { 
                        time = 0;
                        Run = false;
                    }
                }
                subTime += Time.fixedDeltaTime;
            }  
            // Time keeps growing during the delay too, which is how the delayTime check is met.
            time += Time.fixedDeltaTime; 
        }      
    }

    public event ED_Void_F step;

    public bool pause = false;

    public static void stopScheduleByName(GameObject target, string scheduleName)
    {
        var schedules = target.GetComponents<Schedule>();
        foreach (var schedule in schedules)
        {
            if (schedule.scheduleName == scheduleName)
            {
                schedule.Run = false;
            }
        }
    }

    public static void stopAllSchedule(GameObject target)
    {
        var schedules = target.GetComponents<Schedule>();
        foreach (var schedule in schedules)
        {
            schedule.Run = false;
        }
    }

    public static void pauseAllSchedule(GameObject target)
    {
        var schedules = target.GetComponents<Schedule>();
        foreach (var schedule in schedules)
        {
            schedule.pause = true;
        }
    }

    public static  void resumeAllAction(GameObject target)
    {
        var schedules = target.GetComponents<Schedule>();
        foreach (var schedule in schedules)
        {
            schedule.pause = false;
        }
        Debug.LogWarning("you resume all shcedule "+target);
    }

    /// <summary>
    /// Runs call once after delay seconds (measured in fixed updates), then removes itself.
    /// </summary>
    public static Schedule scheduleOnce(GameObject gameObject, ED_Void_F call, float delay)
    {
        Schedule schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.delayTime = delay;
        schedule.exeOnce = true;
        schedule.step += call;
        return schedule;
    }

    public static Schedule schedule(GameObject gameObject, ED_Void_F call)
    {
        Schedule schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.step += call;
        return schedule;
    }

    public static Schedule schedule(GameObject gameObject, ED_Void_F call,float delay)
    {
        Schedule schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.delayTime = delay;
        schedule.step += call;
        return schedule;
    }
}
