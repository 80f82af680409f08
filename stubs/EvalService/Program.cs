// Stand-in for the evaluation (licence) web service that src/Eval/Evaluation.cs calls: a small
// SOAP endpoint on this machine that answers every Register with a refusal. It never accepts.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace EvalService
{
    public static class Program
    {
        public const string DefaultUrl = "http://localhost:8731/Evaluation.asmx";
        public const string Refusal = "Registration refused: no evaluation licence is issued for this machine";

        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : DefaultUrl;
            Start(url);
            Console.WriteLine("Evaluation service stand-in listening at " + url);
            Thread.Sleep(Timeout.Infinite);
        }

        // Listens at the URL's host and port and answers each request on a background thread.
        public static HttpListener Start(string url)
        {
            Uri uri = new Uri(url);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(uri.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try { Answer(listener.GetContext()); }
                    catch (HttpListenerException) { }
                    catch (ObjectDisposedException) { }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context)
        {
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
                reader.ReadToEnd();
            byte[] body = Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<RegisterResponse xmlns=\"http://service-host.example/\"><RegisterResult>" + Refusal +
                "</RegisterResult></RegisterResponse></soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
