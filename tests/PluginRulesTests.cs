using System;
using System.IO;
using System.Reflection;
using WebSearchTools;
using Xunit;

// Rules inside the plug-ins that a page or a response reaches, called on one plug-in instance.
public class PluginRulesTests
{
    static object Plugin(string dll, out Type type)
    {
        type = Assembly.LoadFrom(Path.Combine(Plugins.BuildDir, dll)).GetType("WebSearchTools.SearchProc");
        object plugin = Activator.CreateInstance(type);
        Plugins.ResetInstanceCounters();
        return plugin;
    }

    static object Call(object target, Type type, string method, params object[] args)
    {
        return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
    }

    [Fact]
    public void RakutenPageFlagsBecomeTheSharedFlags()
    {
        Type type;
        object rakuten = Plugin("WebSearchRakuten.dll", out type);
        var info = new CSearchPageInfo();
        info.ParamSet("LR_E", "22");
        info.ParamSet("LR_K", "1");
        info.ParamSet("LR_SUB", "4");
        Assert.Equal(true, Call(rakuten, type, "GetGParams", info));
        Assert.Equal("1", info.ParamGet("G_STATUS"));
        Assert.Equal("1", info.ParamGet("G_FLG_NEW"));
        Assert.Equal("2", info.ParamGet("G_ABATCH"));
    }
}
