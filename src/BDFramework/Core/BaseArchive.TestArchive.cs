/*
 * Minimal archive holding an Id and a Name. Init sets fixed values, SetSaveArchive writes them as
 * JSON, and UpdateArchive replaces them from saved JSON text.
 */
namespace BDFramework.Core
{
    /// <summary>
    /// 存档测试
    /// </summary>
    [Archive]
    public class TestArchive : BaseArchive
    {
        public TestData m_TestData;
        public override void Init()
        {
            m_TestData = new TestData();
            m_TestData.Id = 100;
            m_TestData.Name = "adshdlia的水果";
        }

        public override void SetSaveArchive()
        {
            m_SaveFile = (LitJson.JsonData)LitJson.JsonMapper.ToJson(m_TestData);
            SaveArchive(typeof(TestArchive));
        }

        public override void UpdateArchive(params object[] args)
        {
            if (null != args && args.Length != 0)
            {
                // args[0] must be the JSON string; with no arguments the Init values stay.
                string json = (string)args[0];
                //data
                m_TestData = LitJson.JsonMapper.ToObject<TestData>(json);
            }
        }
    }

    /// <summary>
    /// 测试数据
    /// </summary>
    public class TestData
    {
        public int Id;
        public string Name;
    }
}
