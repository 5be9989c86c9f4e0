// Replaces the Luban (Bright) runtime's StringUtil; this project's own code, written from its callers
// (the rows' ToString in FightGame/VelsaRia/Stage.cs and sceneitem.cs), not from Luban's source.
using System.Collections.Generic;

namespace Bright.Common
{
    public static class StringUtil
    {
        /// <summary>"{a,b,c}" for the items of a collection; "null" for a null one.</summary>
        public static string CollectionToString<T>(IEnumerable<T> arr)
        {
            if (arr == null)
                return "null";
            var sb = new System.Text.StringBuilder("{");
            bool first = true;
            foreach (T e in arr)
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append(e == null ? "null" : e.ToString());
            }
            return sb.Append('}').ToString();
        }
    }
}
