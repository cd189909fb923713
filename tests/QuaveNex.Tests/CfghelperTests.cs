/*
 * Checks the client configuration helper end to end inside a fresh temporary working directory.
 * When no file exists, loading creates ClientConfig.xml with a default tree that has a ServiceRoot
 * keyed RUN and an Execute node. Lookups match the key attribute exactly. After the file is
 * replaced by hand and reloaded, rebuilding the Execute list writes that node back to disk.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace QuaveNex.Tests
{
    public class CfghelperTests
    {
        // Cfghelper keeps one document for the whole process and works in the current directory,
        // so the cases run in this order in one test.
        [Fact]
        public void ClientConfig_CreatedWithDefaultTree_KeysLookedUp_ExecuteRebuilt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "aqabn-cfg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string before = Environment.CurrentDirectory;
            // Cfghelper resolves ClientConfig.xml against the current directory, so switching here
            // makes it create and read the file inside the temp folder; the finally block switches
            // back before deleting the folder.
            Environment.CurrentDirectory = folder;
            try
            {
                Assert.True(Cfghelper.LoadClientConfig());
                var saved = new XmlDocument();
                saved.Load(Path.Combine(folder, "ClientConfig.xml"));
                Assert.Equal("RUN", ((XmlElement)saved.SelectSingleNode("QuaveNex/Services/ServiceRoot")).GetAttribute("key"));
                Assert.NotNull(saved.SelectSingleNode("QuaveNex/Execute"));

                // A key that differs only in case ("run" against "RUN") gives an empty string, and
                // setting a value under a key that is not present returns false.
                Assert.Equal("", Cfghelper.GetNodeVal("QuaveNex/Services/ServiceRoot", "run"));
                Assert.False(Cfghelper.SetNodeVal("QuaveNex/Services/ServiceRoot", "OTHER", "x"));

                // The hand-written file has no Execute node; after reloading, the lookup returns
                // the new address and InitializeExecuteList has to add Execute and save the file.
                File.WriteAllText("ClientConfig.xml", "<QuaveNex><Services><ServiceRoot key=\"RUN\">http://127.0.0.1:1</ServiceRoot></Services></QuaveNex>");
                Cfghelper.LoadClientConfig();
                Assert.Equal("http://127.0.0.1:1", Cfghelper.GetNodeVal("QuaveNex/Services/ServiceRoot", "RUN"));
                Cfghelper.InitializeExecuteList();
                saved.Load(Path.Combine(folder, "ClientConfig.xml"));
                Assert.NotNull(saved.SelectSingleNode("QuaveNex/Execute"));
            }
            finally
            {
                Environment.CurrentDirectory = before;
                Directory.Delete(folder, true);
            }
        }
    }
}
