/*
 * Lazily created singleton holding a list of modules. LoadModule builds a module from a Type by
 * reflection and appends it, RemoveModule drops it, and Update forwards to each module in list
 * order. Modules is created only in Init, which Instance runs on first access, so a ModuleManager
 * made directly with new has a null list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模块管理类
/// </summary>
public class ModuleManager
{
    private static ModuleManager _instance;

    public ModuleManager()
    {
       
    }

    public static ModuleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModuleManager();
                _instance.Init();
            }

            return _instance;
        }
    }

    private void Init()
    {
        Modules = new List<IzModule>();
    }

    /// <summary>
    /// 所有的模块
    /// </summary>
    public List<IzModule> Modules { get; private set; }

    /// <summary>
    /// 加载模块
    /// </summary>
    public void LoadModules()
    {
    }

    /// <summary>
    /// 加载模块
    /// </summary>
    public IzModule LoadModule(Type moduleType)
    {
        // The type needs a public parameterless constructor; a type that is not an IzModule gives
        // null through 'as'.
        IzModule module = Activator.CreateInstance(moduleType) as IzModule;
        Modules.Add(module);

        return module;
    }

    /// <summary>
    /// 移除模块
    /// </summary>
    public void RemoveModule(IzModule module)
    {
        Modules.Remove(module);
    }


    /// <summary>
    /// 模块更新
    /// </summary>
    public void Update()
    {
        // Modules must not be loaded or removed from inside a module's Update, because changing a
        // List during foreach throws InvalidOperationException.
        foreach (var module in Modules)
        {
            module.Update();
        }
    }
}
