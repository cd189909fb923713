using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Xml.XPath;
using QuaveNex;

namespace QuaveNex
{
    public static class Cfghelper
    {
        /// <summary>
        /// Relative path, so the file is read and written in the process's current directory, not
        /// necessarily beside the executable.
        /// </summary>
        static string clientCfgFile = "ClientConfig.xml";
        /// <summary>
        /// One shared document for every method here; LoadClientConfig must run first, or
        /// InitializeExecuteList has no root element to append to.
        /// </summary>
        static XmlDocument cfgxml = new XmlDocument();

        /// <summary>
        /// 설정정보 구성트리 로드하고 이상시 생성
        /// </summary>
        /// <returns></returns>
        public static bool LoadClientConfig()
        {
            // Keeps Load from fetching external resources such as DTDs or entities that the file
            // refers to.
            cfgxml.XmlResolver = null;

            // 환경설정이 존재하지 않으면 설정파일을 하나 만든다.
            if (File.Exists(clientCfgFile))
                cfgxml.Load(clientCfgFile);
            else
            {
                // 기본내용 구성함
                cfgxml.AppendChild(cfgxml.CreateXmlDeclaration("1.0", "utf-8", null));

                // The root must be named QuaveNex because the lookups use paths such as
                // "QuaveNex/Execute".
                XmlNode rootxml = cfgxml.CreateElement("", "QuaveNex", "");                
                cfgxml.AppendChild(rootxml);

                // 로컬서비스
                XmlNode svcxml = cfgxml.CreateElement("Services");
                rootxml.AppendChild(svcxml);

                // 로컬서비스
                XmlNode svcrootxml = cfgxml.CreateElement("ServiceRoot");
                svcxml.AppendChild(svcrootxml);
                XmlElement svcrootElm = (XmlElement)svcrootxml;
                // GetNodeVal and SetNodeVal match on this "key" attribute, e.g. key "RUN" under
                // "QuaveNex/Services/ServiceRoot"; its text starts empty.
                svcrootElm.SetAttribute("key", "RUN");

                // 실행설정
                XmlNode execxml = cfgxml.CreateElement("Execute");
                rootxml.AppendChild(execxml);

                // Saved at once so the next start loads this file instead of rebuilding it.
                cfgxml.Save(clientCfgFile);
            }

            return true;
        }

        /// <summary>
        /// 실행폼리스트 노드를 초기화 
        /// </summary>
        public static void InitializeExecuteList()
        {
            XmlNode execxml = cfgxml.SelectSingleNode("QuaveNex/Execute");

            // 첫번째찾은 노드
            if (execxml != null)
                execxml.RemoveAll();
            else
            {
                XmlNode firstxml = cfgxml.DocumentElement;
                XmlNode execnewxml = cfgxml.CreateElement("Execute");
                firstxml.AppendChild(execnewxml);
            }

            // Every reset is written to disk immediately.
            SaveClientConfig();
        }

        /// <summary>
        /// 노드경로(nodePath)에서 속성키값(keyValue)를 찾아 해당노드를 반환
        /// </summary>
        /// <returns></returns>
        public static XmlNode GetNodeByKey(string nodePath, string keyValue)
        {
            // The first node whose "key" attribute equals keyValue exactly, case included, wins;
            // null when none matches.
            XmlNodeList xmlns = cfgxml.SelectNodes(nodePath);

            foreach (XmlNode xmln in xmlns)
            {
                // nodePath must select elements, since only they carry an attribute collection.
                foreach (XmlAttribute attr in xmln.Attributes)
                {
                    if(attr.Name=="key" && attr.Value==keyValue)
                         return xmln;
                }
            }

            return null;
        }

        /// <summary>
        /// 노드이름으로 노드를 생성(AddNode에서 사용)
        /// </summary>
        /// <returns></returns>
        public static XmlNode NewNode(string nodeName)
        {
            // Created by cfgxml so AddNode can append it; a node from another document makes
            // AppendChild throw.
            return cfgxml.CreateElement(nodeName);
        }

        /// <summary>
        /// 경로에서 노드추가(첫번째 노드만 유효)
        /// </summary>
        /// <returns></returns>
        public static void AddNode(string nodePath, XmlNode TNode)
        {
            // Only the first match receives the node, and nothing happens if the path matches
            // none; nothing is saved here.
            XmlNode xmln = cfgxml.SelectSingleNode(nodePath);
            if (xmln != null)
                xmln.AppendChild(TNode);
        }

        /// <summary>
        /// 노드경로(nodePath)에서 속성키값(keyValue)를 찾아 해당 노드를 찾아 값을 반환
        /// </summary>
        /// <returns></returns>
        public static string GetNodeVal(string nodePath, string keyValue)
        {
            // No match returns "", which cannot be told apart from a node whose text is empty.
            string resVal = "";
            XmlNodeList xmlns = cfgxml.SelectNodes(nodePath);  

            foreach (XmlNode xmln in xmlns)
            {                
                foreach (XmlAttribute attr in xmln.Attributes)
                {
                    if (attr.Name == "key" && attr.Value == keyValue)
                    {
                        resVal = xmln.InnerText;
                        return resVal;
                    }
                }
            }
            return resVal;
        }

        /// <summary>
        /// 노드경로(nodePath)에서 속성키값(keyValue)를 찾아 해당 노드를 찾아 값을 변경            
        /// </summary>
        /// <returns></returns>
        public static bool SetNodeVal(string nodePath, string keyValue, string nodeValue)
        {
            XmlNodeList xmlns = cfgxml.SelectNodes(nodePath);

            foreach (XmlNode xmln in xmlns)
            {
                foreach (XmlAttribute attr in xmln.Attributes)
                {
                    if (attr.Name == "key" && attr.Value == keyValue)
                    {
                        // Replaces all children of the node with one text node; the file changes
                        // only after SaveClientConfig.
                        xmln.InnerText = nodeValue;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 설정정보를 화일에 저장한다.
        /// </summary>
        /// <returns></returns>
        public static bool SaveClientConfig()
        {
            cfgxml.Save(clientCfgFile);
            return true;
        }
    }
}
