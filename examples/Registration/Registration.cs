// Example caller of the registration library (WebSearchGlobal): it does the part that the
// toolbar's setup and registration form play. It registers the plug-in id, sends the user's
// details and user id to the vendor's registration API (the stand-in in stubs/WebApi, reached
// through http_proxy), keeps the profile in the registry, and prints what came back and what
// the registry now holds. Once registered, a second run sends nothing for the plug-in id.
// Usage: mono Registration.exe [mail] [birth year] [gender: 0 male, 1 female] [state: 0-46]
using System;
using Microsoft.Win32;
using WebSearchGlobal;

static class Registration
{
    static void Main(string[] args)
    {
        var info = new InfoTools();
        var user = new UserTools();
        Console.WriteLine("OS: " + info.GetVersionOS());
        Console.WriteLine("profile in the registry: " + (user.Load() ? "yes" : "no"));
        bool registered = info.LoadRegistered();
        Console.WriteLine("registered: " + registered);

        info.ProcRegisterPluginID();
        Console.WriteLine("ProcRegisterPluginID: " + (info.m_id_plugin == "" ? "already registered, nothing sent" : "sent plug-in id " + info.m_id_plugin));

        if (!registered)
        {
            if (user.m_id_user == "")
                user.m_id_user = info.NewGuid();
            user.m_mail = args.Length > 0 ? args[0] : "user@example.com";
            user.m_year = args.Length > 1 ? int.Parse(args[1]) : 1980;
            user.m_gender = args.Length > 2 ? int.Parse(args[2]) : 0;
            user.m_state = args.Length > 3 ? int.Parse(args[3]) : 12;
            user.m_ml_ok = "yes";
            Console.WriteLine("ProcRegisterUserInfo: " + info.ProcRegisterUserInfo(user) + ", registered=" + user.m_registered);
            Console.WriteLine("ProcRegisterUserID: " + info.ProcRegisterUserID(user));
            user.Save();
        }

        Console.WriteLine("registry:");
        Print(Registry.LocalMachine, "ID_Plugin");
        foreach (string name in new[] { "UID", "MAIL", "YEAR", "GENDER", "STATE", "MLOK", "REGISTERED" })
            Print(Registry.CurrentUser, name);
    }

    static void Print(RegistryKey root, string name)
    {
        using (RegistryKey key = root.OpenSubKey(Defines.cREGPATH))
            Console.WriteLine("  " + root.Name + @"\" + Defines.cREGPATH + name + " = " + (key == null ? null : key.GetValue(name)));
    }
}
