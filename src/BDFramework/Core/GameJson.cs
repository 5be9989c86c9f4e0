/*
 * Reads JSON text and parses it with LitJson into a JsonData tree. The text comes from a file
 * under StreamingAssets/VelsaRia, from a TextAsset under Resources/VelsaRia, or from a given
 * string. Awake registers the component as Jsonn.I; Init does nothing.
 */
using UnityEngine;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using LitJson;
using System.Text;
using System.IO;
using FightGame.Parse;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏Json
    /// </summary>
    public class GameJson : MonoBehaviour
    {
        private void Awake()
        {
            Jsonn.I = this;
        }
        private void Start()
        {

        }
        private void Update()
        {

        }

        public void Init()
        {

        }

        /// <summary>
        /// 从路径读取Json
        /// </summary>
        /// <param name="jsonName">json文件名</param>
        /// <returns></returns>
        public JsonData ReadJsonFromSSPath(string jsonName = "jMoney")
        {
            string JsonText;
            // jsonName has no extension, so the default reads VelsaRia/jMoney.json in
            // StreamingAssets; a missing file throws from the StreamReader constructor.
            using (StreamReader reader = new StreamReader(Application.streamingAssetsPath + "/VelsaRia" + "/" + jsonName + ".json", Encoding.UTF8))
            {
                JsonText = reader.ReadToEnd();
            }
            // Malformed text throws from JsonMapper rather than returning null.
            return JsonMapper.ToObject(JsonText);
        }
        /// <summary>
        /// 从路径读取Json
        /// </summary>
        /// <param name="jsonName"></param>
        /// <returns></returns>
        public JsonData ReadJsonFromResPath(string jsonName = "jMoney")
        {


            // Name without extension under Resources/VelsaRia; a missing asset gives null and the
            // next line throws.
            var txt = Resources.Load<TextAsset>("VelsaRia" + "/" + jsonName);

            var JsonText = txt.ToString();
            return JsonMapper.ToObject(JsonText);
        }

        /// <summary>
        /// Parses the given string directly, with no file access.
        /// </summary>
        public JsonData ReadJsonFromStr(string str)
        {
            return JsonMapper.ToObject(str);
        }




    }
}
