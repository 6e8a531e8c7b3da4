/*
 * Queues LoadTask objects and runs them one at a time. The first task created starts immediately,
 * and each later one waits until the running task reports back through OnLoadFinished or
 * OnLoadFailed. Either report starts the task at the head of the list. Update, called by the
 * owner, drops reported tasks and forwards Update to every task still listed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class LoadTaskMgr
{
    private List<LoadTask> tasksLoading;
    private List<LoadTask> taskRemove;

    /// <summary>
    /// True while a task is running; CreateTask checks it to decide whether to start the new task
    /// itself or leave it queued.
    /// </summary>
    private bool isLoading = false;

    public LoadTaskMgr()
    {
        this.tasksLoading = new List<LoadTask>();
        this.taskRemove = new List<LoadTask>();
    }

    public void CreateTask(ResourceObject resObj, bool isRemote, string assetName, Delegate onFailed = null, Delegate onDownloading = null, Delegate onLoadFailed = null, Delegate onLoadFinished = null)
    {
        LoadTask task = new LoadTask(this, resObj, isRemote, assetName, onFailed, onDownloading, onLoadFailed, onLoadFinished);
        this.tasksLoading.Add(task);
        if (!isLoading)
        {
            task.Load();
            isLoading = true;
        }
    }

    public void OnLoadFinished(LoadTask task)
    {
        this.taskRemove.Add(task);
        this.tasksLoading.Remove(task);
        if (this.tasksLoading.Count > 0)
        {
            // Tasks start in creation order, because the head of the list is always the oldest
            // task that has not yet reported back.
            this.tasksLoading[0].Load();
        }
        else
        {
            isLoading = false;
        }
    }

    public void OnLoadFailed(LoadTask task)
    {
        this.taskRemove.Add(task);
        this.tasksLoading.Remove(task);
        if (this.tasksLoading.Count > 0)
        {
            this.tasksLoading[0].Load();
        }
        else
        {
            isLoading = false;
        }
    }

    public void Update()
    {
        int _remove_count = this.taskRemove.Count;
        if (_remove_count > 0)
        {
            for (int i = 0; i < _remove_count; i++)
            {
                if (this.tasksLoading.Contains(this.taskRemove[i]))
                {
                    this.tasksLoading.Remove(this.taskRemove[i]);
                }
            }
            this.taskRemove.Clear();
        }

        foreach (LoadTask item in this.tasksLoading)
        {
            item.Update();
        }
    }
}
