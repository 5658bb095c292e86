// Stand-in for the maker's house-ad server: the HTTP proxy that http_proxy points at, bound to
// 127.0.0.1. Requests come with absolute addresses; every image path (.png, .jpg) answers a blank
// 1x1 PNG, any other path 404. Each request line is printed. Usage: HouseAdServer [port]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HouseAdServer
{
    public static class Server
    {
        private static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

        public static void Main(string[] args)
        {
            TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
            Console.WriteLine("House-ad server on " + listener.LocalEndpoint);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1 at the port (0 takes a free one) and answers in the background.</summary>
        public static TcpListener Start(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>One request a connection, until the listener stops.</summary>
        private static void Serve(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    using TcpClient client = listener.AcceptTcpClient();
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    string request = reader.ReadLine() ?? "";
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    Console.WriteLine(request);
                    string[] words = request.Split(' ');
                    string path = words.Length > 1 ? words[1].Split('?')[0] : "";
                    byte[] body = path.EndsWith(".png") || path.EndsWith(".jpg") ? blankPng : new byte[0];
                    stream.Write(Encoding.ASCII.GetBytes((body.Length > 0 ? "HTTP/1.1 200 OK\r\nContent-Type: image/png" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(body);
                }
            }
            catch (SocketException)
            {
                // The listener stopped.
            }
        }
    }
}
