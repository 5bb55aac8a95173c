using System.Collections;
using System.ComponentModel;

namespace E_Product
{
    [RunInstaller(true)]
    public class ProjectInstaller : WPFFramework.BizComponents.ProjectInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// 安装前
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            WPFFramework.BizComponents.HAssembly.InitAttributes();

            base.OnBeforeInstall(savedState);
        }

        /// <summary>
        /// 回滚安装
        /// </summary>
        /// <param name="savedState"></param>
        public override void Rollback(IDictionary savedState)
        {
            WPFFramework.BizComponents.HAssembly.InitAttributes();

            base.Rollback(savedState);
        }

        /// <summary>
        /// 卸载前
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            WPFFramework.BizComponents.HAssembly.InitAttributes();

            base.OnBeforeUninstall(savedState);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
