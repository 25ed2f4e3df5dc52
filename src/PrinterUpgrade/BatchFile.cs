/*
 * Keeps a queue of messages in one text file under the local application data folder, each wrapped
 * as <MSG>…</MSG>. AddToBatch appends at the end, ReadLine takes the first message off the front
 * and rewrites the rest, and GetLineCount counts closing tags. Each call rebuilds the path through
 * GetFilename, so the folder is created on demand and no file handle is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Inventory
{
    class BatchFile
    {
        public enum BatchType
        {
            [EnumDescAttribute("InvBatchFile.txt")]
            Inventory,
        };

        BatchType _BatchType;

        public BatchFile(BatchType batchType)
        {
            _BatchType = batchType;
        }

        public void AddToBatch(string str)
        {
            // Append mode adds the message after any existing ones and creates the file if it is
            // absent.
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(GetFilename(), true))
            {
                writer.WriteLine(String.Format("<MSG>{0}</MSG>", str));
            }
        }

        public string ReadLine()
        {
            string filename = GetFilename();
            if (!System.IO.File.Exists(filename))
            {
                return "";
            }

            string str ="";
            using (System.IO.StreamReader reader = new System.IO.StreamReader(filename))
            {
                str = reader.ReadToEnd();
            }

            // Expects the file to start with <MSG>; dropping those five characters puts the first
            // message body at index 0.
            str = str.Remove(0, "<MSG>".Length);

            string ret = str.Substring(0, str.IndexOf("</MSG>"));

            // Example: "a</MSG>\r\n<MSG>b</MSG>" returns "a" and writes back the text from the
            // second <MSG>; with no further <MSG> the file is deleted, so an empty queue leaves no
            // file.
            int nPos = str.IndexOf("<MSG>");
            if (nPos == -1)
            {
                DeleteFile();
            }
            else
            {
                str = str.Remove(0, nPos);
                using(System.IO.StreamWriter write = new System.IO.StreamWriter(filename))
                {
                    write.Write(str);
                }
            }

            return ret;
        }

        public int GetLineCount()
        {
            int nCount = 0;

            string filename = GetFilename();
            if (!System.IO.File.Exists(filename))
            {
                return nCount;
            }

            string str;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(GetFilename()))
            {
                str = reader.ReadToEnd();
            }

            int index = 0;
            while (index != -1)
            {
                // The search resumes one past each match, so each closing tag counts once; this
                // counts messages, not text lines.
                index = str.IndexOf("</MSG>", index);
                if (index != -1)
                {
                    nCount++;
                    index++;
                }
            }

            return nCount;
        }

        public void DeleteFile()
        {
            System.IO.File.Delete(GetFilename());
        }

        private string GetFilename()
        {
            // Fallback folder name, replaced by the entry assembly's company name with spaces
            // turned into underscores when exactly one company attribute is found.
            string strCompanyPath = "welteren";

            object[] objs = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
            if( objs.Count() == 1 )
            {
                AssemblyCompanyAttribute aca = objs[0] as AssemblyCompanyAttribute;
                strCompanyPath = aca.Company.Replace(' ', '_');
            }
            
            string strFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), strCompanyPath);
            System.IO.Directory.CreateDirectory(strFolder);
            return System.IO.Path.Combine(strFolder, EnumDesc.GetDescription(_BatchType));
        }
    }
}
