using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// This class provides support for the AgDebug in reading variables for debugging assistance
  /// </summary>
  public class AgDebugSettings
  {

    /// <summary>
    /// This static method gets an AgDebug integer attribute value.  Returns the defaultValue if there is no file or unsuccessful parse operation.
    /// </summary>    
    /// <param name="nodeName">The XML node that contains the value</param>
    /// <param name="attributeName">The name of the attribute that contains the value</param>
    /// <param name="defaultValue">The default value</param>
    public static int GetAttributeValueInt(string nodeName, string attributeName, int defaultValue)
    {
      // Returns the default when the value is missing, empty or not an integer. TryParse writes 0
      // on failure, so the default is restored.
      int retVal = defaultValue;
      
      // An empty default makes an absent value and an empty value look the same.
      string val = GetAttributeValueString(nodeName, attributeName, string.Empty);
      if (val != string.Empty)
      {
        bool success = int.TryParse(val, out retVal);
        if (!success)
        {
          retVal = defaultValue;
        }
      }

      return retVal;
    }


    /// <summary>
    /// Reads the "value" attribute, matched case-insensitively, of Root/nodeName/attributeName.
    /// attributeName is selected as a child element, e.g. &lt;Root&gt;&lt;N&gt;&lt;A
    /// value="5"/&gt;&lt;/N&gt;&lt;/Root&gt;.
    /// </summary>
    public static string GetAttributeValueString(string nodeName, string attributeName, string defaultValue)
    {
      string retVal = defaultValue;

      try
      {
        FileInfo fi = new FileInfo(fileName);

        if (!fi.Exists)
        {
          // Try the qualified filename instead
          fileName = fullFileName;
          fi = new FileInfo(fileName);
        }

        if (fi.Exists)
        {


          XmlDocument doc = new XmlDocument();
          // With no resolver, external DTDs and entities are not fetched while loading.
          doc.XmlResolver = null;
          doc.Load(fileName);

          XmlNode rootNode = doc.SelectSingleNode("Root");
          if (rootNode != null)
          {

            XmlNode node = rootNode.SelectSingleNode(nodeName);
            if (node != null)
            {


              XmlNode attributeNode = node.SelectSingleNode(attributeName);
              if (attributeNode != null)
              {
                XmlAttributeCollection attributeCol = attributeNode.Attributes;
                foreach (XmlAttribute attribute in attributeCol)
                {
                  string str = attribute.Name.ToLower();
                  switch (str)
                  {
                    case "value":
                      retVal = attribute.Value;
                      break;

                  }

                }

              }
            }
          }


        }
      }
      catch (System.Exception)
      {
        // reading debug file is optional, so we just discard any exceptions that occur here
      }

      return retVal;

    }
    private static string fileName = @"_AgDebugSettings.xml";
    private static string basePath = System.Windows.Forms.Application.StartupPath;
    /// <summary>
    /// Static fields initialize in textual order, so fileName and basePath are set before this line
    /// combines them.
    /// </summary>
    private static string fullFileName = Path.Combine(basePath, fileName);    
  }
}
