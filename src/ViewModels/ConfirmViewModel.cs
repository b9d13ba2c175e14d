/*
 * Provides one shared view model for a confirmation dialog. Its OK command raises the Close
 * action, which a window shown through ExMessageBox.ShowBox hooks to close itself. It then returns
 * the main view model's register state to CanRegister.
 */
using CommonRegister.Helpers;
using CommonRegister.Models;
using DllWrapper.Model;
using System;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows;
namespace CommonRegister.ViewModels
{
    class ConfirmViewModel : BaseModel,IViewFace
    {
        private static ConfirmViewModel _instance;
        private VMCommand _okCommand;

        public Action Cancel
        {
            get;set;
        }

        public Action Close
        {
            get;set;
        }

        public Action Sure
        {
            get;set;
        }

        public static ConfirmViewModel Instance
        {
            get
            {
                // CompareExchange stores the new object only while the field is still null, so
                // concurrent first calls all end up returning the same instance.
                Interlocked.CompareExchange(ref _instance, new ConfirmViewModel(), null);
                return ConfirmViewModel._instance;
            }
        }

        public VMCommand OKCommand
        {
            get
            {
                if (this._okCommand == null)
                {
                    // The command is created lazily on first read, and every later read returns
                    // that same command.
                    _okCommand = new VMCommand(CloseWin);
                }
                return _okCommand;
            }
        }

        private void CloseWin(object para)
        {
            // Close stays null until a window subscribes, so without this check a view model never
            // shown would throw here.
            if (Close!=null)
            {
                Close();
            }
            // The register state is reset even when no window was attached to close.
            ViewModels.MainViewModel.Instance.RgState = RegisterState.CanRegister;
        }

    }
}
