/*
 * Checks the popup the menu may open on start, which shows a rating prompt or a recommended game
 * depending on the seed. The recommended-game test serves icons from a local python3 http.server
 * on a free loopback port, points Constant.ImageServiceHost at it and later kills it, so both a
 * fetched and a failed download are seen; finally puts the host back and stops the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class PopupTests
{
    // The menu's first draw, Random.Range(0, 10): seed 5 draws 3, the last that shows the rating
    // popup; seed 9 draws 4, the first that shows the recommended game.
    const int RateSeed = 5, GameSeed = 9;
    const string Store = "open url: https://play.google.com/store/apps/details?id=";

    [Fact]
    public void RateOpensThisGamesStorePageAndCloseOnlyCloses()
    {
        Play.Start(RateSeed);
        // The window-id list is counted while the popup is open; once it has closed the list holds
        // one more entry.
        int free = WindowsBase._win_ids.Count;
        foreach (string row in new[] { "wintop/title_rate", "wintopMess/message_rate", "wincenterbutton/rate", "winButtomButton/close" })
            Assert.True(Play.Shown("Popup/" + row), row);
        Assert.False(Play.Shown("winImageload"));
        Play.Wait(1);
        // The popup stays up right after the click; a second later it is gone and the last line
        // opens this game's store page by its packId.
        Play.Click("wincenterbutton/ButtonBG");
        Assert.True(Play.Shown("Popup"));
        Play.Wait(1);
        Assert.Equal(Store + GameData.getInstance().packId, Engine.History[^1]);
        Assert.False(Play.Shown("Popup"));
        Assert.Equal(free + 1, WindowsBase._win_ids.Count);

        Play.Start(RateSeed);
        Play.Wait(1);
        // Close removes the popup without opening any page.
        Play.Click("winButtomButton/ButtonBG");
        Play.Wait(1);
        Assert.False(Play.Shown("Popup"));
        Assert.DoesNotContain(Engine.History, line => line.StartsWith("open url"));
    }

    [Fact]
    public void RecommendedGameShowsTheServersIconDownloadsAndStillClosesWithTheServerDown()
    {
        string host = Constant.ImageServiceHost, icon = GameData.getInstance().tujian_icon;
        int port = FreePort();
        // The server serves the solution's stubs/imageserver folder, bound to loopback only.
        Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + ImageServer())
        { RedirectStandardOutput = true, RedirectStandardError = true });
        try
        {
            WaitForConnections(port);
            // Icons are requested as host + "images/" + icon + ".png", so that file must exist
            // under the served folder's images.
            Constant.ImageServiceHost = "http://127.0.0.1:" + port + "/";
            string url = Constant.ImageServiceHost + "images/" + icon + ".png";
            Play.Start(GameSeed);
            foreach (string row in new[] { "wintop/title_game", "winImageload/Images", "wincenterbutton/download", "winButtomButton/close" })
                Assert.True(Play.Shown("Popup/" + row), row);
            Play.Wait(1);
            Assert.True(Play.Asked("image fetched: " + url));
            Assert.Equal(64, Image().width);
            // Download opens the store page named by tujian_icon, not by packId.
            Play.Click("wincenterbutton/ButtonBG");
            Play.Wait(1);
            Assert.Equal(Store + icon, Engine.History[^1]);
            Assert.False(Play.Shown("Popup"));

            // With the server stopped the fetch fails, yet the image row stays with no texture and
            // Close still works.
            server.Kill();
            server.WaitForExit();
            Play.Start(GameSeed);
            Play.Wait(1);
            Assert.True(Play.Asked("image not fetched: " + url));
            Assert.True(Play.Shown("Popup/winImageload"));
            Assert.Null(Image());
            Play.Click("winButtomButton/ButtonBG");
            Play.Wait(1);
            Assert.False(Play.Shown("Popup"));
            Assert.DoesNotContain(Engine.History, line => line.StartsWith("open url"));
        }
        finally
        {
            // ImageServiceHost is static, so without this later tests would fetch from the dead
            // port.
            Constant.ImageServiceHost = host;
            if (!server.HasExited) server.Kill();
            server.Dispose();
        }
    }

    static Texture Image()
    {
        // The texture on the loader's Images renderer, null after a failed fetch.
        return Play.Find<winImageload>().Images.GetComponent<Renderer>().material.mainTexture;
    }

    static string ImageServer()
    {
        // Walks up from the test binaries to the folder holding CandyGame.slnx.
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "CandyGame.slnx"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs", "imageserver");
    }

    static int FreePort()
    {
        // Port 0 lets the system choose a free port; the listener is stopped at once so the server
        // can bind it.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void WaitForConnections(int port)
    {
        // Connects every 100 ms; the filter catches failures only while tries is below 100, so
        // after 100 failures, about ten seconds, the next SocketException reaches the test. A
        // successful connection returns at once and disposes the client.
        for (int tries = 0; ; tries++)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) return;
            }
            catch (SocketException) when (tries < 100)
            {
                Thread.Sleep(100);
            }
        }
    }
}
