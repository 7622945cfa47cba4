// Example: Example.exe URL fetches the keyword suggestions at URL both ways, then loads it as a page.
using System;
using System.Collections.Generic;
using System.Threading;
using WinKeyWord.DataLib;

class Program
{
    static void Main(string[] args)
    {
        var request = new Request();
        // done lets Main wait for the asynchronous RequestJson, which answers through either the
        // error event or the completion event, so both handlers Set it.
        var done = new ManualResetEvent(false);
        request.RequestErrorEvents += error => { Console.WriteLine("error: " + error.Message); done.Set(); };
        request.RequestJsonCompleteEvents += (result, error) => { Print("RequestJson", result); done.Set(); };
        request.RequestHtmlDocumentCompleteEvents += document => Console.WriteLine("RequestDocument: document arrived");

        // The URL comes from args[0]. RequestJsonSync hands back its list directly, and Print
        // writes nothing when that list is null.
        Print("RequestJsonSync", request.RequestJsonSync(args[0]));
        done.Reset();
        request.RequestJson(args[0]);
        // Waits at most 10000 ms, so Main does not end before the asynchronous answer arrives.
        if (!done.WaitOne(10000)) Console.WriteLine("RequestJson: no answer");
        request.RequestDocument(args[0]);
    }

    static void Print(string call, IList<ResultKeyValue> result)
    {
        if (result == null) return;
        foreach (ResultKeyValue item in result)
            Console.WriteLine(call + ": key=" + item.Key + " value=" + item.Value + " property=" + item.Property);
    }
}
