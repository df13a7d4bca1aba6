using System;
using System.Collections;
using System.Configuration.Install;
using System.Net;
using AuctionFinderBar;
using Microsoft.Win32;
using WebSearchGlobal;
using Xunit;

public class RegistrationTests
{
    [Fact]
    public void TheProfileRoundTripsThroughTheRegistry()
    {
        new UserTools { m_gender = 1, m_year = 1990, m_state = 3, m_mail = "a@example.com", m_id_user = "u1", m_ml_ok = "no", m_registered = "no" }.Save();
        var loaded = new UserTools();
        Assert.True(loaded.Load());
        Assert.Equal(new object[] { 1, 1990, 3, "a@example.com", "u1", "no", "no" },
            new object[] { loaded.m_gender, loaded.m_year, loaded.m_state, loaded.m_mail, loaded.m_id_user, loaded.m_ml_ok, loaded.m_registered });
    }

    [Fact]
    public void UserRegistrationSucceedsOnCode100AndSendsTheDetails()
    {
        var info = new InfoTools();
        info.SavePluginID("plugin-1");
        var user = new UserTools { m_id_user = "u1", m_mail = "a b@example.com", m_year = 1990, m_gender = 1, m_state = 0, m_ml_ok = "yes" };
        int mark = VendorLog.Mark();
        Assert.True(info.ProcRegisterUserInfo(user));
        Assert.Equal("yes", user.m_registered);
        Assert.Contains("page=User&action=register&serial=plugin-1&userKey=u1&email=a b@example.com&dob=1990&gender=female&state=01&subscribe=yes", VendorLog.Since(mark, "register"));
        Assert.True(info.ProcRegisterUserID(user));
        Assert.Contains("serial=plugin-1&userKey=u1", VendorLog.Since(mark, "registerUserKey"));
    }

    [Fact]
    public void RegistrationFailsWhenTheApiAnswersNothing()
    {
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
        try
        {
            var user = new UserTools { m_id_user = "u1" };
            Assert.False(new InfoTools().ProcRegisterUserInfo(user));
            Assert.Equal("", user.m_registered);
            Assert.False(new InfoTools().ProcRegisterUserID(user));
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
        }
    }

    [Fact]
    public void ThePluginIdIsMadeOnceAndSentOnlyUntilRegistered()
    {
        var info = new InfoTools();
        info.SaveUnRegistered();
        info.SavePluginID("");
        int mark = VendorLog.Mark();
        info.ProcRegisterPluginID();
        Guid id;
        Assert.True(Guid.TryParse(info.m_id_plugin, out id));
        Assert.Equal(info.m_id_plugin, info.LoadPluginID());
        Assert.Contains("page=Plugin&action=register&version=1.00&serial=" + info.m_id_plugin + "&userAgent=", VendorLog.Since(mark, "register"));

        info.SaveRegistered();
        var again = new InfoTools();
        mark = VendorLog.Mark();
        again.ProcRegisterPluginID();
        Assert.Equal("", again.m_id_plugin);
        Assert.Null(VendorLog.Since(mark, "register"));
    }

    [Fact]
    public void ResponseValuesAreReadByTag()
    {
        const string response = "<?xml version=\"1.0\"?><response><code>100</code><message>ok</message></response>";
        Assert.Equal("ok", InfoTools.ParamGetString("message", response));
        Assert.Equal("", InfoTools.ParamGetString("error", response));
        Assert.Equal(100, InfoTools.ParamGetInt("code", response));
        Assert.Equal(0, InfoTools.ParamGetInt("error", response));
        Assert.Throws<FormatException>(() => InfoTools.ParamGetInt("message", response));
    }

    [Fact]
    public void TheInstallerStopsAtCOMRegistrationWhichMonoLacks()
    {
        var installer = new InstallerClass { Context = new InstallContext() };
        Assert.Throws<NotImplementedException>(() => installer.Install(new Hashtable()));
        int mark = VendorLog.Mark();
        Assert.Throws<NotImplementedException>(() => installer.Uninstall(new Hashtable()));
        Assert.Null(VendorLog.Since(mark, "unregister"));
    }

    [Fact]
    public void TheBrowserHelperIsRegisteredAndRemovedInTheRegistry()
    {
        string name = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + typeof(BHO).GUID.ToString("B");
        BHO.RegisterBHO(typeof(BHO));
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(name))
            Assert.Equal(1, key.GetValue("NoExplorer"));
        BHO.UnregisterBHO(typeof(BHO));
        Assert.Null(Registry.LocalMachine.OpenSubKey(name));
    }
}
