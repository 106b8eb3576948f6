using System.Linq;

namespace MelleTia
{
    /// <summary>
    /// A DialogResult is the value returned from a form or any derived class form. 
    /// </summary>
    public enum DialogResult
    {
        //
        // Summary:
        //     The dialog box return value is Cancel (usually sent from a button labeled Cancel).
        Cancel = 0x0,
        //
        // Summary:
        //     The dialog box return value is OK (usually sent from a button labeled OK).
        OK = 0x1,
        //
        // Summary:
        //     The dialog box return value is Yes (usually sent from a button labeled Yes).
        Yes = 0x2,
        //
        // Summary:
        //     The dialog box return value is No (usually sent from a button labeled No).
        No = 0x3,
        //
        // Summary:
        //     Nothing was chosen (the dialog box was closed without a button).
        None = 0x4,
    }
}
