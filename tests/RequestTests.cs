using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using WinKeyWord.DataLib;
using Xunit;

public class RequestTests
{
    const string Script = "{\"result\":[[\"a\",String(1)]],\"magic\":[{\"data\":\"p\"}]}";
    const string Json = "{\"result\":[[\"<b>key</b> one\",\"12\"],[\"key two\",\"3\"]],\"magic\":[{\"index\":\"1\",\"data\":[[\"x\",\"y\"]]}]}";

    static string Url(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return new Uri(path).AbsoluteUri;
    }

    [Fact]
    public void RequestJsonSyncReturnsEachResult()
    {
        List<ResultKeyValue> list = new Request().RequestJsonSync(Url(Json));

        Assert.Equal(2, list.Count);
        // Json's first item "<b>key</b> one" is expected as " key one". Its magic entry with index
        // "1" gives that item the Property "x,y", the JavaScript text of [["x","y"]]. The second
        // item has no magic entry and gets "".
        Assert.Equal(new[] { " key one", "12", "x,y" }, new[] { list[0].Key, list[0].Value, list[0].Property });
        Assert.Equal(new[] { "key two", "3", "" }, new[] { list[1].Key, list[1].Value, list[1].Property });
    }

    [Fact]
    public void RequestJsonRaisesItsEventAfterRequestJsonSync()
    {
        string url = Url("{\"result\":[[\"<b>a</b>\",\"1\"],[\"b\",\"2\"]],\"magic\":[{\"data\":\"p\"}]}");
        var request = new Request();
        var done = new ManualResetEvent(false);
        IList<ResultKeyValue> result = null;
        request.RequestJsonCompleteEvents += (list, error) => { result = list; done.Set(); };
        request.RequestErrorEvents += error => done.Set();

        // The synchronous call runs first. The asynchronous result is then expected to keep the
        // "<b>a</b>" markup, and "p" from a magic entry without an index goes to the first item.
        request.RequestJsonSync(url);
        request.RequestJson(url);

        Assert.True(done.WaitOne(10000));
        Assert.Equal(new[] { "<b>a</b>", "1", "p" }, new[] { result[0].Key, result[0].Value, result[0].Property });
        Assert.Equal(new[] { "b", "2", "" }, new[] { result[1].Key, result[1].Value, result[1].Property });
    }

    [Fact]
    public void RequestJsonSyncOnMalformedJsonRaisesErrorAndReturnsNull()
    {
        var request = new Request();
        Exception raised = null;
        request.RequestErrorEvents += error => raised = error;

        // The JSON is cut off, so the call returns null and raises RequestErrorEvents.
        Assert.Null(request.RequestJsonSync(Url("{\"result\":[")));
        Assert.NotNull(raised);
        // Script holds String(1), a function call that JSON cannot contain, so the synchronous
        // call also returns null for it.
        Assert.Null(request.RequestJsonSync(Url(Script)));
    }

    [Fact]
    public void RequestJsonOnMissingFileOrScriptRaisesError()
    {
        // The two URLs are a file that does not exist and the Script text. Each gets a fresh
        // Request, and each must raise RequestErrorEvents.
        foreach (string url in new[] { new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json")).AbsoluteUri, Url(Script) })
        {
            var request = new Request();
            var done = new ManualResetEvent(false);
            request.RequestJsonCompleteEvents += (list, error) => { };
            request.RequestErrorEvents += error => done.Set();

            request.RequestJson(url);

            Assert.True(done.WaitOne(10000));
        }
    }

    [Fact]
    public void RequestDocumentRaisesItsEventOnce()
    {
        var request = new Request();
        var documents = new List<HtmlDocument>();
        Exception raised = null;
        request.RequestHtmlDocumentCompleteEvents += documents.Add;
        request.RequestErrorEvents += error => raised = error;

        request.RequestDocument(Url("<html><body>page</body></html>"));

        // Checked as soon as RequestDocument returns, so the document event must already have
        // fired, exactly once, with no error raised.
        Assert.Single(documents);
        Assert.NotNull(documents[0]);
        Assert.Null(raised);
    }
}
