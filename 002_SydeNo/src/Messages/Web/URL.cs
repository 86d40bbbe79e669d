/*
 * Offers string helpers for crawling pages. They check that text looks like a link, cut a link
 * down to its host or folder, and pull links out of a line of HTML, resolving relative ones.
 * Others read a file extension, resolve a host to an IP address, take the domain from an e-mail
 * address and build a search link. Links are handled as plain strings split on slashes and quotes,
 * not parsed as Uri objects, and both extractors end a link at the next single or double quote
 * found by GetEndOfURL.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

using System.Net;
using System.Net.Cache;


namespace SydeNo.Messages.Web
{
    public class URL
    {
        public static bool IsValidURL(string url)
        {
            if (url.IndexOf("<") >= 0)
                return false;


            if (url.IndexOf(">") >= 0)
                return false;

            if (url.IndexOf("\t") >= 0)
                return false;

            // The pattern is not anchored, so the text only needs to contain an http or https link
            // somewhere to pass.
            return Regex.IsMatch(url, @"(http|https)://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?");

        }

        public static string GetBaseURL(string theURL)
        {
            if (theURL == "")
                return "";

            // Empty input and the bare fragments href and href= give an empty string, and mailto
            // links are returned unchanged.
            if (theURL == "href")
                return "";

            if (theURL == "href=")
                return "";

            if (theURL.ToLower().StartsWith(@"mailto:"))
                return theURL;

            string[] tmp = theURL.ToLower().Split(@"/".ToCharArray());

            // With one slash the whole string comes back lowercased. With no slash the loop fails
            // on the second piece, the error is logged, and the lowercased string is returned.
            if (tmp.Length == 2)
                return theURL.ToLower();

            string result = "";
            try
            {
                for (int i = 0; i <= 2; i++)
                {
                    result += (result == "" ? "" : @"/") + tmp[i];
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex, theURL);
            }
            return result;
        }

        public static string GetPathOnly(string url)
        {
            int startPos = GetLastForwardSlash(url);
            return url.Substring(0, startPos);
        }

        private static int GetLastForwardSlash(string url)
        {
            string[] tmp = url.Split(@"/".ToCharArray());

            if (tmp.Length == 3)
                return url.Length;

            int intPos = 0;
            for (int i = 0; i < (tmp.Length - 1); i++)
            {
                // Adds each piece but the last plus one for its slash, landing just after the
                // final slash.
                intPos += tmp[i].Length + 1;
            }
            return intPos;
        }




        public static List<string> GetURLsByhttp(string oneline)
        {
            List<string> thelist = new List<string>();

            if (oneline == null)
                return thelist;

            if (oneline.ToLower().IndexOf("http://") < 0)
                return thelist;


            int urlStartPos = -1;
            while (true)
            {
                urlStartPos = oneline.ToLower().IndexOf("http://");
                if (urlStartPos < 0)
                {
                    break;
                }
                try
                {
                    oneline = oneline.Substring(urlStartPos);
                    urlStartPos = GetEndOfURL(oneline);
                    string url = "";
                    if (urlStartPos >= 0)
                    {
                        url = oneline.Substring(0, urlStartPos);
                        // The remainder starts at that quote, so the next search begins past this
                        // link.
                        oneline = oneline.Substring(urlStartPos);
                    }
                    else
                    {
                        url = oneline;
                        oneline = "";
                    }
                    thelist.Add(url);
                }
                catch (Exception ex)
                {
                    Log.Add(ex);
                }
            }

            return thelist;

        }

        static int GetEndOfURL(string oneline)
        {
            // Returns whichever quote character comes first, or -1 when neither occurs.
            int i1 = oneline.IndexOf("\"");
            int i2 = oneline.IndexOf("'");
            if (i2 < 0)
                return i1;

            if (i1 < 0)
                return i2;

            if (i2 < i1)
                return i2;

            return i1;
        }


        public static List<string> GetURLsByhref(string oneline, string theCurrentPath)
        {
            List<string> thelist = new List<string>();

            // The attribute must follow a space, so an href at the very start of the line or after
            // a tab is not found.
            if (oneline.ToLower().IndexOf(" href") < 0)
                return thelist;

            int urlStartPos = -1;
            while (true)
            {
                urlStartPos = oneline.ToLower().IndexOf(" href");
                if (urlStartPos < 0)
                {
                    break;
                }
                try
                {
                    int startPosInOriginalString = 0;

                    // from " href"..."..."
                    oneline = oneline.Substring(urlStartPos);
                    // The first quote after href opens the value and the next quote closes it.
                    // Example: from href="page.html"> the value page.html is taken, then the
                    // current path is put in front.
                    urlStartPos = GetEndOfURL(oneline);
                    startPosInOriginalString = urlStartPos;

                    string url = "";

                    // from "..."..."
                    if (urlStartPos >= 0)
                    {
                        url = oneline.Substring(urlStartPos + 1);
                        urlStartPos = GetEndOfURL(url);

                        // from "..."
                        if (urlStartPos >= 0)
                        {
                            // startPosInOriginalString adds the opening quote's offset to the
                            // value's length, so the consumed part is cut off the line before the
                            // next search.
                            startPosInOriginalString += urlStartPos;
                            url = url.Substring(0, urlStartPos);
                        }
                        else
                        {
                            startPosInOriginalString += url.Length;
                        }
                        // got it
                        oneline = oneline.Substring(startPosInOriginalString);


                        // target a relative path.. add current path to it
                        if (IsRelativePath(url))
                            url = AddCurrentPath(theCurrentPath, url);

                    }
                    else
                    {
                        // With no quote after href, the rest of the line is taken as the link and
                        // scanning stops.
                        url = oneline;
                        oneline = "";
                    }

                    thelist.Add(url);
                }
                catch (Exception ex)
                {
                    Log.Add(ex);
                }
            }

            return thelist;
        }

        static bool IsRelativePath(string oneurl)
        {
            // The prefix tests are case-sensitive; anything else, including fragments and other
            // schemes, counts as relative.
            if (oneurl.StartsWith("http://"))
                return false;

            if (oneurl.StartsWith("https://"))
                return false;

            if (oneurl.StartsWith("mailto:"))
                return false;

            return true;
        }

        static string AddCurrentPath(string theCurrentPath, string oneurl)
        {
            string currentpath = theCurrentPath;
            // Joins with a single slash: "a/" with "b" and "a" with "b" both give "a/b". A link
            // starting with a slash is added to the host root: "http://h/a/" with "/b" gives
            // "http://h/b".
            if (currentpath.EndsWith("/") && oneurl.StartsWith("/"))
            {
                oneurl = GetBaseURL(currentpath) + oneurl;
            }
            else
            {
                if (!(currentpath.EndsWith("/")) && !(oneurl.StartsWith("/")))
                    oneurl = currentpath + "/" + oneurl;
                else
                    oneurl = currentpath + oneurl;
            }
            return oneurl;
        }

        public static string GetExtension(string url)
        {
            try
            {
                // The query string is dropped first, so a link ending in file.PDF?x=1 gives
                // ".pdf".
                if (url.IndexOf("?") >= 0)
                    url = url.Substring(0, url.IndexOf("?"));

                string extension = Path.GetExtension(url);
                // An extension with characters not allowed in file names gives "", and so does any
                // exception. A link that ends at its host name yields the host's last
                // dot-separated label.
                if (extension.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    return "";
                return extension.ToLower();
            }
            catch
            {
                return "";
            }
        }

        public static string GetIPAddressBy(string theDomainName)
        {
            try
            {
                System.Net.IPHostEntry hostent = System.Net.Dns.GetHostByName(theDomainName);
                System.Net.IPAddress[] ips = hostent.AddressList;

                // Only the first resolved address is returned; a failed lookup or an empty address
                // list is logged and gives "".
                return ips[0].ToString();
            }
            catch (Exception ex)
            {
                Log.Add(ex);
            }

            return "";
        }

        public static string GetDomainNameBy(string theEmailAddress)
        {
            try
            {
                if (!(SydeNo.Mailing.EmailAddress.IsValid(theEmailAddress)))
                    return "";

                // The domain is the text after the first @; anything that fails IsValid gives "".
                string[] tmp = theEmailAddress.Split(@"@".ToCharArray());
                return tmp[1];
            }
            catch
            {
                return "";
            }
        }

        //theGoogleBase = "http://www.google.com/"
        public static string GenerateGoogleBy(string theGoogleBase, string language, string theKeyWords)
        {
            // Repeated spaces produce empty pieces, which are skipped; each word is URL-encoded,
            // so "&" gives "%26". Example: keywords "  red  shoes" with language en give the base
            // followed by search?q=red+shoes&hl=en.
            string[] tmp = theKeyWords.Split(@" ".ToCharArray());
            string transformed = "";
            foreach (string thestr in tmp)
            {
                if (thestr == "")
                    continue;

                transformed += (transformed == "" ? "" : "+") + Uri.EscapeDataString(thestr);
            }

            return theGoogleBase + @"search?q=" + transformed + "&hl=" + language;
        }
    }

}
