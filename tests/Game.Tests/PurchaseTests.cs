// Purchases from their screens in the running MainScene: each buy button reaches IAPController.Pay and the
// billing stand-in, which answers unpaid; a paid result comes only from a test's own ReportPayResult call.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    public PurchaseTests()
    {
        Harness.Start();
        Harness.Login();
        Harness.Do("click Btn_Close"); // the sign-in calendar
    }

    static POPlayerData Player { get { return PersistenceDataManager.Player; } }

    /// <summary>The recharge screen's row of 10003 (rows in PowerMallInfo order: 10001, 10002, 10003, ...).</summary>
    static void BuyCansFromTheRechargeScreen()
    {
        Harness.Do("click Btn_EnergyRecharge");
        Harness.Do("wait 0.5");
        Assert.Equal(10003, CoreDataManager.PowerMallInfo[2].id);
        Harness.Do("click Btn_Get 2");
    }

    [Fact]
    public void UnpaidRechargeShowsTheFailureAndGrantsNothing()
    {
        BuyCansFromTheRechargeScreen();
        Assert.Contains("购买失败", Harness.Do("show"));
        Harness.Do("click Btn_ToDo");
        Assert.Equal(1f, Time.timeScale);
        Harness.Do("wait 0.5");
        Assert.DoesNotContain("WarnPageUI", Harness.Do("show")); // the message is gone and the view behind takes the next tap
        Harness.Do("click Btn_Get 2");
        Harness.Do("wait 0.5");
        Assert.Contains("购买失败", Harness.Do("show"));
        Assert.Equal(0, Player.energyCan);
        Assert.Equal(0, Player.money);
        Assert.Equal(0, CoreDataManager.PlayerInfoData.energyCan);
    }

    [Fact]
    public void ExitDialogQuits()
    {
        Harness.Do("key Escape");
        Assert.Contains("ExitViewUI", Harness.Do("show"));
        Assert.False(EngineHost.QuitRequested);
        Harness.Do("click Btn_Sure");
        Harness.Do("wait 0.1");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void SettingsExitQuits()
    {
        Harness.Do("click Btn_Setting");
        Harness.Do("click Btn_Exit");
        Harness.Do("wait 0.1");
        Assert.True(EngineHost.QuitRequested);
    }

    /// <summary>The revive offer of a run, opened by the run's own revive entry (MainGameBase.Relive).</summary>
    static void OpenTheReviveInARun()
    {
        Harness.Do("click Btn_Start");
        Harness.Do("wait 1");
        Harness.Do("click Btn_Sure");
        Harness.Do("wait 8");
        GameManager.gameBase.Relive();
        Harness.Do("wait 4");
        Assert.Contains("0.1元信息费(每日首次复活)", Harness.Do("show"));
        Harness.Do("click Btn_ReliveView_Relive");
    }

    [Fact]
    public void UnpaidReviveShowsTheFailureThenGivesUp()
    {
        OpenTheReviveInARun();
        Assert.Contains("购买失败", Harness.Do("show"));
        Harness.Do("click Btn_ToDo");
        Harness.Do("wait 1");
        Assert.Equal(0, Player.dailyData[ServerSimulation.DailyDataKeyConstant.REBORN]);
        Assert.Contains("GameFailUI", Harness.Do("show"));
    }

    [Fact]
    public void PaidReviveRevivesOnce()
    {
        OpenTheReviveInARun();
        AndroidJavaObject.ReportPayResult("60001&&&1&ok");
        Harness.Do("wait 1");
        Assert.Equal(1, Player.dailyData[ServerSimulation.DailyDataKeyConstant.REBORN]);
        Assert.Equal(1, CoreDataManager.Instance.ReliveCount);
        Assert.False(MainGameBase.GameOver);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SwitchConfigComesFromTheConfiguredAddress()
    {
        // the remote config answered on this machine, at the address the setting gives (never the code's own)
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        HttpListener config = new HttpListener();
        config.Prefixes.Add("http://127.0.0.1:" + port + "/");
        config.Start();
        string path = null;
        config.BeginGetContext(result =>
        {
            HttpListenerContext context = config.EndGetContext(result);
            path = context.Request.Url.AbsolutePath;
            byte[] reply = Encoding.UTF8.GetBytes("0,2,1,1,1,1,30,10,1,0,none,1");
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }, null);
        string web = EngineHost.WebHost;
        EngineHost.WebHost = "http://127.0.0.1:" + port;
        try
        {
            IAPSwitchAnalysis.getSwitchOnce = false;
            Harness.Do("click Btn_MoreGame"); // IAPController, made on first use, fetches the switches
            for (int i = 0; i < 100 && !IAPSwitchAnalysis.getSwitchOnce; i++)
            {
                System.Threading.Thread.Sleep(20);
                Harness.Do("wait 0.1");
            }
            Assert.Equal("/osdk/gi.do", path);
            Assert.Equal(2, SDKSwitch.Instance.GiftPackgePopStyle);
            Assert.Equal(30, SDKSwitch.Instance.PopPointRate);
        }
        finally
        {
            EngineHost.WebHost = web;
            config.Stop();
        }
    }
}
