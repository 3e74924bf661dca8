/*
 * Runs the game against a local HTTP server that serves a text file and numbered PNG files named
 * after the game's identifier, then checks what the banner downloads, caches in the data folder
 * and shows. The server publishes its address through the BANNER_URL environment variable for as
 * long as it lives, so each test creates it with using before it starts the game. The tests count
 * server requests through hits to tell a fresh download apart from use of the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The banner of other games, against a server of its own on 127.0.0.1.</summary>
public class BannerTests : Igra
{
    const string Ime = "com.example.game.big.android";

    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        public int hits;
        public readonly string Url;

        public Server()
        {
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once
            // so that HttpListener can take the same port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
            Environment.SetEnvironmentVariable("BANNER_URL", Url);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContextAsync throws once Dispose closes the listener, and returning here ends
                // the loop.
                try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
                // Every request counts, found or not, so a request for a missing text file still
                // adds one hit.
                hits++;
                // Paths are looked up without their leading slash, so keys in files are bare names
                // such as Ime + ".txt".
                if (files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out var body)) c.Response.OutputStream.Write(body);
                else c.Response.StatusCode = 404;
                c.Response.Close();
            }
        }

        public void Dispose()
        {
            // Cleared so that the variable does not outlive this server.
            Environment.SetEnvironmentVariable("BANNER_URL", null);
            listener.Close();
        }
    }

    /// <summary>A PNG's signature and header, which give its size.</summary>
    static byte[] Png(int width, int height)
    {
        var png = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 0, 0, 0, 0, 0 };
        // The casts keep only the low eight bits, so a size over 255 would wrap; the tests use
        // only 4 and 8.
        png[19] = (byte)width;
        png[23] = (byte)height;
        return png;
    }

    /// <summary>
    /// Cached images are stored as Com1.png, Com2.png and so on in the test's own data folder.
    /// </summary>
    bool Cached(int n) => File.Exists(Path.Combine(folder, "Com" + n + ".png"));

    [Fact]
    public void NewDayDownloadsCachesAndShowsTheImagesInTurn()
    {
        using var server = new Server();
        server.files[Ime + ".txt"] = new byte[] { 49 };
        server.files[Ime + "_1.png"] = Png(4, 2);
        server.files[Ime + "_2.png"] = Png(8, 3);
        Pokreni();
        Igrac.Wait(1);
        // Two images are served and both end up cached, while no third file is written.
        Assert.True(Cached(1) && Cached(2) && !Cached(3));
        // A download stores today's day of the month under Last, and later starts compare against
        // it.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("Last"));
        Assert.NotNull(Nadji("banner1"));
        var material = Nadji("Banner").GetComponent<_banner>().UrlMat;
        Assert.Equal(4, material.mainTexture.width);
        var first = material.mainTexture;
        // After five seconds the second image, width 8, takes over, and Unity's overloaded ==
        // reports the first texture as destroyed.
        Igrac.Wait(5);
        Assert.Equal(8, material.mainTexture.width);
        Assert.True(first == null);
    }

    [Fact]
    public void SameDayShowsTheCacheDeleteClearsItAndNoTextFileRetriesNextStart()
    {
        using var server = new Server();
        server.files[Ime + ".txt"] = new byte[] { 49 };
        server.files[Ime + "_1.png"] = Png(4, 2);
        Pokreni();
        Igrac.Wait(1);
        int hits = server.hits;
        Restart();
        Igrac.Wait(1);
        // A restart on the same day makes no request at all and shows the cached banner.
        Assert.Equal(hits, server.hits);
        Assert.NotNull(Nadji("banner1"));

        // Setting Last to 0 makes the next start count as a new day.
        PlayerPrefs.SetInt("Last", 0);
        server.files[Ime + ".txt"] = System.Text.Encoding.UTF8.GetBytes("DELETE");
        Restart();
        Igrac.Wait(1);
        Assert.False(Cached(1));
        Assert.Null(Nadji("banner1"));

        // With no text file, Last stays 0, so the following start asks again and makes exactly one
        // more request.
        server.files.Remove(Ime + ".txt");
        Restart();
        Igrac.Wait(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Last"));
        Assert.Null(Nadji("banner1"));
        hits = server.hits;
        Restart();
        Igrac.Wait(1);
        Assert.Equal(hits + 1, server.hits);
    }
}
