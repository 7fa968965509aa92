namespace Telvora.Softphone.WinApp.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Telvora.Softphone.WinApp.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap phone_back_frame => (System.Drawing.Bitmap)ResourceManager.GetObject("phone_back_frame");
        internal static System.Drawing.Bitmap telvora => (System.Drawing.Bitmap)ResourceManager.GetObject("telvora");
        internal static System.Drawing.Bitmap keypad_30 => (System.Drawing.Bitmap)ResourceManager.GetObject("keypad_30");
        internal static System.Drawing.Bitmap call_statistics_30 => (System.Drawing.Bitmap)ResourceManager.GetObject("call_statistics_30");
        internal static System.Drawing.Bitmap shutdown_16 => (System.Drawing.Bitmap)ResourceManager.GetObject("shutdown_16");
    }
}
