/*
 * Runs an AssetUpdater against a local HttpPeer. It compares the remote files.dat, one "name md5"
 * line per file, with the local one, downloads each file that differs or is missing, and reports
 * through an AssetUpdateListener. The listener itself starts the download phase when the compare
 * reports OK. The calls therefore come as differ, then one per downloaded file in any order, then
 * all. The local files.dat is replaced only when no download fails, so a second run after the
 * missing file is served finishes the update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AssetUpdate;
using UnityEngine;
using Xunit;

public class AssetUpdateTests
{
    /// <summary>
    /// Records each callback as a short string so the test can assert their order and outcomes.
    /// </summary>
    class Listener : AssetUpdateListener
    {
        public readonly List<string> calls = new List<string>();

        public void fireDifferFinished(AssetUpdater updater, DownloadErrorType errorType)
        {
            calls.Add("differ " + errorType);
            // This is the only place downloads start; the test never calls StartDownload itself.
            if (errorType == DownloadErrorType.OK) updater.StartDownload();
        }

        public void fireDownloadFinished(AssetUpdater updater, DownloadInfo info)
        {
            calls.Add(Path.GetFileName(info.localPath) + " " + info.errorType);
        }

        public void fireAllFinished(AssetUpdater updater)
        {
            calls.Add("all");
        }

        /// <summary>Steps frames while the downloads run, until the updater says all is finished.</summary>
        public void StepUntilAll()
        {
            // Up to 300 frames with 10 ms sleeps, to give the background downloads time to finish.
            for (int i = 0; i < 300 && !calls.Contains("all"); i++)
            {
                EngineHost.Step(0.1f);
                System.Threading.Thread.Sleep(10);
            }
        }
    }

    static string Md5(string text)
    {
        // Lowercase hex MD5 of the UTF-8 text, the form the files.dat lines compare.
        return BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
    }

    [Fact]
    public void ChangedFilesAreDownloadedTheListenerToldAndFilesDatReplacedOnceNoneFails()
    {
        EngineHost.Reset();
        string local = Path.Combine(Path.GetTempPath(), "NiuNiuUpdate" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(local);
        File.WriteAllText(Path.Combine(local, "a.txt"), "old a");
        File.WriteAllText(Path.Combine(local, "b.txt"), "b");
        // Lines are separated by CRLF. Remotely a.txt has a new hash, b.txt matches, and c.txt and
        // d.txt are new.
        File.WriteAllText(Path.Combine(local, "files.dat"), "a.txt " + Md5("old a") + "\r\nb.txt " + Md5("b"));
        string remoteList = "a.txt " + Md5("new a") + "\r\nb.txt " + Md5("b") + "\r\nc.txt " + Md5("c") + "\r\nd.txt " + Md5("d");
        // d.txt is listed but not served, so its download gets a 404.
        Dictionary<string, string> remote = new Dictionary<string, string> { { "/files.dat", remoteList }, { "/a.txt", "new a" }, { "/c.txt", "c" } };
        using (HttpPeer peer = new HttpPeer((line, body) =>
        {
            string path = line.Split(' ')[1];
            return remote.ContainsKey(path) ? HttpPeer.Ok(remote[path]) : "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n";
        }))
        {
            AssetUpdater updater = new GameObject("updater").AddComponent<AssetUpdater>();
            // Up to two downloads run at once, so the per-file callbacks can come in any order,
            // and the asserts sort them.
            updater.MaxDownload = 2;
            Listener listener = new Listener();
            updater.AddListener(listener);
            updater.RemoteRoot = peer.Url;
            updater.LocalRoot = local;
            updater.StartDiffer();
            listener.StepUntilAll();
            Assert.Equal("differ OK", listener.calls[0]);
            Assert.Equal("all", listener.calls[4]);
            // The 404 for d.txt is reported as SOCKET_ERROR, and no d.txt is created.
            Assert.Equal(new[] { "a.txt OK", "c.txt OK", "d.txt SOCKET_ERROR" }, listener.calls.GetRange(1, 3).ToArray().OrderBy(c => c));
            Assert.Equal("new a", File.ReadAllText(Path.Combine(local, "a.txt")));
            Assert.Equal("c", File.ReadAllText(Path.Combine(local, "c.txt")));
            Assert.False(File.Exists(Path.Combine(local, "d.txt")));
            // b.txt, whose hash already matches, is never requested.
            Assert.DoesNotContain("/b.txt", string.Join("\n", peer.requestLines));

            //d failed: files.dat stays as it was, so the next update fetches it again
            Assert.Equal("a.txt " + Md5("old a") + "\r\nb.txt " + Md5("b"), File.ReadAllText(Path.Combine(local, "files.dat")));
            remote["/d.txt"] = "d";
            listener.calls.Clear();
            // With d.txt now served, a new compare and download completes, and files.dat becomes
            // the remote list.
            updater.StartDiffer();
            listener.StepUntilAll();
            Assert.Equal("d", File.ReadAllText(Path.Combine(local, "d.txt")));
            Assert.Equal(remoteList, File.ReadAllText(Path.Combine(local, "files.dat")));
        }
    }
}
