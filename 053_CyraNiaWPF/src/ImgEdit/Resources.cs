namespace CyraNia.WPF.ImgEdit
{
    /// <summary>
    /// The names the data access and PDF security settings pass on by reflection (written from
    /// their callers; the resource file is not in the first commit): each property name is that
    /// of the settings property it forwards, and the image parameter is the one of the default
    /// scripts ("@ImageData").
    /// </summary>
    internal static class Resources
    {
        internal const string ICMSQLDataAccess_Prop_ConnectionString = "ConnectionString";
        internal const string ICMSQLDataAccess_Prop_GetValueScript = "GetValueScript";
        internal const string ICMSQLDataAccess_Prop_SetValueScript = "SetValueScript";
        internal const string ICMSQLDataAccess_Param_ImageData = "@ImageData";
        internal const string ICPDFSecurity_Prop_PDFPassword = "PDFPassword";
        internal const string ICPDFSecurity_Prop_DocumentOpenPassword = "DocumentOpenPassword";
        internal const string ICPDFSecurity_Prop_EnforceSecurity = "EnforceSecurity";
        internal const string ICPDFSecurity_Prop_PDFPermissions = "PDFPermissions";
        internal const string ICPDFSecurity_Prop_Use128BitStrength = "Use128BitStrength";
    }

    /// <summary>
    /// Reads or writes a named property of a settings parent (written from its callers).
    /// </summary>
    internal static class PrivateType
    {
        internal static object InvokeProperty(object obj, string name)
        {
            return CyraNia.WPF.Utilities.Reflection.Helper.GetPropertyValue(obj, name);
        }

        internal static void InvokeProperty(object obj, string name, object value)
        {
            CyraNia.WPF.Utilities.Reflection.Helper.SetPropertyValue(obj, name, value);
        }
    }

    internal sealed partial class ICWindowInteropHelper
    {
        /// <summary>
        /// Registers a hot key given as key text ("Ctrl+Shift+S", as the Windows Forms key
        /// converter writes it) for the window, under the atom id.
        /// </summary>
        internal static bool HotKeyRegister(System.Windows.Interop.HwndSource hwndSource, int id, string hotKey)
        {
            System.Windows.Forms.Keys keys = (System.Windows.Forms.Keys)new System.Windows.Forms.KeysConverter().ConvertFromInvariantString(hotKey);
            MODKEY modifiers = 0;
            if ((keys & System.Windows.Forms.Keys.Alt) != 0) modifiers |= MODKEY.Alt;
            if ((keys & System.Windows.Forms.Keys.Control) != 0) modifiers |= MODKEY.Control;
            if ((keys & System.Windows.Forms.Keys.Shift) != 0) modifiers |= MODKEY.Shift;
            return RegisterHotKey(hwndSource.Handle, id, modifiers, keys & System.Windows.Forms.Keys.KeyCode);
        }

        internal static bool HotKeyUnregister(System.Windows.Interop.HwndSource hwndSource, int id)
        {
            return UnregisterHotKey(hwndSource.Handle, id);
        }
    }
}
