/*
 * View model for the error dialog, holding the full error, a short message, a Quit command and a
 * general message that names the product.
 */
using System;
using System.Reflection;
using System.Windows;
using ValleVex.ManagerShell.Properties;
using ValleVex.Utils.Attributes;
using ValleVex.Wpf.Commands;

namespace ValleVex.ManagerShell.Dialogs.ErrorHandling
{
    public class ErrorHandlerDialogViewModel
    {
        public ErrorHandlerDialogViewModel(string fullError, string message)
        {
            FullError = fullError;
            Message = message;
            // The command parameter is the window that gets closed.
            QuitCommand = new DelegateCommand<Window>((window) => { window.Close(); });

            // The product name is read from the entry assembly's AssemblyProductAttribute and put
            // into the GENERAL_ERROR_APPLICATION resource format string.
            var productName = new EntryAssemblyAttributeReader().Read<AssemblyProductAttribute>(x => x.Product);
            GeneralMessage = String.Format(Resources.GENERAL_ERROR_APPLICATION, productName);
        }

        public IDelegateCommand<Window> QuitCommand { get; }

        public string FullError { get; }

        public string Message { get;  }

        public string GeneralMessage { get; }
    }
}
