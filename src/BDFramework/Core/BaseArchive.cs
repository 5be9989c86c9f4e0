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
            string filePath = Archive.I.ArchivePath + type.Name + ".json";
            // A directory sitting at the file path is removed so the file can be written. A
            // non-recursive Directory.Delete throws if that directory has contents.
            if (Directory.Exists(filePath))
            {
                Directory.Delete(filePath);
            }
            string s = m_SaveFile.ToJson();
            if (!string.IsNullOrEmpty(s))
            {
                // m_SaveFile holds the JSON text as a string value, so ToJson returns it as a
                // quoted, escaped literal. The copy below keeps everything except the first and
                // last characters, and the escapes are undone before writing.
                char[] chars = s.ToCharArray();
                // This is two shorter than the source. For example, a 10-character string yields 8
                // characters.
                char[] unquoted = new char[chars.Length - 2];
                for (int i = 0; i < chars.Length; i++)
                {
                    if (i != 0 && i <= chars.Length - 2)
                    {
                        unquoted[i - 1] = chars[i];
                    }
                }
                StringBuilder builder = new StringBuilder();
                string str;
                foreach (char a in unquoted)
                {
                    builder.Append(a);
                }
                str = System.Text.RegularExpressions.Regex.Unescape(builder.ToString());
                // Replaces the whole file on every save.
                File.WriteAllText(filePath, str, Encoding.UTF8);
                BDLog.Log(BDLog.Tag_Main, "存档写入数据成功");
            }
        }
    }    
}
