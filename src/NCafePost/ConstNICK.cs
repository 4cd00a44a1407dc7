/*
 * Keeps a list of nickname strings in memory and persists it to NICK.json in the current working
 * directory under a "NICKS" array. Load appends the saved entries to LIST_NICK; Save writes the
 * list back with duplicates removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NCafePost
{
    public class ConstNICK
    {
        #region 닉네임 텍스트 저장
        public static void Save()
        {
            // An empty list returns early, so an existing NICK.json is left unchanged rather than
            // overwritten with an empty array.
            if (LIST_NICK.Count < 1)
                return;

            JObject jObject = new JObject();
            JArray jNicks = new JArray();

            foreach (string Text in LIST_NICK)
            {
                // Keeps the first occurrence of each nickname and preserves list order.
                if (!jNicks.Values<string>().Contains(Text))
                    jNicks.Add(Text);
            }

            jObject.Add("NICKS", jNicks);

            string[] arrContents = jObject.ToString().Split('\n');

            using (StreamWriter outputFile = new StreamWriter("NICK.json"))
            {
                foreach (string Content in arrContents)
                    outputFile.WriteLine(Content);
            }
        }

        public static void Load()
        {
            if (File.Exists("NICK.json") == false)
                return;

            FileStream fs = null;
            StreamReader sr = null;

            try
            {
                fs = new FileStream("NICK.json", FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs);
                JObject jObject = JObject.Parse(sr.ReadToEnd());

                // Entries are appended without clearing the list, so a second Load adds the same
                // names again. A file missing "NICKS" makes the cast yield null and the loop
                // throw, which ends in the message box below.
                foreach (JToken jNick in jObject["NICKS"] as JArray)
                    LIST_NICK.Add(jNick.ToString());
            }
            catch (Exception ex)
            {
                Module_Main.ShowMessageBox(null, ex.ToString());
            }
            finally
            {
                fs?.Close();
                sr?.Close();
            }
        }
        #endregion

        public static List<string> LIST_NICK = new List<string>();
    }
}
