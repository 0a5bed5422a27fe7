using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScheduleInfo
{
    public string  targetName;
    public float time;
    public float interval;
    public Schedule schedule;
    public ScheduleInfo(Schedule schedule)
    {
        targetName = schedule.gameObject.name;
        time = schedule.time;
        interval = schedule.interval;
        this.schedule = schedule;
    }
}

[System.Serializable]
public class ActionInfo
{
    public string targetName;
    public float time;
    public float duration;
    public WJAction action;
    public ActionInfo(WJAction action)
    {
        targetName = action.gameObject.name;
        time = action.time;
        duration = action.duration;
        this.action = action;
    }
}


/// <summary>
/// Keeps lists of live schedules and actions so they can be watched in the Inspector. Entries are
/// added by each component's Start and removed when Run is set to false.
/// </summary>
public sealed class Scheduler : PrefabSingleton<Scheduler>
{
    public List<ScheduleInfo> scheduleList = new List<ScheduleInfo>();
    public List<ActionInfo> actionList = new List<ActionInfo>();

	void Start () {
	}

    public void Remove(Schedule schedule)
    {

        // Walks backwards so removing an entry does not skip the next one.
        for (int i = scheduleList.Count - 1; i >= 0; i--)
        {
            if (scheduleList[i].schedule == schedule)
            {
                scheduleList.Remove(scheduleList[i]);
            }
        }
    }

    public void Remove(WJAction action)
    {

        for (int i = actionList.Count - 1; i >= 0; i--)
        {
            if (actionList[i].action == action)
            {
                actionList.Remove(actionList[i]);
            }
        }
    }

    public void Add(Schedule schedule)
    {
        scheduleList.Add(new ScheduleInfo(schedule));
    }

    public void Add(WJAction action)
    {
        actionList.Add(new ActionInfo(action));
    }

    /// <summary>
    /// Copies the live values into the entries each frame so the Inspector shows current progress.
    /// </summary>
    void Update () {

        foreach (var scInfo in scheduleList)
        {
            scInfo.time = scInfo.schedule.time;
            scInfo.interval = scInfo.schedule.interval;
        }
        foreach (var acInfo in actionList)
        {
            acInfo.time = acInfo.action.time; 
        }
	}
}
