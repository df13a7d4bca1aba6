/*
 * Registers the assembly for COM during setup and unregisters it during removal, as an Installer
 * that the install tool finds through RunInstaller(true). Install runs the base step first and
 * then registers with SetCodeBase, so the COM entries record where the assembly file is. Uninstall
 * runs the base step, unregisters, and then sends a GET request that carries the plugin ID read
 * from the local-machine registry. If registration or unregistration fails, an InstallException is
 * thrown, so that install or uninstall step fails.
 */
namespace AuctionFinderBar
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Policy;
    using Microsoft.Win32;

    [RunInstaller(true)]
    public class InstallerClass : Installer
    {
        #region フィールド
        /// <summary>
        /// Designer container. It stays null unless the designer adds components, which is why
        /// Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 標準初期化子
        /// </summary>
        public InstallerClass()
        {
            this.InitializeComponent();
        }
        #endregion

        /// <summary>
        /// インストールする
        /// </summary>
        /// <param name="stateSaver">IDictionary</param>
        public override void Install(IDictionary stateSaver)
        {
            // The base installers run before COM registration, so a registration failure is raised
            // only after they have finished.
            base.Install(stateSaver);
            // RegistrationServices writes or removes the registry entries that let COM clients
            // create this assembly's COM-visible types.
            RegistrationServices regSrv = new RegistrationServices();

            // RegisterAssemblyを実行する
            if (!regSrv.RegisterAssembly(this.GetType().Assembly,
                AssemblyRegistrationFlags.SetCodeBase))
            {
                // RegisterAssembly returns false when it registered no types, and that result is
                // turned into an install failure here.
                throw new InstallException("Failed To Register for COM");
            }
        }

        #region ショートカットを削除する

        /// <summary>
        /// ショートカットを削除する
        /// </summary>
        private void DeleteShortCuts()
        {
            // All Users のスタートメニューにあるプログラムフォルダのパスを
            // クラスUriを使用して相対パスから取得する
            Uri objParent = new Uri(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            Uri objResult = new Uri(objParent, "../All Users/スタート メニュー/プログラム");

            // 削除対象パスの決定
            //     スタート→プログラム→会社フォルダ→AuctionFinder プラグインを起動.lnk を削除
            string txtStartMenu = objResult.LocalPath + "\\IXTAVO,Inc.\\AuctionFinder プラグインを起動.lnk";

            // 削除実行
            File.Delete(txtStartMenu);
        }

        #endregion

        /// <summary>
        /// アンインストールする
        /// </summary>
        /// <param name="savedState">IDictionary</param>
        public override void Uninstall(IDictionary savedState)
        {
            // The base uninstall runs first, and COM unregistration follows it, mirroring the
            // order used in Install.
            base.Uninstall(savedState);

            RegistrationServices regSrv = new RegistrationServices();

            // UnregisterAssemblyを実行する
            if (!regSrv.UnregisterAssembly(this.GetType().Assembly))
            {
                // Unregistration failure stops the method here, so the unregister request below is
                // sent only after COM entries are removed.
                throw new InstallException("Failed To Unregister for COM");
            }

            // The serial comes from CheckPluginID, so a missing registry key yields a request with
            // an empty serial value.
            string url = "";
            // URLを組み立てる
            url = "http://api.toolbar-service.example/plugin/1.0/?page=Plugin&action=unregister&serial=" + this.CheckPluginID();
            // リクエストする
            Toolbar.HttpRequestGet(url, "UTF-8");
        }

        /// <summary>
        /// プラグインIDのチェックを行う
        /// </summary>
        /// <returns>プラグインID</returns>
        private string CheckPluginID()
        {
            // レジストリからプラグインIDを取得する
            RegistryKey skProduct = Registry.LocalMachine.OpenSubKey(WebSearchGlobal.Defines.cREGPATH, false);
            // The key is opened read-only (false), since this method only reads the plugin ID.
            string strPluginID = "";

            // キーが無いときは空文字
            if (skProduct == null)
            {
                // When the key is missing nothing was opened, so there is nothing to close on this
                // path.
                return "";
            }

            // 値を取得する
            strPluginID = (string)skProduct.GetValue("ID_Plugin", "");
            // The key handle is released before returning; the value read from it is already held
            // in strPluginID.
            skProduct.Close();
            return strPluginID;
        }


        /// <summary>
        /// アフターインストール処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">InstallerClass_AfterInstall</param>
        private void InstallerClass_AfterInstall(object sender, InstallEventArgs e)
        {
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing explicitly, not from a
            // finalizer, and only if the container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // InstallerClass
            // 
            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.InstallerClass_AfterInstall);
        }

        #endregion
    }
}
