using System.IO;
using System.Text;

namespace BDFramework.Core
{
    /// <summary>
    /// 存档父类
    /// </summary>
    public abstract class BaseArchive
    {
        /// <summary>
        /// 本地保存的文件数据
        /// </summary>
        public LitJson.JsonData m_SaveFile;

        /// <summary>
        /// 初始化方法
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 写入存档文件（本地保存最终调用的方法）
        /// </summary>
        public abstract void SetSaveArchive();
   
        /// <summary>
        /// 加载存档
        /// </summary>
        public abstract void UpdateArchive(params object[] args);

        /// <summary>
        /// 保存存档
        /// </summary>
        /// <param name="type"></param>
        public void SaveArchive(System.Type type)
        {
            // This must match the loader's path: ArchivePath + type name + ".json".
            string json = Archive.I.ArchivePath + type.Name + ".json";
            // A directory sitting at the file path is removed so the file can be written. A
            // non-recursive Directory.Delete throws if that directory has contents.
            if (Directory.Exists(json))
            {
                Directory.Delete(json);
            }
            string s = m_SaveFile.ToJson();
            if (!string.IsNullOrEmpty(s))
            {
                // m_SaveFile holds the JSON text as a string value, so ToJson returns it as a
                // quoted, escaped literal. The copy below keeps everything except the first and
                // last characters, and the escapes are undone before writing.
                char[] array2 = s.ToCharArray();
                // This is two shorter than the source. For example, a 10-character string yields 8
                // characters.
                char[] array3 = new char[array2.Length - 2];
                for (int l = 0; l < array2.Length; l++)
                {
                    if (l != 0 && l <= array2.Length - 2)
                    {
                        array3[l - 1] = array2[l];
                    }
                }
                StringBuilder stringBuilder2 = new StringBuilder();
                string str;
                foreach (char a in array3)
                {
                    stringBuilder2.Append(a);
                }
                str = System.Text.RegularExpressions.Regex.Unescape(stringBuilder2.ToString());
                // Replaces the whole file on every save.
                File.WriteAllText(json, str, Encoding.UTF8);
                BDLog.Log(BDLog.Tag_Main, "存档写入数据成功");
            }
        }
    }    
}
