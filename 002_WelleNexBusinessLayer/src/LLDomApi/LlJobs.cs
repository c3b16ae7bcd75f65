using System;
using System.IO;
using combit.ListLabel18;
using combit.ListLabel18.Dom;

namespace WelleNex.BusinessLayer.LLDomApi
{
    public class LlJobs
    {
        public static bool SetPicture(string LLFile, string path)
        {
            if (!File.Exists(LLFile))
                return false;

            var llj = GetLlProjectObject();
            bool ret = false;

            llj.Open(LLFile, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);

            ObjectDrawing oLogo = llj.Objects["Logo"] as ObjectDrawing;
            if (oLogo != null)
            {
                oLogo.Source.Mode = "0";
                oLogo.Source.FileInfo.FileName = path;
                llj.Save(LLFile);
                ret = true;
            }

            llj.Close();

            return ret;
        }

        public static string GetPicturePath(string LLFile, string objectName)
        {
            var llj = GetLlProjectObject();
            string ret = "";

            llj.Open(LLFile, LlDomFileMode.Open, LlDomAccessMode.ReadOnly, true);

            ObjectDrawing oLogo = llj.Objects[objectName] as ObjectDrawing;
            if (oLogo != null)
            {
                ret = oLogo.Source.FileInfo.FileName;
            }

            llj.Close();
            return ret;
        }

        public static bool setRtfObjectValue(string LLFile, string objectName, string text)
        {
            if (!File.Exists(LLFile))
                return false;

            var llj = GetLlProjectObject();
            bool ret = false;
            llj.Open(LLFile, LlDomFileMode.Open, LlDomAccessMode.ReadWrite, true);

            ObjectRtf oObject = llj.Objects[objectName] as ObjectRtf;
            if (oObject != null)
            {
                oObject.Source.Text = text;
                llj.Save(LLFile);
                ret = true;
            }
            llj.Close();

            return ret;
        }

        public static string getRtfObjectValue(string LLFile, string objectName)
        {
            if (!File.Exists(LLFile))
                return "";


            var llj = GetLlProjectObject();
            string ret = "";

            llj.Open(LLFile, LlDomFileMode.Open, LlDomAccessMode.ReadOnly, true);

            ObjectRtf oObject = llj.Objects[objectName] as ObjectRtf;
            if (oObject != null)
            {
                ret = oObject.Source.Text;
            }

            llj.Close();
            return ret;
        }

        public static bool IsObjectAvailable(string LLFile, string objectName, LLObjects type)
        {
            if (!File.Exists(LLFile))
                return false;

            bool ret = false;
            var llj = GetLlProjectObject();
            llj.Open(LLFile, LlDomFileMode.Open, LlDomAccessMode.ReadOnly, true);


            switch (type)
            {
                case LLObjects.ObjectRtf:
                    ObjectRtf Rrtf = llj.Objects[objectName] as ObjectRtf;
                    if (Rrtf != null)
                        ret = true;

                    break;

                case LLObjects.ObjectDrawing:
                    ObjectDrawing DLogo = llj.Objects[objectName] as ObjectDrawing;
                    if (DLogo != null)
                        ret = true;

                    break;
            }

            llj.Close();
            return ret;
        }

        public static ProjectList GetLlProjectObject()
        {
            ListLabel LL1 = new ListLabel();
            ProjectList llj = new ProjectList(LL1);

            LL1.LicensingInfo = @"YOUR_LICENSING_INFO";

            return llj;
        }



        public enum LLObjects
        {
            ObjectRtf,
            ObjectDrawing
        }

        public static bool ClearContents(string file, string key, string startPoint, string endPoint)
        {
            string fileText;

            fileText = File.ReadAllText(file, System.Text.Encoding.GetEncoding("iso-8859-1"));

            if (!fileText.Contains(key))
                return false;

            int keyEnd = fileText.IndexOf(key) + key.Length;
            int startIndex = fileText.IndexOf(startPoint, keyEnd) + startPoint.Length;
            int endIndex = fileText.IndexOf(endPoint, startIndex) + 1;
            fileText = fileText.Remove(startIndex, endIndex - startIndex);

            File.WriteAllText(file, fileText, System.Text.Encoding.GetEncoding("iso-8859-1"));

            return true;
        }
    }
}
