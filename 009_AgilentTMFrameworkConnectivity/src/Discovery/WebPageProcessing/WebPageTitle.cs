using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Web;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity.Discovery.WebPageProcessing
{
    /// <summary>
    /// Fetches a page and returns its title, following 302 responses, meta refresh and
    /// window.location script redirects. Any failure gives an empty string, never null.
    /// </summary>
    public class WebPageTitle
    {
        #region Private variables

        /// <summary>
        /// In milliseconds, as HttpWebRequest.Timeout expects; 10000 is 10 seconds.
        /// </summary>
        int m_timeout = 10000;
        bool m_allowRedirects = true;
        private readonly List<string> m_redirectingUrls = new List<string>();

        protected delegate string RedirectToRelativePathDelegate(string originalUrl, string redirectUrl);
        /// <summary>
        /// Replaceable redirect handler. When it is null, OnRedirect returns an empty string, so no
        /// redirect is followed.
        /// </summary>
        protected RedirectToRelativePathDelegate m_redirectDelegate;

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public WebPageTitle()
        {
            this.m_redirectDelegate = new RedirectToRelativePathDelegate(this.DefaultRedirectToRelativePath);
        }

        /// <summary>
        /// Gets and sets the timeout value for getting a web page.
        /// </summary>
        public int Timeout
        {
            get
            {
                return this.m_timeout;
            }
            set
            {
                this.m_timeout = value;
            }
        }

        /// <summary>
        /// Gets and sets whether or not to allow url redirects.
        /// </summary>
        public bool AllowRedirects
        {
            get
            {
                return this.m_allowRedirects;
            }
            set
            {
                this.m_allowRedirects = value;
            }
        }

        /// <summary>
        /// This method is used to get the title of a web page specified by the url.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetTitle(string url, bool allowRedirect)
        {
            // This stores the setting on the instance, so later GetTitle(url) calls keep using it.
            this.AllowRedirects = allowRedirect;
            return this.GetTitle(url);
        }

        /// <summary>
        /// Obtain the title of a web page.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetTitle(string url)
        {
            if ((null == url) || (url.Length == 0))
            {
                return string.Empty;
            }

            string realUrl = this.FormProperUrl(url);
            if (realUrl.Length == 0)
            {
                return string.Empty;
            }

            StreamReader sr = null;
            HttpWebRequest webRequest = null;
            HttpWebResponse httpWebResponse = null;
            string responseText = string.Empty;

            try
            {
                webRequest = (HttpWebRequest)WebRequest.Create(realUrl);
                webRequest.Timeout = this.m_timeout;
                webRequest.AllowAutoRedirect = true;
                // The request follows up to 4 redirects itself. More than that raises a
                // WebException, which yields an empty string.
                webRequest.MaximumAutomaticRedirections = 4;
                // The cache is bypassed, so each call reaches the device itself.
                webRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                httpWebResponse = (HttpWebResponse)webRequest.GetResponse();
                switch (httpWebResponse.StatusCode)
                {
                    case HttpStatusCode.OK:
                        sr = new StreamReader(httpWebResponse.GetResponseStream());
                        responseText = sr.ReadToEnd();
                        break;
                    case HttpStatusCode.Found:
                        string location = httpWebResponse.Headers.Get("Location");
                        if ((null == location) || (location.Length == 0))
                        {
                            responseText = string.Empty;
                        }
                        if (location == url)
                        {
                            responseText = string.Empty;
                        }
                        // A null or empty Location falls into GetTitle's first check and returns
                        // an empty string.
                        return this.GetTitle(location);
                    default:
                        responseText = string.Empty;
                        break;
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }
                return string.Empty;
            }
            catch (InvalidOperationException)
            {
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                // This runs on every exit, including the catch returns and the 302 recursion, so
                // the reader and response are always closed.
                if (sr != null)
                {
                    sr.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }

                if (webRequest != null)
                {
                    webRequest = null;
                }
            }

            // The title is parsed after the response is closed. realUrl is the base for any
            // relative redirect.
            return this.ProcessTitleOrRedirect(realUrl, responseText);
        }

        private string DefaultRedirectToRelativePath(string originalUrl, string redirectUrl)
        {
            string relativePathUrl = WebPageTitle.BuildNewRelativePath(originalUrl, redirectUrl);
            return this.GetTitle(relativePathUrl);
        }

        /// <summary>
        /// Handle a web redirect.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string OnRedirect(string originalUrl, string redirectUrl)
        {
            if (this.m_redirectDelegate == null)
            {
                return string.Empty;
            }
            if (this.m_redirectingUrls.Contains(originalUrl))
            {
                return string.Empty;
            }
            this.m_redirectingUrls.Add(originalUrl);
            try
            {
                return this.m_redirectDelegate(originalUrl, redirectUrl);
            }
            finally
            {
                this.m_redirectingUrls.Remove(originalUrl);
            }
        }

        /// <summary>
        /// This method is used to process either a web redirect or a web page that is returned from a request for a web page.
        /// </summary>
        /// <param name="realUrl">The original url requested.</param>
        /// <param name="responseText">The text of the web page returned from the request.</param>
        /// <returns>The title of the web page at the redirected url location or the title of the web page.</returns>
        protected string ProcessTitleOrRedirect(string realUrl, string responseText)
        {
            // Non-OK statuses leave responseText empty, so they end here.
            if (responseText.Length == 0)
            {
                return string.Empty;
            }

            // A page without a literal <head>...</head> block gives an empty head and therefore an
            // empty title. ExtractTitle calls GetHead again; the tags are already stripped, so
            // that call finds nothing and the whole head is searched.
            string head = GetHead(responseText);
            string title = this.ExtractTitle(head);
            title = HttpUtility.HtmlDecode(title);
            string remote;

            // A meta refresh is followed even when AllowRedirects is false.
            if (IsHttpEquivRefresh(head))
            {
                remote = GetRefreshUrl(head);
                if (remote.Length == 0)
                {
                    return title;
                }
                return this.OnRedirect(realUrl, remote);
            }

            if (!this.m_allowRedirects)
            {
                return title;
            }
            // A title of more than 12 characters counts as real. A 12-character title is still
            // checked for a script redirect; a 13-character one is not.
            if (title.Length > 12)
            {
                return title;
            }
            // Frameset pages keep their own title instead of following script.
            if (this.ContainsFrameset(responseText))
            {
                return title;
            }

            string expression = WindowLocationExpression(responseText);
            if (expression.Length == 0)
            {
                return title;
            }

            string[] parsed = QuotedStrings(expression);
            if ((null == parsed) || (parsed.Length == 0))
            {
                return title;
            }

            // When the expression joins several quoted parts, the last one is used. For '"a" +
            // "b/c.htm"' this is "b/c.htm".
            string lastToken = parsed[parsed.Length - 1];
            if (lastToken.Length == 0)
            {
                return title;
            }

            return this.OnRedirect(realUrl, lastToken);
        }

        /// <summary>
        /// Build a new relative path
        /// </summary>
        /// <param name="originalUrl">The base url</param>
        /// <param name="relativePath">The relative path to be added to the base url</param>
        /// <returns></returns>
        protected static string BuildNewRelativePath(string originalUrl, string relativePath)
        {
            if (relativePath.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
            {
                return relativePath;
            }

            Uri baseUri;
            Uri combinedUri;
            if (Uri.TryCreate(originalUrl, UriKind.Absolute, out baseUri) && Uri.TryCreate(baseUri, relativePath, out combinedUri))
            {
                return combinedUri.AbsoluteUri;
            }

            StringBuilder sb = new StringBuilder(originalUrl);
            if (!relativePath.StartsWith("/"))
            {
                sb.Append("/");
            }
            sb.Append(relativePath);
            string newRelativePath = sb.ToString();
            return newRelativePath;
        }

        /// <summary>
        /// Form a proper url.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string FormProperUrl(string url)
        {
            string tempUrl = string.Empty;
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            if (!url.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
            {
                tempUrl = "http://" + url;
            }
            else
            {
                tempUrl = url;
            }

            Uri properUri = null;
            try
            {
                properUri = new Uri(tempUrl, UriKind.Absolute);
                tempUrl = properUri.AbsoluteUri;
            }
            catch (UriFormatException)
            {
                //VXI11 connections can contain a "/" to specify port so this expception should be caught and ignored.
                tempUrl = string.Empty;
            }
            return tempUrl;
        }

        /// <summary>
        /// Extracts title from the head of a web page
        /// </summary>
        /// <param name="html">web page</param>
        /// <returns>title, or empty string if no title found</returns>
        private string ExtractTitle(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            string head = GetHead(html);
            if ((null == head) || (head.Length == 0))
            {
                // No head found, so use the entire html.
                head = html;
            }

            string title = GetTitleElement(head);
            title = this.RemoveHtml(title);
            return RemoveNewLines(title);
        }

        /// <summary>
        /// This method removes the HTML out of the give text.
        /// </summary>
        /// <param name="content">The text to remove the html from.</param>
        /// <returns>The text without the html.</returns>
        private string RemoveHtml(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }
            string s = RemoveHtmlMarkup(content);
            return s;
        }

        /// <summary>
        /// This unctions removes the specified html.
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private string RemoveHtmlMarkup(string html)
        {
            // Every occurrence of each matched tag text is removed, not just the match position.
            Regex regex = new Regex("<([^>]+)>", RegexOptions.IgnoreCase);
            Match m = regex.Match(html);
            if (!m.Success)
            {
                return html;
            }
            while (m.Success)
            {
                string value = m.Captures[0].Value;
                html = html.Replace(value, string.Empty);
                m = m.NextMatch();
            }
            return html.Trim();
        }

        /// <summary>
        /// Check if string contains a frameset.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool ContainsFrameset(string text)
        {
            Regex regex = new Regex("<\\s*frameset", RegexOptions.IgnoreCase);
            Match m = regex.Match(text);
            return m.Success;
        }

        /// <summary>
        /// Retrieve the window.location expression from the string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string WindowLocationExpression(string text)
        {
            // [\s\S]*? is lazy, so the capture stops at the first ';' or '}' after the assignment. The
            // last group is the expression, because group 1 is the optional ".href".
            Regex regex = new Regex("window\\.location(\\.href){0,1}\\s*=\\s*(\\S[\\s\\S]*?)[;\\}]", RegexOptions.IgnoreCase);
            Match m = regex.Match(text);

            if (m.Success)
            {
                string result = m.Groups[m.Groups.Count - 1].Value;
                return result;
            }

            // This is the fallback for an assignment with no later ';' or '}'; it takes everything
            // to the end of the text.
            regex = new Regex("window\\.location(\\.href){0,1}\\s*=\\s*(\\S[\\s\\S]*)$", RegexOptions.IgnoreCase);
            m = regex.Match(text);
            if (m.Success)
            {
                string result = m.Groups[m.Groups.Count - 1].Value;
                return result;
            }
            return string.Empty;
        }

        #region Static methods

        /// <summary>
        /// Retrieves head element from a web page.
        /// </summary>
        /// <param name="content">web page.</param>
        /// <returns>head element of the web page.</returns>
        private static string GetHead(string content)
        {
            // Only a bare "<head>" tag matches, and the match runs to the last "</head>". The
            // removals drop "<head>" (6 characters) and "</head>" (7 characters).
            Regex regex = new Regex("<head>([\\s\\S]+)</head>", RegexOptions.IgnoreCase);
            Match match = regex.Match(content);
            if (!match.Success)
            {
                return string.Empty;
            }
            string head = match.Groups[0].Value;
            head = head.Remove(0, 6);
            head = head.Remove(head.Length - 7, 7);
            return head.Trim();
        }

        /// <summary>
        /// Retrieves title element from a web page header.
        /// </summary>
        /// <param name="head">head element</param>
        /// <returns>title</returns>
        private static string GetTitleElement(string head)
        {
            // The title element must hold at least one character. Text is cut after the first '>'
            // and before the last '<', so "<title id=x>Home</title>" gives "Home".
            Regex regex = new Regex(@"<title[\s\S]*>([\s\S]+)</title>", RegexOptions.IgnoreCase);
            Match match = regex.Match(head);
            if (!match.Success)
            {
                return string.Empty;
            }
            string title = match.Groups[0].Value;
            int firstMark = title.IndexOf(">") + 1;
            title = title.Remove(0, firstMark);
            int lastMark = title.LastIndexOf("<");
            int length = title.Length - lastMark;
            title = title.Remove(lastMark, length);
            return title.Trim();
        }

        /// <summary>
        /// Retrieve the refresh url from the head section in the html
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        private static string GetRefreshUrl(string head)
        {
            if (!IsHttpEquivRefresh(head))
            {
                return string.Empty;
            }
            // The URL may contain only word characters and . - ? / =. It must end in a quote or
            // '>'. Dropping the 4-character "URL=" prefix and the terminator turns
            // 'URL=/index.htm">' into "/index.htm".
            Regex regex = new Regex("URL=([\\w\\.\\-?/=]+)[\">]", RegexOptions.IgnoreCase);
            Match match = regex.Match(head);
            if (!match.Success)
            {
                return string.Empty;
            }
            string refreshUrl = match.Groups[0].Value;
            refreshUrl = refreshUrl.Remove(0, 4);
            refreshUrl = refreshUrl.Replace("\"", string.Empty);
            refreshUrl = refreshUrl.Replace(">", string.Empty);
            return refreshUrl.Trim();
        }

        /// <summary>
        /// Use to determine if head section contains a URL refresh.  Indicates a possible redirect.
        /// </summary>
        /// <param name="head"></param>
        /// <returns></returns>
        private static bool IsHttpEquivRefresh(string head)
        {
            if (string.IsNullOrEmpty(head))
            {
                return false;
            }
            // The double quotes around refresh are optional on either side.
            Regex regex = new Regex("http-equiv=\"{0,1}refresh\"{0,1}", RegexOptions.IgnoreCase);
            Match match = regex.Match(head);
            return match.Success;
        }

        /// <summary>
        /// Remove new line and carriage returns from the given string.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private static string RemoveNewLines(string content)
        {
            content = content.Replace("\n", "");
            content = content.Replace("\r", "");
            return content.Trim();
        }

        /// <summary>
        /// Retrieves all the quoted string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string[] QuotedStrings(string text)
        {
            // Double-quoted tokens win. Single quotes are tried only when there are none. Tokens
            // may hold only word characters, '.' and '/'.
            Regex regex = new Regex("\"([\\w\\./]+)\"");
            Match match = regex.Match(text);
            if (match.Success)
            {
                string[] result = RegexCapturesToArray(match);
                return result;
            }
            regex = new Regex("'([\\w\\./]+)'");
            match = regex.Match(text);
            if (match.Success)
            {
                string[] result = RegexCapturesToArray(match);
                return result;
            }

            return new string[0];
        }

        /// <summary>
        /// Converts regex captures into a string array, taking the last group of each match.
        /// </summary>
        /// <param name="match"></param>
        /// <returns></returns>
        private static string[] RegexCapturesToArray(Match match)
        {
            Match m = match;
            List<string> capturesList = new List<string>();
            while (m.Success)
            {
                // The last group is the text inside the quotes, without the quotes.
                capturesList.Add(m.Groups[m.Groups.Count - 1].Value);
                m = m.NextMatch();
            }
            string[] result = capturesList.ToArray();
            return result;
        }

        #endregion
    }
}
