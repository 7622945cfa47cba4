/*
 * Downloads a URL's body, evaluates it as JSON through the JScript engine, and turns each entry of
 * its "result" array into a ResultKeyValue built from the entry's first two elements plus the
 * matching "magic" entry's data. Results and failures go out through three events backed by
 * private delegate fields. The asynchronous path parses only if a RequestJsonCompleteEvents
 * subscriber exists when the download completes. A separate path loads a page in a WinForms
 * WebBrowser and hands its HtmlDocument to subscribers. Exceptions in the request methods and
 * completion handlers are routed to RequestErrorEvents instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.Web;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;

namespace WinKeyWord.DataLib
{
    public class Request
    {

        public delegate void RequestJsonComplete(IList<ResultKeyValue> result, Exception error);
        public delegate void RequestHtmlDocumentComplete(HtmlDocument document);
        public delegate void RequestError(Exception error);
        private RequestJsonComplete jsonCompleteHandler;
        private RequestHtmlDocumentComplete documentCompleteHandler;
        private RequestError errorHandler;
        /// <summary>
        /// One WebClient serves every RequestJson call, and its completion handler is attached once
        /// in the constructor.
        /// </summary>
        private WebClient web;

        public event RequestJsonComplete RequestJsonCompleteEvents
        {
            add { this.jsonCompleteHandler += value; }
            remove { this.jsonCompleteHandler -= value; }
        }

        public event RequestHtmlDocumentComplete RequestHtmlDocumentCompleteEvents
        {
            add { this.documentCompleteHandler += value; }
            remove { this.documentCompleteHandler -= value; }
        }

        public event RequestError RequestErrorEvents
        {
            add { this.errorHandler += value; }
            remove { this.errorHandler -= value; }
        }

        public Request()
        {
            this.web = new WebClient();
            this.web.DownloadStringCompleted += web_DownloadStringCompleted;
        }

        public void RequestJson(string url)
        {
            try
            {
                this.web.Encoding = Encoding.UTF8;
                // Returns before the download finishes, and the list arrives through
                // web_DownloadStringCompleted. A malformed URL, or a call made while a previous
                // download is still running, throws here and goes to the error event.
                this.web.DownloadStringAsync(new Uri(url));
            }
            catch (Exception ex)
            {
                if (this.errorHandler != null) this.errorHandler(ex);
            }
        }

        void web_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                Object result = null;
                if (this.jsonCompleteHandler != null)
                {
                    // Passing true wraps the body in double quotes and escapes it, so the built
                    // script hands it to JSON.parse as a string literal instead of running it as
                    // code.
                    string json = HttpUtility.JavaScriptStringEncode(e.Result, true);
                    // Every evaluation creates a new engine and parses the whole body again.
                    result = Eval.JScriptEvaluate("JSON.parse(" + json + ")['result']", VsaEngine.CreateEngine());
                    var array = result as ArrayObject;
                    // If "result" is not an array, array is null, and the exception from reading
                    // length goes to the error event.
                    var length = System.Convert.ToInt32(array.length);
                    List<ResultKeyValue> list = new List<ResultKeyValue>();
                    var i = 0;
                    while (i < length)
                    {
                        // For index 2 the script reads magic[2].data. A missing magic array or
                        // entry throws inside the engine and is swallowed, so magicData stays null
                        // and magicData + "" gives an empty string.
                        object magicData = null;

                        try
                        {
                            magicData = Eval.JScriptEvaluate("JSON.parse(" + json + ")['magic'][" + i + "].data", VsaEngine.CreateEngine());
                        }
                        catch (Exception)
                        {

                        }

                        // Each result entry must be an array of at least two elements: element 0
                        // is the key and element 1 the value.
                        list.Add(new ResultKeyValue(
                            ((ArrayObject)array[i])[0].ToString(),
                            ((ArrayObject)array[i])[1].ToString(),
                            magicData + ""));
                        ++i;
                    }
                    // If the download failed, reading e.Result above already threw, so that
                    // failure reaches the error event instead.
                    this.jsonCompleteHandler(list, e.Error);
                }
            }
            catch (Exception ex)
            {
                if (this.errorHandler != null) this.errorHandler(ex);
            }
        }

        /// <summary>
        /// Blocks until the download and parse finish, using its own WebClient, and returns null
        /// after reporting any failure.
        /// </summary>
        public List<ResultKeyValue> RequestJsonSync(string url)
        {
            try
            {
                WebClient web = new WebClient();
                web.Encoding = Encoding.UTF8;
                string json = HttpUtility.JavaScriptStringEncode(web.DownloadString(url), true);

                Object o = Eval.JScriptEvaluate("JSON.parse(" + json + ")['result']", VsaEngine.CreateEngine());
                var array = o as ArrayObject;
                var length = System.Convert.ToInt32(array.length);
                List<ResultKeyValue> list = new List<ResultKeyValue>();
                var i = 0;
                while (i < length)
                {
                    object magicData = null;
                    
                    try
                    {
                        // Reads the entry first, so .data is read only when the entry is not null.
                        magicData = Eval.JScriptEvaluate("JSON.parse(" + json + ")['magic'][" + i + "]", VsaEngine.CreateEngine());

                        if (magicData != null)
                            magicData = Eval.JScriptEvaluate("JSON.parse(" + json + ")['magic'][" + i + "].data", VsaEngine.CreateEngine());
                    }
                    catch (Exception)
                    { 
                    
                    }
                   

                    list.Add(new ResultKeyValue(
                        ((ArrayObject)array[i])[0].ToString().Replace("<b>", " ").Replace("</b>", ""),
                        ((ArrayObject)array[i])[1].ToString(),
                        magicData + ""));
                    ++i;
                }
                web.Dispose();
                return list;
            }
            catch (Exception ex)
            {
                if (this.errorHandler != null) this.errorHandler(ex);
                return null;
            }
        }

        public void RequestDocument(string url)
        {
            try
            {
                // Each call creates its own browser, which is disposed in
                // browser_DocumentCompleted. WebBrowser requires an STA thread.
                WebBrowser browser = new WebBrowser();
                browser.DocumentCompleted += browser_DocumentCompleted;
                browser.Navigate(url);
            }
            catch (Exception ex)
            {
                if (this.errorHandler != null) this.errorHandler(ex);
            }
        }

        void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                WebBrowser sd = sender as WebBrowser;
                // The handler is called only when there is a subscriber and a loaded document, and
                // the browser is disposed in either case.
                if (this.documentCompleteHandler != null && sd.Document != null)
                {
                    this.documentCompleteHandler(sd.Document);
                }
                sd.Dispose();
            }
            catch (Exception ex)
            {
                if (this.errorHandler != null) this.errorHandler(ex);
            }
        }
    }
}
