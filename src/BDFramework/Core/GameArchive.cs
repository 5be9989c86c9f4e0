/*
 * Manages every save archive. Awake registers the component as Archive.I and creates the
 * dictionary. Init then creates one instance per direct BaseArchive subclass and runs its Init for
 * defaults. After that it overwrites those defaults from any <TypeName>.json under the persistent
 * data path. When the application loses focus, every archive writes itself back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace BDFramework.Core
{
    /// <summary>
    /// 存档标记
    /// </summary>
    internal class ArchiveAttribute : Attribute
    {
    }

    /// <summary>
    /// 游戏存档管理器
    /// </summary>
    public class GameArchive : MonoBehaviour
    {
        /// <summary>
        /// 所有存档
        /// </summary>
        public Dictionary<Type, BaseArchive> GameArchives;

        /// <summary>
        /// 存档目录
        /// </summary>
        [HideInInspector]
        public string ArchivePath = "";

        /// <summary>
        /// Awake
        /// </summary>
        void Awake()
        {
            Archive.I = this;
            GameArchives = new Dictionary<Type, BaseArchive>();
        }

        /// <summary>
        /// 失去焦点时保存所有存档
        /// </summary>
        /// <param name="focus"></param>
        public void OnApplicationFocus(bool focus)
        {
            BDLog.Log(BDLog.Tag_Main, "失去焦点：" + focus.ToString());
            // Saving happens only on focus loss; regaining focus just logs.
            if (!focus)
            {
                SaveAllArchive();
            }
        }

        public void OnDisable()
        {
        }

        void Start()
        {
        }

        /// <summary>
        /// 初始化完成事件
        /// </summary>
        public void Init()
        {
            GetAllInstance();
            LoadAllArchiveTxt();
            Debug.Log(">>>>：GameArchive Init()");
        }

        /// <summary>
        /// 创建所有存档实例
        /// </summary>
        void GetAllInstance()
        {
            // Selection is by base type alone. The Archive attribute is not consulted, and a class
            // deriving from a BaseArchive subclass is skipped.
            foreach (Type type in Assembly.GetCallingAssembly().GetTypes())
            {
                if (type.BaseType == typeof(BaseArchive))
                {
                    object instance = Activator.CreateInstance(type);
                    GameArchives[type] = (BaseArchive)instance;
                    // Defaults are set before any file is loaded, so a type with no saved file
                    // keeps them.
                    GameArchives[type].Init();
                }
            }
        }

        /// <summary>
        /// 获取存档
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetArchive<T>() where T : BaseArchive
        {
            if (GameArchives.ContainsKey(typeof(T)))
            {
                return GameArchives[typeof(T)] as T;
            }
            // Returns null for a type that was never registered, or when called before Init has
            // run.
            return default(T);
        }

        /// <summary>
        /// 读取本地存档
        /// </summary>
        void LoadAllArchiveTxt()
        {
            // ArchivePath is first set here, and BaseArchive.SaveArchive prepends it to each file
            // name, so saving needs Init to have run.
            ArchivePath = Application.persistentDataPath + "/Archives/";
            if (!Directory.Exists(ArchivePath))
            {
                Directory.CreateDirectory(ArchivePath);
            }
            string extension = ".json";
            string filePath;
            foreach (KeyValuePair<Type, BaseArchive> item in GameArchives)
            {
                string name = item.Key.Name;
                filePath = ArchivePath + name + extension;
                if (File.Exists(filePath))
                {
                    string json;
                    using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8))
                    {
                        json = reader.ReadToEnd();
                    }
                    // The whole file text is passed in as args[0], and UpdateArchive casts it back
                    // to string.
                    item.Value.UpdateArchive(json);
                    Debug.Log("加载存档成功：" + name);
                }
            }
        }

        /// <summary>
        /// 保存所有存档
        /// </summary>
        void SaveAllArchive()
        {
            // Writes every archive each time, whether or not its data changed.
            foreach (KeyValuePair<Type, BaseArchive> item in GameArchives)
            {
                item.Value.SetSaveArchive();
            }
        }
    }
}
