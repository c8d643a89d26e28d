/*
 * Runs one shared loading screen for any number of named load tasks. BeginLoad shows the menu when
 * the first task arrives, and Show hooks Update into the per-frame update. Each frame, Update
 * advances timers, cycles the label and polls every task's IsDone. For each finished task it
 * records its timing and queues its onComplete, then prunes finished tasks and hides the menu once
 * none remain. Hide unhooks Update and resets the per-showing state. After 20 s, a warning lists
 * the pending tasks and offers a button that forces all of them to finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;

public class LoadingScreenMenu : Talbedex.MenuBaseSingleton<LoadingScreenMenu>
{
    public override string PrefabPath { get { return "LoadingScreenMenu"; } }
    /// <summary>
    /// The setter keeps the flag and the warning object's visibility in step, so the warning object
    /// is never toggled directly.
    /// </summary>
    private bool LongLoadWarningVisible { get { return _longLoadWarningVisible; }
        set
    {
        _longLoadWarningVisible = value;
        _longLoadWarning.SetVisible(value);
    } }
    /// <summary>
    /// Seconds since the screen was shown; Hide resets it to zero.
    /// </summary>
    public float Accumulation { get { return _accumulation; } }

    private UILabel _label;
    private GameObject _longLoadWarning;
    private GameObject _longLoadButton;
    private UILabel _longLoadLabel;
    private List<LoadTask> _tasks;
    private bool _longLoadWarningVisible = false;
    private bool _forcedLoadToEnd = false;
    private float _accumulation = 0f;
    
    public override void Init()
    {
        base.Init();
        _label = PrefabGo.transform.Find("Label").GetComponent<UILabel>();
        _longLoadWarning = PrefabGo.transform.Find("LongLoad").gameObject;
        _longLoadLabel = _longLoadWarning.transform.Find("Label").GetComponent<UILabel>();
        _longLoadButton = _longLoadWarning.transform.Find("Button").gameObject;
        UIEventListener.Get(_longLoadButton).onClick += LongLoadButtonClicked;
        _tasks = new List<LoadTask>();
        LongLoadWarningVisible = false;
    }

    // Let the user move on after a long load
    private void LongLoadButtonClicked(GameObject go)
    {
        foreach (var task in _tasks)
        {
            // With the predicate cleared, IsDone falls back to completed, which is now true. The
            // next Update therefore treats every task as done, queues each onComplete and hides
            // the screen.
            task.isComplete = null;
            task.completed = true;
        }
        // Suppresses the per-task timing analytics for this forced finish.
        _forcedLoadToEnd = true;
    }

    public void BeginLoad(string name, Func<bool> isComplete, Action onComplete)
    {
        // Names must be unique because FinishLoad looks tasks up by name. A duplicate is dropped,
        // so its onComplete never runs.
        if (_tasks.Any(x => x.name == name))
        {
            Talbedex.Log.Warning("Already loading a task named " + name);
            return;
        }
        // If we're starting our first load, show the loading screen
        if (!_tasks.Any())
        {
            Show(Talbedex.EAnimationStyle.None);
        }
        // Add the new load
        _tasks.Add(new LoadTask(name, isComplete, onComplete));
    }

    /// <summary>
    /// Sets completed, which IsDone only reads for tasks created with a null isComplete. Detection
    /// and callbacks then happen on the next Update. An unknown name just logs a warning.
    /// </summary>
    public void FinishLoad(string name)
    {
        var task = _tasks.FirstOrDefault(x => x.name == name);
        if (task == null)
        {
            Talbedex.Log.Warning("Cannot find load task named " + name);
            return;
        }
        task.completed = true;
    }

    public override void Show(Talbedex.EAnimationStyle style)
    {
        base.Show(style);
        Talbedex.MenuBaseSingleton<ScrollingBackgroundMenu>.Instance.SetTint("00d1ff", 0.2f);
        FizMain.Instance.onUpdate += Update;
        PrefabGo.transform.SetLocalPositionZ(-300f);
    }

    // Handle load complete checks
    private void Update()
    {
        _accumulation += Time.deltaTime;
        // Fractional part of the elapsed time; e.g. 2.5 s gives n = 0.5, which selects
        // "Working...".
        var n = _accumulation - Mathf.Floor(_accumulation);
        // Show our warning if we're past 20 seconds and haven't already
        if (!LongLoadWarningVisible && _accumulation > 20f)
        {
            // Joins the pending names with commas, e.g. tasks "A" and "B" give "A, B".
            var taskNames = string.Empty;
            var first = true;
            foreach (var task in _tasks)
            {
                if (first)
                    taskNames = task.name;
                else
                    taskNames += string.Format(", {0}", task.name);
                first = false;
            }
            // [ffffff]...[-] is NGUI colour markup around the task list.
            _longLoadLabel.text = string.Format("It's taking longer than expected to load:\n[ffffff]{0}[-]\nFiz may have encountered an error.\nIf problems persist, please try restarting the app.", taskNames);
            LongLoadWarningVisible = true;
            // Fires once per showing, because the warning flag is only cleared in Hide.
            Talbedex.Analytics.TrackEvent("Internal", "Load Failed", taskNames);
        }
        // Cycle the loading label between "Working." "Working.." and "Working..."
        if (n < 0.3333f)
        {
            _label.text = "Working..";
        }
        else if (n < 0.6666f)
        {
            _label.text = "Working...";
        }
        else
        {
            _label.text = "Working.";
        }
        var mark = false;
        foreach (var task in _tasks)
        {
            // Per-task time only advances while the screen is updating, so it measures time from
            // BeginLoad.
            task.time += Time.deltaTime;
            if (task.IsDone)
            {
                mark = true;
                // Marks the task so the prune below removes it even if its predicate was the only
                // signal.
                task.completed = true;
                if (!_forcedLoadToEnd)
                    Talbedex.Analytics.TrackEvent("Internal", "Load Finished (ms)", task.name, Mathf.RoundToInt(task.time * 1000f), true);
                if (task.onComplete != null)
                    Talbedex.Utils.CallLater(task.onComplete);
            }
        }
        if (mark)
        {
            // Remove all completed tasks. Use ToList to remove lazy eval.
            _tasks = _tasks.Where(x => !x.completed).ToList();
            if (!_tasks.Any())
            {
                // Hides the screen once the last task has been pruned.
                Hide(Talbedex.EAnimationStyle.None);
            }
        }
    }

    public override void Hide(Talbedex.EAnimationStyle style)
    {
        base.Hide(style);
        FizMain.Instance.onUpdate -= Update;
        // Resets the per-showing state so the next Show starts from zero, without the warning and
        // with analytics enabled.
        _accumulation = 0f;
        _label.text = "Working...";
        _forcedLoadToEnd = false;
        LongLoadWarningVisible = false;
    }
}

/// <summary>
/// Mutable record for one load. Update fills in its time and completed fields.
/// </summary>
public class LoadTask
{
    public string name;
    public Func<bool> isComplete;
    public Action onComplete;
    public bool completed = false;
    public float time = 0f;

    public LoadTask(string name, Func<bool> isComplete, Action onComplete)
    {
        this.name = name;
        this.isComplete = isComplete;
        this.onComplete = onComplete;
        completed = false;
        time = 0f;
    }

    /// <summary>
    /// The predicate takes precedence when present; completed is only consulted when isComplete is
    /// null.
    /// </summary>
    public bool IsDone { get { return isComplete != null ? isComplete() : completed; } }
}
