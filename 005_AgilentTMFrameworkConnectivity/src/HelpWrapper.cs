using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{   
  /// <summary>
  /// This class wraps direct calls to the Help APIs.
  /// </summary>
  public sealed class HelpWrapper
  {                        
    /// <summary>
    /// This member holds the default help file path.
    /// </summary>
    private string m_helpFilePath;


    /// <summary>
    /// This member, when true, forces this class to always return ok.
    /// </summary>
    private bool m_helpSystemDisable;
                          

    /// <summary>
    /// This constructor initializes this class to the default help file path.
    /// </summary>
    public HelpWrapper()
    {
      // A missing config value becomes an empty path. File.Exists then fails, so ShowHelp displays
      // the unavailable warning.
      HelpFilePath = GetApplicationDefaultHelpFilePath();
    }        


    /// <summary>
    /// This constructor initializes this class to a specific help file path.
    /// </summary>
    public HelpWrapper(string helpFilePath)
    {
      HelpFilePath = helpFilePath;
    }


    /// <summary>
    /// This property is used to set/get the default help file path.
    /// </summary>
    public string HelpFilePath
    {
      get
      {
        return m_helpFilePath;
      }
      
      set
      {
        // If the value starts with dot backslash then replace
        // the dot with the startup directory. This is useful to be 
        // able to find files that are relative to the executable.
        if (value.StartsWith(@".\"))
        {
          value.Remove(0, @".\".Length);
          value = Application.StartupPath + "\\" + value;
        }

        m_helpFilePath = value;
      }
    }
    

    /// <summary>
    /// This propery is used to determine if a help file is available.
    /// </summary>
    public bool HelpFileAvailable
    {
      get
      {
        // File.Exists returns false for null, empty or inaccessible paths instead of throwing.
        if (System.IO.File.Exists(this.HelpFilePath))
        {
          return true;
        }
        else
        {
          return false;
        }
      }      
    }


    /// <summary>
    /// This property is used to force the HelpSystem to return ok without 
    /// actually doing anything. This is used by the simulator when regression
    /// tests need to be performed.
    /// </summary>
    public bool HelpSystemDisable
    {
      set
      {
        m_helpSystemDisable = value;
      }
      
      get
      {
        return m_helpSystemDisable;
      }
    }


    /// <summary>
    /// This method displays the help according to the navigator type.
    /// </summary>
    public void ShowHelp(
      Control parent, 
      HelpNavigator navigator, 
      object helplink)
    {
      ShowHelp(parent, HelpFilePath, navigator, helplink);
    }


    /// <summary>
    /// This method displays the help according to the navigator type.
    /// </summary>
    public void ShowHelp(
      Control parent, 
      string helpfile, 
      HelpNavigator navigator,
      object helplink)
    {
      // Disabled mode returns before the file check, so no warning box appears during regression
      // runs.
      if (m_helpSystemDisable)
      {
        return;
      }

      // A missing help file shows a warning box instead of calling the help API.
      if (!System.IO.File.Exists(helpfile))
      {
        ShowHelpUnavailable(parent);
        return;
      }

      // The call to the HTML help system must match the requested 
      // help navigator style.

      switch (navigator)
      {
        case HelpNavigator.AssociateIndex:

          HelpInterop.HH_AKLINK link = new HelpInterop.HH_AKLINK();
          // helplink must be non-null for this and the Find, Index and KeywordIndex branches,
          // because ToString is called on it.
          link.pszKeywords = helplink.ToString();
          HelpInterop.HtmlHelp_AlinkLookup(0, helpfile, ref link);
          break;

        case HelpNavigator.Find:

          HelpInterop.HH_FTS_QUERY query = new HelpInterop.HH_FTS_QUERY();          
          query.pszSearchQuery = helplink.ToString();
          HelpInterop.HtmlHelp_DisplaySearch(0, helpfile, ref query);
          break;

        case HelpNavigator.Index:

          HelpInterop.HtmlHelp_DisplayIndex(0, helpfile, helplink.ToString());
          break;

        case HelpNavigator.KeywordIndex:

          HelpInterop.HH_AKLINK kwLink = new HelpInterop.HH_AKLINK();
          kwLink.pszKeywords = helplink.ToString();
          HelpInterop.HtmlHelp_KeywordLookup(0, helpfile, ref kwLink);
          break;

        case HelpNavigator.TableOfContents:

          HelpInterop.HtmlHelp_DisplayTOC(0, helpfile);
          break;
          
        case HelpNavigator.Topic:

          // helplink is appended to the file, so a null link opens only the file itself.
          HelpInterop.HtmlHelp_DisplayTopic(0, helpfile + helplink);
          break;

        default:

          // Show the table of contents.
          HelpInterop.HtmlHelp_DisplayTOC(0, helpfile);
          break;
      }
    }


    /// <summary>
    /// This method closes any and all help windows associated
    /// with this application.
    /// </summary>
    public void CloseAll()
    {
      if (m_helpSystemDisable)
      {
        return;
      }

      HelpInterop.HtmlHelp_CloseAll();
    }
        

    #region Help Link Encoding and Decoding Methods


    /// <summary>
    /// Encoded links hold the fields in a fixed order, each ended by '\n'. For example, (Topic,
    /// "a.chm", "#x") gives "HelpNavigator=Topic\nHelpFile=a.chm\nHelpLink=#x\n".
    /// </summary>
    private const string HelpNavigatorKeyword = "HelpNavigator=";
    private const string HelpFileKeyword = "HelpFile=";
    private const string HelpLinkKeyword = "HelpLink=";
    private const string HelpFieldTerminator = "\n";


    /// <summary>
    /// This method produces a string that represents the
    /// passed arguments in an encoded help link format.
    /// </summary>
    public string CreateAnEncodedHelpLink(HelpNavigator navigator, 
      string helpfile, string helplink)
    {
      return 
        HelpNavigatorKeyword + navigator.ToString() 
        + HelpFieldTerminator + HelpFileKeyword + helpfile 
        + HelpFieldTerminator + HelpLinkKeyword + helplink 
        + HelpFieldTerminator;
    }


    /// <summary>
    /// Use this method to retrieve the help navigator from
    /// and encoded help link.
    /// </summary>
    public HelpNavigator HelpNavigatorFromEncodedHelpLink(string helpLink)
    {            
      int navigatorIdx = helpLink.IndexOf(HelpNavigatorKeyword);
      int helpFileIdx = helpLink.IndexOf(HelpFileKeyword);

      if ((navigatorIdx >= 0) && (helpFileIdx > navigatorIdx + HelpFileKeyword.Length + 1))
      {
        int startIdx = navigatorIdx + HelpNavigatorKeyword.Length;
        // The value runs up to the terminator before the next keyword. In the example above,
        // startIdx 14 and helpFileIdx 20 give length 5, which is "Topic".
        int length = helpFileIdx - startIdx - 1;
        string navigatorName = helpLink.Substring(startIdx, length);

        // Unknown names, including TableOfContents itself, map to TableOfContents.
        if (navigatorName == HelpNavigator.AssociateIndex.ToString())
        {
          return HelpNavigator.AssociateIndex;
        }
        else if (navigatorName == HelpNavigator.Find.ToString())
        {
          return HelpNavigator.Find;
        }
        else if (navigatorName == HelpNavigator.Index.ToString())
        {
          return HelpNavigator.Index;
        }
        else if (navigatorName == HelpNavigator.KeywordIndex.ToString())
        {
          return HelpNavigator.KeywordIndex;
        }
        else if (navigatorName == HelpNavigator.Topic.ToString())
        {
          return HelpNavigator.Topic;
        }
        else 
        {
          return HelpNavigator.TableOfContents;
        }
      }
      else
      {
        return HelpNavigator.TableOfContents;
      }
    }


    /// <summary>
    /// Use this method to retrieve the help file from
    /// and encoded help link.
    /// </summary>
    public string HelpFileFromEncodedHelpLink(string helpLink)
    {
      int helpFileIdx = helpLink.IndexOf(HelpFileKeyword);
      int helpLinkIdx = helpLink.IndexOf(HelpLinkKeyword);

      // HelpFile= cannot be at index 0, which holds for encoded links because the navigator field
      // comes first.
      if ((helpFileIdx > 0) && (helpLinkIdx > helpFileIdx + HelpFileKeyword.Length + 1))
      {
        int startIdx = helpFileIdx + HelpFileKeyword.Length;
        // In the example, HelpFile= at 20 and HelpLink= at 35 give start 29 and length 5, which is
        // "a.chm".
        int length = helpLinkIdx - startIdx - 1;
        return helpLink.Substring(startIdx, length);
      }
      else
      {
        return string.Empty;
      }
    }


    /// <summary>
    /// Use this method to retrieve the help link from
    /// and encoded help link.
    /// </summary>
    public string HelpLinkFromEncodedHelpLink(string helpLink)
    {
      int startIdx = helpLink.IndexOf(HelpLinkKeyword);
      int length = helpLink.Length;
      if ((startIdx > 0) && (length > startIdx + HelpLinkKeyword.Length + 1))
      {
        startIdx += HelpLinkKeyword.Length;
        // The last field drops only its trailing terminator. In the example, length 47 and start
        // 44 give length 2, which is "#x".
        length -= (startIdx + 1);
        return helpLink.Substring(startIdx, length);
      }
      else
      {
        return string.Empty;
      }
      
    }
    #endregion

    #region Private Methods


    /// <summary>
    /// This method displays the messagebox that indicates that help is
    /// unavailable.
    /// </summary>
    private void ShowHelpUnavailable(Control parent)
    {
      string title = ResMgr.GetString("DialogTitle_ConnectionExpert");
      string message = ResMgr.GetString("DialogMessage_HelpUnavailable");

      MessageBox.Show(
        parent,
        message,
        title,
        MessageBoxButtons.OK,
        MessageBoxIcon.Warning);
    }


    /// <summary>
    /// This method returns the application's configuration setting for the
    /// default help file path.
    /// </summary>
    private string GetApplicationDefaultHelpFilePath()
    {      
      ConfigSettings config = new ConfigSettings();
      string helpFilePath = config.GetValue("ApplicationUtilities.HelpFilePath");

      // If the configuration setting wasn't found, set it to
      // the empty string.
      if (helpFilePath == null)
      {
        helpFilePath = string.Empty;
      }

      // Return the path.
      return helpFilePath;
    }
                     
    #endregion

  }
}
