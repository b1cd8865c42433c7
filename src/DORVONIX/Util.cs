/*
 * Static helpers for Text values, child lists, random picks, comma-separated lists, regex get and
 * set on strings, and hierarchy paths. Per-character conversion treats col_2s and col_3s of
 * Excel.sheet6 as parallel lists, and toLanuage picks the direction from OnLanuage.lanuage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
namespace DORVONIX
{
    public class Util : MonoBehaviour
    {
        public static void setText(Text text, int value)
        {
            text.text = value.ToString();
        }

        public static int getText(Text text)
        {
            return int.Parse(text.text);
        }

        public static bool isin(int value, int min, int max)
        {
            // Inclusive at both ends, so isin(5, 1, 5) is true.
            return value >= min && value <= max;
        }

        /// <summary>
        /// 获得gameObejct的所有孩子的component
        /// </summary>
        public static List<T> getChilds<T>(GameObject gameObject)
        {
            List<GameObject> childs = getChilds(gameObject);
            List<T> list = new List<T>();
            foreach (var item in childs)
            {
                // Covers direct children only, in sibling order, and a child without T still adds
                // an entry.
                list.Add(item.GetComponent<T>());
            }
            return list;
        }

        /// <summary>
        /// 获得gameObejct的所有孩子.
        /// </summary>
        public static List<GameObject> getChilds(GameObject gameObject)
        {
            List<GameObject> results = new List<GameObject>();
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                results.Add(gameObject.transform.GetChild(i).gameObject);
            }
            return results;
        }

        public static GameObject getLastChild(GameObject gameObject)
        {
            // Needs at least one child, since with none GetChild(-1) throws.
            return gameObject.transform.GetChild(gameObject.transform.childCount - 1).gameObject;
        }

        public static GameObject getLastChildAt(GameObject gameObject, int index)
        {
            return gameObject.transform.GetChild(index).gameObject;
        }

        public static List<T> arrayTolist<T>(T[] objects)
        {
            List<T> list = new List<T>();
            foreach (var item in objects)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 字符串转整数数组.
        /// </summary>
        /// <returns>The int array.</returns>
        /// <param name="content">Content.</param>
        public static int[] stringArrayToIntArray(string content)
        {
            // Only the exact empty string gives an empty array.
            if (content == "")
            {
                return new int[0];
            }

            return System.Array.ConvertAll<string, int>(content.Split(','), s =>
            {

                float num;
                // Each piece is read as a float and truncated toward zero, so "1.9,-2.5,3" gives
                // 1, -2 and 3; a piece that is not a float goes to int.Parse, which throws on it.
                if (float.TryParse(s, out num))
                {
                    return (int)num;
                }

                return int.Parse(s);
            });
        }

        public static int stringArrayToIntArray(string content, int index)
        {
            // Parses the whole list, then indexes it.
            return stringArrayToIntArray(content)[index];
        }

        public static T ramdonInList<T>(List<T> ts, bool isdelete = false)
        {
            // The max is exclusive, so index is 0..Count-1, and an empty list throws on ts[index].
            int index = Random.Range(0, ts.Count);
            T t = ts[index];
            if (isdelete)
            {
                // Remove deletes the first equal element, which with duplicates may sit before the
                // picked index.
                ts.Remove(t);
            }
            return t;

        }

        public static int ramdon(int min, int max)
        {
            // In this integer overload max is exclusive, so ramdon(1, 6) gives 1 to 5.
            return UnityEngine.Random.Range(min, max);
        }

        public static T ramdonInArray<T>(T[] ts)
        {
            int index = Random.Range(0, ts.Length);
            return ts[index];
        }

        public static string hanzi = @"[\u4e00-\u9fa5]+";

        public static string get(string text, string pattern, int i = 0)
        {
            // Takes the first match only: Groups[0] is the whole match, and a failed match gives
            // an empty string.
            return new Regex(pattern).Match(text).Groups[i].Value;
        }

        public static string set(string text, string pattern, int startat, string value)
        {
            // Replaces at most one match found at or after startat, and value is a replacement
            // pattern, so $ sequences in it are expanded.
            return new Regex(pattern).Replace(text, value, 1, startat);
        }

        public static string setCount(string text, string pattern, int count, string value)
        {
            // Replaces up to count matches from the start, and a count of -1 replaces all.
            return new Regex(pattern).Replace(text, value, count, 0);
        }

        public static string ArraytoString<T>(T[] ts)
        {
            if (ts.Length < 1)
            { return ""; }

            string str = "";
            // Joins with commas, so {1,2,3} gives "1,2,3", the form stringArrayToIntArray reads
            // back.
            for (int i = 0; i < ts.Length - 1; i++)
            {
                str += ts[i].ToString() + ",";
            }
            str += ts[ts.Length - 1].ToString();
            return str;
        }

        public static string ListtoString<T>(List<T> ts)
        {
            if (ts.Count < 1)
            { return ""; }
            if (ts.Count == 1)
            {
                return ts[0].ToString();
            }

            string str = "";
            for (int i = 0; i < ts.Count - 1; i++)
            {
                str += ts[i].ToString() + ",";
            }
            str += ts[ts.Count - 1].ToString();
            return str;
        }

        /// <summary>
        /// 大于随机数
        /// </summary>
        /// <returns><c>true</c> with a chance of value percent.</returns>
        /// <param name="value">Value.</param>
        public static bool isTrue(int value)
        {
            // Draws from 0..99, so isTrue(30) succeeds on 30 of 100 outcomes, while 0 or less
            // never does and 100 or more always does.
            return Random.Range(0, 100) < value;
        }

        public static string getGameObjectPath(Transform transform)
        {
            string path = transform.name;
            // Builds the path root-first, so a Button under Panel under Canvas gives
            // "Canvas/Panel/Button", and objects with the same names along the way give the same
            // path.
            while (transform.parent != null)
            {
                transform = transform.parent;
                path = transform.name + "/" + path;
            }
            return path;
        }

        public static int countOf(int[] ts)
        {
            int value = 0;
            foreach (var item in ts)
            {
                value += item;
            }
            return value;
        }

        public static string toLanuage(string str)
        {

            // Compares against the literal language value here, and any other value converts with
            // ToTChinese.
            if (OnLanuage.lanuage == "简体")
            {
                return ToSChinese(str);
            }

            return ToTChinese(str);

        }

        public static string ToTChinese(string str)
        {

            string tstr = "";

            for (int i = 0; i < str.Length; i++)
            {
                // Works one UTF-16 char at a time, building the result by string concatenation.
                tstr += ToTChinese(str[i]);
            }
            return tstr;
        }


        static string ToTChinese(char ch)
        {
            // Looks the character up in col_2s and returns the col_3s entry at the same index,
            // passing characters that are not found through unchanged.
            if (Excel.sheet6.instanse.col_2s.Contains(ch.ToString()))
            {

                return Excel.sheet6.instanse.col_3s[Excel.sheet6.instanse.col_2s.IndexOf(ch.ToString())];
            }
            return ch.ToString();
        }

        public static string ToSChinese(string str)
        {
            string tstr = "";

            for (int i = 0; i < str.Length; i++)
            {
                tstr += ToSChinese(str[i]);
            }
            return tstr;
        }

        static string ToSChinese(char ch)
        {
            // This is the reverse lookup, from col_3s to col_2s, and where a character appears
            // more than once IndexOf takes the first.
            if (Excel.sheet6.instanse.col_3s.Contains(ch.ToString()))
            {
                return Excel.sheet6.instanse.col_2s[Excel.sheet6.instanse.col_3s.IndexOf(ch.ToString())];
            }
            return ch.ToString();
        }

    }
}
