 using System;
 using System.IO;
 using System.Xml;
 using System.Windows.Forms;
 
 namespace Agilent.TMFramework.Connectivity
 {
   /// <summary>
   /// Reads debug settings from _AgDebugSettings.xml, looked up in the
   /// current folder first and then in the application's startup folder.
   /// </summary>
   public class AgDebugSettings
   {
     #region Private Members...
     static string fileName = "_AgDebugSettings.xml";
     /// <summary>
     /// StartupPath is read once, when the type is first used.
     /// </summary>
     static string basePath = Application.StartupPath;
     static string fullFileName = Path.Combine(basePath, fileName);
     #endregion
 
     #region Helper Functions for external use...
     /// <summary>
     /// Get the value of a specific attribute of a specific node.
     /// </summary>
     /// <param name="nodeName">Name of the node.</param>
     /// <param name="attributeName">Name of the attribute to look for.</param>
     /// <param name="defaultValue">Value to return if attributeName was not found.</param>
     /// <returns>Value obtained from the node</returns>
     /// <remarks>
     /// Note: if nodeName- or attributeName were found multiple times,
     /// the last result of this is returned.</remarks>
     public static int GetAttributeValueInt(string nodeName, string attributeName, int defaultValue)
     {
       int foundValueInt = defaultValue;
       string strFoundValue = GetAttributeValueString(nodeName, attributeName, string.Empty);
       // An empty string marks "not found", so an empty value attribute also gives defaultValue.
       if (strFoundValue != string.Empty)
       {
         bool success = int.TryParse(strFoundValue, out foundValueInt);
         // TryParse sets its output to 0 on failure, so the default has to be put back.
         if (!success) foundValueInt = defaultValue;
       }
       return foundValueInt;
     }
 
     /// <summary>
     /// Get the value of a specific attribute of a specific node.
     /// </summary>
     /// <param name="nodeName">Name of the node.</param>
     /// <param name="attributeName">Name of the attribute to look for.</param>
     /// <param name="defaultValue">Value to return if attributeName was not found.</param>
     /// <returns>Value obtained from the node</returns>
     /// <remarks>
     /// Note: if nodeName- or attributeName were found multiple times,
     /// the last result of this is returned.</remarks>
     public static string GetAttributeValueString(string nodeName, string attributeName, string defaultValue)
     {
       string foundValue = defaultValue;
       try
       {
         // A relative name resolves against the current working directory.
         FileInfo fiAgSettingsFile = new FileInfo(fileName);
         if (!fiAgSettingsFile.Exists)
         {
           // This overwrites the static fileName, so once the working-folder copy has been missed,
           // every later call in the process reads only the startup-folder path.
           fileName = fullFileName;
           fiAgSettingsFile = new FileInfo(fileName);
         }
         if (fiAgSettingsFile.Exists)
         {
           XmlDocument loadingDoc = new XmlDocument();
           // With no resolver, the document cannot pull in external DTDs or entities while
           // loading.
           loadingDoc.XmlResolver = null;
           loadingDoc.Load(fileName);
           XmlNode node = loadingDoc.SelectSingleNode("Root");
           if (node != null)
           {
             XmlNode nodeTest = node.SelectSingleNode(nodeName);
             if (nodeTest != null)
             {
               // attributeName is used as a child element name, and the result comes from that
               // element's "value" attribute. For example, Root/nodeName/attributeName with
               // value="42" returns "42" (or 42 from GetAttributeValueInt).
               XmlNode nodeTestFirstBusSocket8Clears = nodeTest.SelectSingleNode(attributeName);
               if (nodeTestFirstBusSocket8Clears != null)
               {
                 var attributes = nodeTestFirstBusSocket8Clears.Attributes;
                 foreach (XmlAttribute att in attributes)
                 {
                   // Names are compared in lower case, so "Value" and "VALUE" also match. If
                   // several match, the last one wins.
                   string nameL = att.Name.ToLower();
                   switch (nameL)
                   {
                     case "value":
                       foundValue = att.Value;
                       break;
                   }
                 }
               }
             }
           }
         }
       }
       catch (Exception)
       {
       }
       return foundValue;
     }
     #endregion
   }
 }
