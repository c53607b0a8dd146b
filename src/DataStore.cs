/*
 * Stores string values by key in one isolated-storage file, mydata.txt, as records of the form
 * key:value+ written back to back. GetValue and SetValue each read the whole file, and SetValue
 * then rewrites all of it. The store stays open from the constructor until DataStoreDispose.
 */
using System;
using System.IO.IsolatedStorage;
using System.IO;

namespace KillCockroach
{
    public class DataStore
    {
        private IsolatedStorageFile iss;
        /// <summary>
        /// 构造函数，实例化隔离存储的实际操作路径
        /// </summary>
        public DataStore()
        {
            iss = IsolatedStorageFile.GetUserStoreForApplication();
        }
        public void DataStoreDispose()
        {
            iss.Dispose();
        }
        /// <summary>
        /// 得到DataStore中对应key的值
        /// </summary>
        /// <param name="key">关键字</param>
        /// <returns>返回DataStore中key对应的值</returns>
        public string GetValue(string key)
        {
            string result = null;
            if (iss.FileExists("mydata.txt"))
            {
                StreamReader sr = new StreamReader(iss.OpenFile("mydata.txt", FileMode.Open));
                string str = sr.ReadToEnd();
                sr.Close();
                // With the file text best:120+lv:3+, GetValue("lv") skips past "lv:" to the next
                // '+' and returns "3". A missing file or key gives null.
                int startInd = str.IndexOf(key + ":");
                if (startInd >= 0)
                {
                    startInd += (key.Length + 1);
                    int endInd = str.IndexOf('+', startInd);
                    result = str.Substring(startInd, endInd - startInd);
                }
            }
            return result;
        }

        /// <summary>
        /// 设置DataStore中对应key值
        /// </summary>
        /// <param name="key">关键字</param>
        public void SetValue(string key, string value)
        {
            string res = null;
            if (iss.FileExists("mydata.txt"))
            {
                StreamReader sr = new StreamReader(iss.OpenFile("mydata.txt", FileMode.Open));
                string str = sr.ReadToEnd();
                sr.Close();
                int startInd = str.IndexOf(key + ":");
                if (startInd >= 0)
                {

                    int endInd = str.IndexOf('+', startInd);
                    string strResult = str.Substring(startInd, endInd - startInd);
                    // The old key:value text is swapped using Replace, which changes every copy of
                    // that text. A new key is appended as a record.
                    res = str.Replace(strResult, (key + ":" + value));
                }
                else
                {
                    res = str + key + ":" + value + "+";
                }
            }
            else
            {
                res = key + ":" + value + "+";
            }
            // FileMode.Create truncates, so the file holds exactly res.
            StreamWriter sw = new StreamWriter(iss.OpenFile("mydata.txt", FileMode.Create));
            sw.Write(res);
            sw.Close();
        }

    }
}
