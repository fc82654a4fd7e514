/*
 * Subscribes to Application.logMessageReceived in OnEnable and unsubscribes in OnDisable, so only
 * messages logged while enabled are stored. The list only grows until ClearLogInfoList is called.
 */
using System.Collections.Generic;
using UnityEngine;

//开发支持 启用时记录所有日志
public class DevSupport : MonoBehaviour
{
    private List<LogSingleInfo> logInfoList = new List<LogSingleInfo>();

    private void OnEnable()
    {
        Application.logMessageReceived += OnLogMessageReceived;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= OnLogMessageReceived;
    }

    //记录一条日志
    private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        logInfoList.Add(new LogSingleInfo(condition, stackTrace, type));
    }

    //获得日志列表
    public List<LogSingleInfo> GetLogInfoList()
    {
        // Returns the live list itself, so the caller also sees later entries and later clears.
        return logInfoList;
    }

    //清空日志列表
    public void ClearLogInfoList()
    {
        logInfoList.Clear();
    }
}

//单条日志信息
public class LogSingleInfo
{
    public string condition;
    public string stackTrace;
    public LogType type;

    public LogSingleInfo(string condition, string stackTrace, LogType type)
    {
        this.condition = condition;
        this.stackTrace = stackTrace;
        this.type = type;
    }
}
