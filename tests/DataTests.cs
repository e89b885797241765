/*
 * Runs the About component, GYManager's resource reader and the localization components in a scene
 * set up for each test. The agreement and localization texts are written into the Resources folder
 * beside the program, where the stub's Resources.Load reads them. Downloads are answered by a
 * local HTTP listener, and each test waits on them by stepping frames.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The about screen's downloads, the bundled agreement texts and localization.</summary>
public class DataTests : SceneTest
{
    /// <summary>
    /// Builds the same path Resources.Load reads, "&lt;path&gt;.txt" under Resources, and creates
    /// its folder so File.WriteAllText does not fail on a missing directory.
    /// </summary>
    static string Resource(string path)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        return file;
    }

    /// <summary>
    /// WWW downloads finish on another thread, so each frame is followed by a short sleep to let
    /// them finish; the cap of 1000 frames ends a wait that never succeeds after about 5 seconds of
    /// sleep.
    /// </summary>
    static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void AboutShowsTheCompanyAndDownloadsItsAgreements()
    {
        About about = Add<About>("About");
        about.releaseInf = ScriptableObject.CreateInstance<ReleaseInf>();
        about.releaseInf.gameName = "Game";
        about.releaseInf.baseInf_CompanyName = "Company";
        about.releaseInf.yyDownloadName = "金凤凰璀璨互联发行";
        about.yh = Add<Text>("yh");
        about.ys = Add<Text>("ys");
        about.company = Add<Text>("company");
        about.game = Add<Text>("game");

        // Start's own host can't be reached here: both downloads end empty.
        StepUntil(() => about.yh.text != null && about.ys.text != null);
        Assert.Equal("公司名称:Company", about.company.text);
        Assert.Equal("游戏名称:Game", about.game.text);
        Assert.Contains("companyName========cchl", Log);
        Assert.Contains("info==https://downloads.example/apk/raw/cchl/yhxy.txt", Log);
        // A publisher name the game does not know maps to CompanyName.None.
        Assert.Equal(CompanyName.None, GYManager.GetName("无名发行"));

        // Binding to port 0 lets the system pick a free port; the probe is stopped so that
        // HttpListener can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        Task.Run(() =>
        {
            // Exactly two requests are answered, one for each agreement file that About.Load
            // fetches.
            for (int i = 0; i < 2; i++)
            {
                HttpListenerContext context = server.GetContext();
                byte[] body = Encoding.UTF8.GetBytes("text of " + context.Request.Url.AbsolutePath);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        // With the base URL ".../raw/" and folder "cchl", the asserts below expect the requests
        // /raw/cchl/yhxy.txt and /raw/cchl/yszc.txt.
        about.Load("http://127.0.0.1:" + port + "/raw/", "cchl");
        // Start's failed downloads left both texts empty, so waiting for non-empty text waits for
        // the new answers.
        StepUntil(() => about.yh.text != "" && about.ys.text != "");
        server.Stop();
        Assert.Equal("text of /raw/cchl/yhxy.txt", about.yh.text);
        Assert.Equal("text of /raw/cchl/yszc.txt", about.ys.text);
    }

    [Fact]
    public void BundledAgreementTextIsReadFromResources()
    {
        File.WriteAllText(Resource("raw/test/yszc"), "隐私政策");
        Assert.Equal("隐私政策", GYManager.LoadInfo("test", "yszc"));
        // For a file that does not exist the stub's Resources.Load returns null, and LoadInfo then
        // throws NullReferenceException.
        Assert.Throws<NullReferenceException>(() => GYManager.LoadInfo("test", "missing"));
    }

    [Fact]
    public void LocalizationFillsItsMapsAndTranslatesLabelsAndTags()
    {
        File.WriteAllText(Resource("Localization_cn"), "start,开始\nbad,a,b\n");
        File.WriteAllText(Resource("LocalizationTag_cn"), "Beacons,警灯\n");
        Add<LocalizationManager>("LocalizationManager");
        Engine.Frame();
        Assert.Contains("Localization_cn.txt 中的第2行", Log);
        Assert.False(LocalizationManager.instance.localizationMap.ContainsKey("bad"));

        // The label is created inactive (the false argument), so its ID can be set before
        // SetActive(true) wakes it.
        Localization_CN label = Add<Localization_CN>("Label", null, false);
        label.gameObject.AddComponent<UILabel>();
        label.ID = "start";
        label.gameObject.SetActive(true);
        Assert.Equal("开始", label.GetComponent<UILabel>().text);

        TagLocaliztion tag = Add<TagLocaliztion>("Tag", null, false);
        tag.gameObject.AddComponent<Tag>().StringValue = "Beacons";
        tag.gameObject.SetActive(true);
        Assert.Equal("警灯", tag.GetComponent<Tag>().StringValue);

        Localization_CN unknown = Add<Localization_CN>("Unknown", null, false);
        unknown.gameObject.AddComponent<UILabel>();
        unknown.ID = "missing";
        unknown.gameObject.SetActive(true);
        // An ID with no entry logs an error for the ID and then a KeyNotFoundException.
        Assert.Contains("Error: ERROR:missing", Log);
        Assert.Contains("KeyNotFoundException", Log);
    }
}
